/*
 * A tab view whose bindable properties push their values into two private labels through
 * property-changed callbacks, instead of through bindings set up in the constructor. The labels
 * start with the constructor's defaults and change only when a property gets a new value.
 * IconFontFamily reads and writes the icon label directly and is not a bindable property.
 * IsSelected has no callback, so nothing inside this class reacts to it.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Components
{
    /// <summary>
    /// A tab of the Community and Refer pages: its text with an optional icon after it. A tap runs
    /// Command; IsSelected is set by the page (a trigger on it colours the selected tab).
    /// </summary>
    public class CommunitySelector : ContentView
    {
        /// <summary>
        /// The callback casts the bindable object back to this type and copies the new value to the
        /// text label; with a null default, the label stays empty until a non-null Text is set.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(CommunitySelector),
                null, propertyChanged: (b, o, n) => ((CommunitySelector)b)._text.Text = (string)n);

        /// <summary>
        /// No propertyChanged callback: selection changes nothing here, and any look for the
        /// selected state has to come from whatever watches this property.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(CommunitySelector), false);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CommunitySelector), null);

        public static readonly BindableProperty IconTextProperty =
            BindableProperty.Create(nameof(IconText), typeof(string), typeof(CommunitySelector),
                null, propertyChanged: (b, o, n) => ((CommunitySelector)b)._icon.Text = (string)n);

        /// <summary>
        /// The default false matches the icon label's own IsVisible = false, so the icon stays
        /// hidden until this is set to true, even though no callback runs for the unchanged
        /// default.
        /// </summary>
        public static readonly BindableProperty IsIconVisibleProperty =
            BindableProperty.Create(nameof(IsIconVisible), typeof(bool), typeof(CommunitySelector),
                false, propertyChanged: (b, o, n) => ((CommunitySelector)b)._icon.IsVisible = (bool)n);

        private readonly Label _text;
        private readonly Label _icon;

        public CommunitySelector()
        {
            BackgroundColor = Color.FromHex("#A0D8E5");
            Padding = new Thickness(5, 10);

            _text = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold
            };
            _icon = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                FontSize = 12,
                IsVisible = false
            };

            Content = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 5,
                Children = { _text, _icon }
            };
            // Command is read when the tap happens, so a command bound or replaced later is the
            // one run, with a null parameter; with no command a tap does nothing.
            GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => Command?.Execute(null))
            });
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public string IconText
        {
            get => (string)GetValue(IconTextProperty);
            set => SetValue(IconTextProperty, value);
        }

        public bool IsIconVisible
        {
            get => (bool)GetValue(IsIconVisibleProperty);
            set => SetValue(IsIconVisibleProperty, value);
        }

        /// <summary>
        /// A plain property that reaches into the icon label, not a BindableProperty, so it cannot
        /// be the target of a binding.
        /// </summary>
        public string IconFontFamily
        {
            get => _icon.FontFamily;
            set => _icon.FontFamily = value;
        }
    }
}

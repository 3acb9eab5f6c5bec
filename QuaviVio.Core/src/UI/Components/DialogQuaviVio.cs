/*
 * Builds a dialog whose title area is a two-column grid handed to the inherited Title, with the
 * title label in a star column and the close icon in an auto column. The bindable properties
 * forward their values into these two labels through change callbacks. CloseCommand also drives
 * the icon's visibility, so assigning a command shows the icon and setting it back to null hides
 * it. The icon's tap reads CloseCommand only when it is tapped.
 */
using System.Windows.Input;
using GarmeRia.UI.Common.Dialogs;
using QuaviVio.Core.Resources.Fonts;
using Xamarin.Forms;
using QuaviVioFont = QuaviVio.Core.Resources.Fonts.QuaviVio.Font;

namespace QuaviVio.Core.UI.Components
{
    /// <summary>
    /// The app's dialog box: a title bar with the title text and a close icon that runs
    /// CloseCommand, above the Body and Nav of the DialogBox.
    /// </summary>
    public class DialogQuaviVio : DialogBox
    {
        public static readonly BindableProperty TitleTextProperty =
            BindableProperty.Create(nameof(TitleText), typeof(string), typeof(DialogQuaviVio),
                null, propertyChanged: (b, o, n) => ((DialogQuaviVio)b)._titleLabel.Text = (string)n);

        /// <summary>
        /// The default Black equals the label's TextColor from the constructor, so label and
        /// property agree before any value is set; the callback runs only when a different colour
        /// is assigned.
        /// </summary>
        public static readonly BindableProperty TitleTextColorProperty =
            BindableProperty.Create(nameof(TitleTextColor), typeof(Color), typeof(DialogQuaviVio),
                Color.Black, propertyChanged: (b, o, n) => ((DialogQuaviVio)b)._titleLabel.TextColor = (Color)n);

        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(DialogQuaviVio),
                Color.Black, propertyChanged: (b, o, n) => ((DialogQuaviVio)b)._closeIcon.TextColor = (Color)n);

        /// <summary>
        /// Visibility follows n != null: assigning any ICommand shows the close icon, and assigning
        /// null hides it again.
        /// </summary>
        public static readonly BindableProperty CloseCommandProperty =
            BindableProperty.Create(nameof(CloseCommand), typeof(ICommand), typeof(DialogQuaviVio),
                null, propertyChanged: (b, o, n) => ((DialogQuaviVio)b)._closeIcon.IsVisible = n != null);

        private readonly Label _titleLabel;
        private readonly Label _closeIcon;

        public DialogQuaviVio() : base()
        {
            _titleLabel = new Label()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = Color.Black,
                Margin = new Thickness(10, 10, 0, 10)
            };

            // Hidden until a close command is set, since the icon does nothing without one.
            _closeIcon = new Label()
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 20,
                FontFamily = QuaviVioFontPath.GetFontPath(),
                Text = QuaviVioFont.Close,
                TextColor = Color.Black,
                Margin = new Thickness(10),
                IsVisible = false
            };
            // Looks CloseCommand up at tap time and runs it with a null parameter; with no command
            // the tap does nothing.
            _closeIcon.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => CloseCommand?.Execute(null))
            });

            // ColumnSpacing is 0 because the labels' margins already give the gap between them.
            var titleGrid = new Grid() { ColumnSpacing = 0 };
            // The star column gives the title all width the icon does not use, so a long title
            // wraps there instead of pushing the icon off the dialog.
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
            // The auto column sizes to the icon, keeping it at its natural width at the right end.
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            titleGrid.Children.Add(_titleLabel, 0, 0);
            titleGrid.Children.Add(_closeIcon, 1, 0);

            // Assigned last, once both labels and the tap handler exist, so the grid is complete
            // when the base class gets it.
            Title = titleGrid;
        }

        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public Color TitleTextColor
        {
            get => (Color)GetValue(TitleTextColorProperty);
            set => SetValue(TitleTextColorProperty, value);
        }

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }

        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }
    }
}

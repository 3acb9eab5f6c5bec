/*
 * Builds a three-row stack: a header grid with the question and an arrow, a bindable-layout stack
 * of answers, and a one-unit separator. IsOpened drives both the answers' visibility and the arrow
 * glyph through OpenedChanged. StackSource is handed to BindableLayout, which makes one answer
 * label per item from the template. Each answer binds its HTML to the item's Text and its link
 * command to this view's HtmlLinkCommand. A tap does not toggle IsOpened here; that is left to
 * TappedCommand.
 */
using System.Collections;
using System.Windows.Input;
using GarmeRia.UI.Common.Components;
using QuaviVio.Core.Resources.Fonts;
using Xamarin.Forms;
using UiFont = GarmeRia.UI.Common.Resources.Fonts.Font;

namespace QuaviVio.Core.UI.Components
{
    /// <summary>
    /// One FAQ entry: the question line, which runs TappedCommand when tapped, and below it the
    /// answers (items with a Text holding simple HTML), shown while IsOpened is true. Links in an
    /// answer run HtmlLinkCommand with their LinkData.
    /// </summary>
    public class SettingsFaqExpandableItem : StackLayout
    {
        public static readonly BindableProperty QuestionProperty =
            BindableProperty.Create(nameof(Question), typeof(string), typeof(SettingsFaqExpandableItem),
                null, propertyChanged: (b, o, n) => ((SettingsFaqExpandableItem)b)._question.Text = (string)n);

        /// <summary>
        /// The default false matches the answers' initial IsVisible = false and the forward arrow
        /// set in the constructor, so the closed look holds without the callback; OpenedChanged
        /// runs only when the value changes.
        /// </summary>
        public static readonly BindableProperty IsOpenedProperty =
            BindableProperty.Create(nameof(IsOpened), typeof(bool), typeof(SettingsFaqExpandableItem),
                false, propertyChanged: (b, o, n) => ((SettingsFaqExpandableItem)b).OpenedChanged((bool)n));

        /// <summary>
        /// Each new collection is passed to BindableLayout on the answers stack, which builds one
        /// label per item through the item template.
        /// </summary>
        public static readonly BindableProperty StackSourceProperty =
            BindableProperty.Create(nameof(StackSource), typeof(IEnumerable), typeof(SettingsFaqExpandableItem),
                null, propertyChanged: (b, o, n) => BindableLayout.SetItemsSource(((SettingsFaqExpandableItem)b)._answers, (IEnumerable)n));

        public static readonly BindableProperty TappedCommandProperty =
            BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(SettingsFaqExpandableItem), null);

        /// <summary>
        /// Handed to TappedCommand on each tap, so one command shared by many items can tell which
        /// one was tapped.
        /// </summary>
        public static readonly BindableProperty TappedCommandParameterProperty =
            BindableProperty.Create(nameof(TappedCommandParameter), typeof(object), typeof(SettingsFaqExpandableItem), null);

        public static readonly BindableProperty HtmlLinkCommandProperty =
            BindableProperty.Create(nameof(HtmlLinkCommand), typeof(ICommand), typeof(SettingsFaqExpandableItem), null);

        private readonly Label _question;
        private readonly Label _arrow;
        private readonly StackLayout _answers;

        public SettingsFaqExpandableItem()
        {
            Spacing = 0;

            _question = new Label()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.WordWrap
            };
            _arrow = new Label()
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = TelriVexUICommonFontPath.GetFontPath(),
                Text = UiFont.ForwardSmall,
                TextColor = Color.Gray
            };

            // A star column lets the question take the free width and wrap; the arrow's auto
            // column keeps it at its natural size.
            var header = new Grid() { Padding = new Thickness(0, 10), ColumnSpacing = 10 };
            header.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
            header.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            header.Children.Add(_question, 0, 0);
            header.Children.Add(_arrow, 1, 0);
            // The recognizer sits on the whole header, so a tap on the arrow or the padding runs
            // TappedCommand as well as a tap on the question.
            header.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => TappedCommand?.Execute(TappedCommandParameter))
            });

            _answers = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(10, 0, 0, 10),
                IsVisible = false
            };
            // The template runs once per item in StackSource; each answer's binding context is
            // that item.
            BindableLayout.SetItemTemplate(_answers, new DataTemplate(() =>
            {
                var answer = new LabelHtmlSimple()
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // The style is optional: without a "FaqAnswerStyle" resource the label keeps its
                // default span style.
                if (Application.Current.Resources.TryGetValue("FaqAnswerStyle", out var style))
                    answer.BaseSpanStyle = (Style)style;
                answer.SetBinding(LabelHtmlSimple.HtmlProperty, "Text");
                // The source is this item rather than the answer's binding context, so every
                // answer shares the item's HtmlLinkCommand and picks up a new command when it is
                // rebound.
                answer.SetBinding(LabelHtmlSimple.LinkCommandProperty, new Binding(nameof(HtmlLinkCommand), source: this));
                return answer;
            }));

            // The grey line is a separate child after the answers, so it marks the end of the
            // entry whether it is open or closed.
            var separator = new BoxView() { HeightRequest = 1, Color = Color.FromHex("#C9C9C9") };

            Children.Add(header);
            Children.Add(_answers);
            Children.Add(separator);
        }

        /// <summary>
        /// Keeps the answer list and the arrow in step: true shows the answers and points the arrow
        /// down, false hides them and points it forward.
        /// </summary>
        private void OpenedChanged(bool opened)
        {
            _answers.IsVisible = opened;
            _arrow.Text = opened ? UiFont.DownSmall : UiFont.ForwardSmall;
        }

        public string Question
        {
            get => (string)GetValue(QuestionProperty);
            set => SetValue(QuestionProperty, value);
        }

        public bool IsOpened
        {
            get => (bool)GetValue(IsOpenedProperty);
            set => SetValue(IsOpenedProperty, value);
        }

        public IEnumerable StackSource
        {
            get => (IEnumerable)GetValue(StackSourceProperty);
            set => SetValue(StackSourceProperty, value);
        }

        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public object TappedCommandParameter
        {
            get => GetValue(TappedCommandParameterProperty);
            set => SetValue(TappedCommandParameterProperty, value);
        }

        public ICommand HtmlLinkCommand
        {
            get => (ICommand)GetValue(HtmlLinkCommandProperty);
            set => SetValue(HtmlLinkCommandProperty, value);
        }
    }
}

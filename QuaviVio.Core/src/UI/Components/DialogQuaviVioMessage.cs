/*
 * Builds the message part of a dialog. The constructor wraps an HTML-capable label in a scroll
 * view and gives it to the base class as Body. Two bindable properties push the message text and
 * its horizontal alignment into that label through static change callbacks. Defaults are set on
 * the label directly, since the callbacks run only when a property changes.
 */
using GarmeRia.UI.Common.Components;
using Xamarin.Forms;
using GarmeRia.UI.Common.Extensions;

namespace QuaviVio.Core.UI.Components
{
    public class DialogQuaviVioMessage : DialogQuaviVio
    {
        private static readonly TextAlignment DefaultMessageHorizontalTextAlignmentValue = TextAlignment.Start;
        /// <summary>
        /// The property default is the name "Start", which the change callback converts back with
        /// TextAlignmentConverter. It mirrors the value the constructor applies, because the
        /// default alone never runs the callback.
        /// </summary>
        public static readonly string DefaultMessageHorizontalTextAlignment = DefaultMessageHorizontalTextAlignmentValue.ToString();

        public static readonly BindableProperty MessageTextProperty = BindableProperty.Create("MessageText", typeof(string),
            typeof(DialogQuaviVioMessage), null, BindingMode.TwoWay, null, MessageTextChanged);

        public static readonly BindableProperty MessageHorizontalTextAlignmentProperty =
            BindableProperty.Create("MessageHorizontalTextAlignment", typeof(string), typeof(DialogQuaviVioMessage),
                DefaultMessageHorizontalTextAlignment,
                BindingMode.TwoWay, null, MessageHorizontalTextAlignmentChanged);

        /// <summary>
        /// The single label behind MessageText and MessageHorizontalTextAlignment, also exposed as
        /// MessageLabel for settings these properties do not cover.
        /// </summary>
        private LabelHtmlSimple _message;

        public DialogQuaviVioMessage()
        {
            _message = new LabelHtmlSimple()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = DefaultMessageHorizontalTextAlignmentValue,
                VerticalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.WordWrap,
                Margin = new Thickness(0, 5, 0, 5)
            };

            // Vertical scrolling with an always-visible bar lets long text scroll within the space
            // given to Body; the right padding of 10 separates the label from the bar's side.
            ScrollView sv = new ScrollView()
            {
                Margin = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                Padding = new Thickness(0, 0, 10, 0),
                Content = _message
            };

            Body = sv;
        }

        public string MessageText
        {
            get => (string)base.GetValue(MessageTextProperty);
            set => base.SetValue(MessageTextProperty, value);
        }

        /// <summary>
        /// Text goes to the label's Html property rather than Text, so it is handed to
        /// LabelHtmlSimple for markup handling; null is passed through unchanged.
        /// </summary>
        private static void MessageTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioMessage dg = (DialogQuaviVioMessage)bindable;
            dg._message.Html = (string)newValue;
        }

        public LabelHtmlSimple MessageLabel => _message;

        public string MessageHorizontalTextAlignment
        {
            get => (string) base.GetValue(MessageHorizontalTextAlignmentProperty);
            set => base.SetValue(MessageHorizontalTextAlignmentProperty, value);
        }

        /// <summary>
        /// Creates a new converter on every change; a string it cannot convert is not caught here
        /// and propagates to whoever set the property.
        /// </summary>
        private static void MessageHorizontalTextAlignmentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioMessage dg = (DialogQuaviVioMessage) bindable;
            TextAlignmentConverter converter = new TextAlignmentConverter();
            dg._message.HorizontalTextAlignment = (TextAlignment) converter.ConvertFromInvariantString((string) newValue);
        }
    }
}

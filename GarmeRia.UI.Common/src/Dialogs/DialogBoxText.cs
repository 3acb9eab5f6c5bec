/*
 * Extends the dialog frame with a text title label and a message view, exposing their text, font,
 * color, margin and alignment as bindable properties. Each change callback casts to DialogBoxText
 * and copies the new value onto the private _title or _message field. Margin and alignment arrive
 * as strings and are first parsed with the Xamarin.Forms type converters. As in the base class,
 * callbacks run only on change, so a default value is never pushed to the controls by itself.
 */
using GarmeRia.UI.Common.Components;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Dialogs
{
    public class DialogBoxText : DialogBox
    {
        public static readonly Color DefaultTitleTextColor = Color.Black;
        /// <summary>
        /// The title margin is a string in ThicknessTypeConverter syntax, so "5" means 5 on every
        /// side.
        /// </summary>
        public static readonly string DefaultTitleTextMargin = "5";
        private static readonly Thickness DefaultTitleTextMarginValue = new Thickness(5);  

        public static readonly BindableProperty TitleFontFamilyProperty =
                   BindableProperty.Create("TitleFontFamily",
                                           typeof(string),
                                           typeof(DialogBoxText),
                                           propertyChanged: TitleFontFamilyChanged);

        public static readonly BindableProperty TitleTextProperty =
                   BindableProperty.Create("TitleText",
                                           typeof(string),
                                           typeof(DialogBoxText),
                                           propertyChanged: TitleTextChanged);

        /// <summary>
        /// The black default exists only in the property store; _title.TextColor is set only once
        /// TitleTextColor changes.
        /// </summary>
        public static readonly BindableProperty TitleTextColorProperty =
                   BindableProperty.Create("TitleTextColor",
                                           typeof(Color),
                                           typeof(DialogBoxText),
                                           defaultValue: DefaultTitleTextColor,
                                           propertyChanged: TitleTextColorChanged);

        public static readonly BindableProperty TitleTextMarginProperty =
                   BindableProperty.Create("TitleTextMargin",
                                           typeof(string),
                                           typeof(DialogBoxText),
                                           defaultValue: DefaultTitleTextMargin,
                                           propertyChanged: TitleTextMarginChanged);

        public static readonly BindableProperty MessageTextProperty =
                   BindableProperty.Create("MessageText",
                                           typeof(string),
                                           typeof(DialogBoxText),
                                           propertyChanged: MessageTextChanged);

        /// <summary>
        /// The alignment default is stored as the enum name "Start", so the string-typed property
        /// can hold it and the converter can read it back.
        /// </summary>
        private static readonly TextAlignment DefaultMessageHorizontalTextAlignmentValue = TextAlignment.Start;
        public static readonly string DefaultMessageHorizontalTextAlignment = DefaultMessageHorizontalTextAlignmentValue.ToString();

        public static readonly BindableProperty MessageHorizontalTextAlignmentProperty =
            BindableProperty.Create("MessageHorizontalTextAlignment",
                                   typeof(string),
                                   typeof(DialogBoxText),
                                   defaultValue: DefaultMessageHorizontalTextAlignment,
                                   propertyChanged: MessageHorizontalTextAlignmentChanged);

        private Label _title;
        private LabelHtmlSimple _message;

        static void TitleFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxText box = (DialogBoxText)bindable;
            box._title.FontFamily = (string)newValue;
        }

        static void TitleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxText box = (DialogBoxText)bindable;
            box._title.Text = (string)newValue;
        }

        static void TitleTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxText box = (DialogBoxText)bindable;
            box._title.TextColor = (Color)newValue;
        }

        /// <summary>
        /// The string is parsed with the invariant culture. "5" gives Thickness(5), "5,10" gives 5
        /// left and right and 10 top and bottom, and "1,2,3,4" gives left 1, top 2, right 3, bottom
        /// 4. Nothing here catches a parse exception, so it reaches whoever set the property.
        /// </summary>
        static void TitleTextMarginChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxText box = (DialogBoxText)bindable;
            Thickness value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString((string)newValue);
            box._title.Margin = value;
        }

        /// <summary>
        /// The message string is assigned to the Html property of _message rather than to a Text
        /// property.
        /// </summary>
        static void MessageTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxText box = (DialogBoxText)bindable;
            box._message.Html = (string)newValue;
        }

        /// <summary>
        /// A new converter on each change turns a name such as "Center" into the matching
        /// TextAlignment value. As with the margin, any conversion exception is not caught here.
        /// </summary>
        static void MessageHorizontalTextAlignmentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxText box = (DialogBoxText)bindable;
            TextAlignmentConverter converter = new TextAlignmentConverter();
            box._message.HorizontalTextAlignment = (TextAlignment)converter.ConvertFromInvariantString((string)newValue);
        }
    }
}

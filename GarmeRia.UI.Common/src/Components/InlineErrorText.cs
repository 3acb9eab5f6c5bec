/*
 * A grid that shows an error label on top of an empty spacer, which sets a minimum height for the
 * control whether or not any text is shown. The spacer's height follows the font size as size ×
 * 1.1 × 3, roughly three lines, until HeightMin is set. After that, the _heightMinSet flag stops
 * font-size changes from resizing it. Each bindable property's change callback copies its value
 * onto the label or the spacer. The label is shown only while its text is non-empty.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    public class InlineErrorText : Grid
    {
        public static readonly string DefaultText = string.Empty;
        public static readonly string DefaultTextAlignment = TextAlignment.Start.ToString();
        public static readonly Color DefaultTextColor = Color.Black;
        /// <summary>
        /// Worked example: with a font size of 16, a line is 16 × 1.1 = 17.6 and the reserved
        /// height is 17.6 × 3 = 52.8.
        /// </summary>
        public static readonly double HeightFontMultiplier = 3.0;
        public static readonly double SizePlusLeading = 1.1;

        /// <summary>
        /// An empty view whose HeightRequest gives the first grid row its minimum height.
        /// </summary>
        private ContentView _spacer;
        private Label _error;
        /// <summary>
        /// Becomes true the first time HeightMin changes and never resets. From then on only
        /// HeightMin sets the spacer height.
        /// </summary>
        private bool _heightMinSet = false;

        /// <summary>
        /// Read from the platform's medium label size on every access, so the result depends on the
        /// device.
        /// </summary>
        public static double DefaultFontSize { get { return Xamarin.Forms.Device.GetNamedSize(NamedSize.Medium, typeof(Label)); } }
        public static double DefaultLineSize { get { return DefaultFontSize * SizePlusLeading; } }
        public static double DefaultHeight { get { return DefaultLineSize * HeightFontMultiplier; } }
        public static FontAttributes DefaultFontAttributes { get { return FontAttributes.None; } }

        public InlineErrorText()
        {
            this._spacer = new ContentView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };

            this._error = new Label()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                BackgroundColor = Color.Transparent,
                Text = DefaultText,
                TextColor = DefaultTextColor,
                IsVisible = !String.IsNullOrEmpty(DefaultText),
                LineBreakMode = LineBreakMode.WordWrap,
                FontAttributes = DefaultFontAttributes
            };

            // Both rows size to their content; the spacer occupies only the first row.
            this.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto
            });
            this.RowDefinitions.Add(new RowDefinition()
            {
                Height = GridLength.Auto
            });
            // The flag is still false during construction, so the spacer always starts at
            // DefaultHeight.
            if (!this._heightMinSet)
            {
                this._spacer.HeightRequest = DefaultHeight;
            }
            base.Children.Add(this._spacer);
            // Spans column 0 and rows 0–1, so the label overlaps the spacer. If the text needs
            // more room than the spacer provides, the auto rows grow to fit.
            this.Children.Add(this._error, 0, 1, 0, 2);
        }

        private static void OnFontAttributesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            InlineErrorText control = (InlineErrorText)bindable;
            FontAttributes attributes = (FontAttributes)newValue;

            control._error.FontAttributes = attributes;
        }

        private static void FontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((InlineErrorText)bindable)._error.FontFamily = (String)newValue;
        }
        /// <summary>
        /// FontSize is a string and is read first as a NamedSize name, such as "Large", then as an
        /// invariant-culture number. A value of 20 sets the label to 20 and the spacer to 20 × 1.1
        /// × 3 = 66.
        /// </summary>
        private static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // update the label
            InlineErrorText control = (InlineErrorText)bindable;
            String sizeString = (String)newValue;
            // The size stays 0 for a null, empty or unparseable string such as "abc". The final
            // check then leaves both the label and the spacer unchanged.
            double size = 0;

            // check if size was a NamedSize
            if (!String.IsNullOrEmpty(sizeString))
            {
                if (size <= 0)
                {
                    try
                    {
                        // check if size was a NamedSize
                        size = Xamarin.Forms.Device.GetNamedSize((NamedSize)Enum.Parse(typeof(NamedSize), sizeString), typeof(Label));
                    }
                    catch (ArgumentException) { }
                    catch (OverflowException) { }
                }
                // Reached only when no positive size came from a named size.
                if (size <= 0)
                {
                    // check if size was a double
                    try
                    {
                        // Parsed with the invariant culture, and the default value comes from a
                        // ToString that also uses the invariant culture.
                        size = double.Parse(sizeString, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException) { }
                    catch (ArgumentException) { }
                    catch (OverflowException) { }
                }
            }
            // set the font size
            if (size > 0)
            {
                control._error.FontSize = size;

                // if the height isn't set, then set it
                if (!control._heightMinSet)
                {
                    // Skipped once HeightMin has been set, so an explicit minimum height survives
                    // later font changes.
                    control._spacer.HeightRequest = size * SizePlusLeading * HeightFontMultiplier;
                }
            }
        }

        /// <summary>
        /// Because callbacks fire only on change, setting HeightMin equal to its default
        /// DefaultHeight does not run this method. In that case the font size keeps controlling the
        /// spacer.
        /// </summary>
        private static void OnMinHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // update the label
            InlineErrorText control = (InlineErrorText)bindable;
            control._spacer.HeightRequest = (double)newValue;
            control._heightMinSet = true;
        }

        /// <summary>
        /// A null or empty string hides the label; any other text shows it.
        /// </summary>
        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            InlineErrorText control = (InlineErrorText)bindable;
            String text = (String)newValue;

            control._error.Text = text;
            // only make the label visible if there is text
            control._error.IsVisible = !String.IsNullOrEmpty(text);
        }

        /// <summary>
        /// The string is converted to a TextAlignment and used as the label's VerticalOptions. This
        /// positions the label vertically within its grid area rather than aligning the text inside
        /// it.
        /// </summary>
        private static void TextAlignmentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            TextAlignmentConverter converter = new TextAlignmentConverter();

            // update the label
            InlineErrorText control = (InlineErrorText)bindable;
            switch ((TextAlignment)converter.ConvertFromInvariantString((String)newValue))
            {
                case TextAlignment.Start:
                    control._error.VerticalOptions = LayoutOptions.Start;
                    break;
                case TextAlignment.Center:
                    control._error.VerticalOptions = LayoutOptions.Center;
                    break;
                case TextAlignment.End:
                    control._error.VerticalOptions = LayoutOptions.End;
                    break;
            }
        }

        private static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            InlineErrorText control = (InlineErrorText)bindable;
            Color color = (Color)newValue;

            control._error.TextColor = color;
        }

        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(InlineErrorText), DefaultFontAttributes, BindingMode.OneWay, null, OnFontAttributesChanged);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(String), typeof(InlineErrorText), null, BindingMode.OneWay, null, FontFamilyChanged);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(String), typeof(InlineErrorText), DefaultFontSize.ToString(CultureInfo.InvariantCulture), BindingMode.OneWay, null, OnFontSizeChanged);
        /// <summary>
        /// Defaults to the same DefaultHeight the constructor gives the spacer.
        /// </summary>
        public static readonly BindableProperty HeightMinProperty = BindableProperty.Create("HeightMin", typeof(double), typeof(InlineErrorText), DefaultHeight, BindingMode.OneWay, null, OnMinHeightChanged);
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(String), typeof(InlineErrorText), DefaultText, BindingMode.OneWay, null, OnTextChanged);
        /// <summary>
        /// Typed as a string, with the default "Start" taken from the enum's ToString.
        /// </summary>
        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create("TextAlignment", typeof(String), typeof(InlineErrorText), DefaultTextAlignment, BindingMode.OneWay, null, TextAlignmentChanged);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(InlineErrorText), DefaultTextColor, BindingMode.OneWay, null, OnTextColorChanged);
    }
}

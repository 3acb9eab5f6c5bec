/*
 * Draws one settings row as a three-column grid: an auto-width icon label, a star-width text label
 * that takes the rest of the width, and an auto-width arrow label. Each bindable property has a
 * static change callback that copies the new value onto its one inner label, and the constructor
 * gives the labels the same starting values as the property defaults. All three labels ignore
 * input, so taps land on the grid itself. The arrow glyph uses Font.DefaultFontPath, so
 * Font.SetNestedPath must have run before the first row is built.
 */
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    /// <summary>
    /// One row of a settings list: an icon glyph, the text, and a "next" arrow that shows the row
    /// leads further. Taps are handled by the GestureRecognizers the page adds.
    /// </summary>
    public class SettingItem : Grid
    {
        /// <summary>
        /// These serve both as the bindable defaults and as the labels' starting colors;
        /// Xamarin.Forms runs no change callback while a property keeps its default, so the two
        /// must stay equal or a row would show a color its property does not report.
        /// </summary>
        public static readonly Color DefaultTextColor = Color.Black;
        public static readonly Color DefaultIconColor = Color.Black;
        public static readonly Color DefaultNextColor = Color.Gray;

        /// <summary>
        /// Null by default, so a row with no Text set shows an empty middle column that still takes
        /// the star width.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(SettingItem), null, BindingMode.OneWay, propertyChanged: TextChanged);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(SettingItem), DefaultTextColor, BindingMode.OneWay, propertyChanged: TextColorChanged);
        public static readonly BindableProperty IconTextProperty = BindableProperty.Create("IconText", typeof(string), typeof(SettingItem), null, BindingMode.OneWay, propertyChanged: IconTextChanged);
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create("IconColor", typeof(Color), typeof(SettingItem), DefaultIconColor, BindingMode.OneWay, propertyChanged: IconColorChanged);
        /// <summary>
        /// With no family set the icon label keeps the platform font, so an IconText glyph from an
        /// icon font only draws once this is set.
        /// </summary>
        public static readonly BindableProperty IconFontFamilyProperty = BindableProperty.Create("IconFontFamily", typeof(string), typeof(SettingItem), null, BindingMode.OneWay, propertyChanged: IconFontFamilyChanged);
        /// <summary>
        /// The arrow shows by default; rows that lead nowhere set this to false.
        /// </summary>
        public static readonly BindableProperty IsNextVisibleProperty = BindableProperty.Create("IsNextVisible", typeof(bool), typeof(SettingItem), true, BindingMode.OneWay, propertyChanged: IsNextVisibleChanged);
        public static readonly BindableProperty NextColorProperty = BindableProperty.Create("NextColor", typeof(Color), typeof(SettingItem), DefaultNextColor, BindingMode.OneWay, propertyChanged: NextColorChanged);

        private readonly Label _icon;
        private readonly Label _text;
        private readonly Label _next;

        public SettingItem()
        {
            // 15 units left and right, 12 top and bottom; on a row 360 wide with both side columns
            // 20 wide, the text column gets 360 - 30 padding - 2 × 15 spacing - 40 = 260.
            Padding = new Thickness(15, 12);
            ColumnSpacing = 15;
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            _icon = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 20, TextColor = DefaultIconColor, InputTransparent = true };
            _text = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 16, TextColor = DefaultTextColor, InputTransparent = true };
            // The arrow's glyph and font are fixed here; only its color and visibility follow
            // properties.
            _next = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16,
                TextColor = DefaultNextColor,
                FontFamily = GarmeRia.UI.Common.Resources.Fonts.Font.DefaultFontPath(),
                Text = GarmeRia.UI.Common.Resources.Fonts.Font.ForwardSmall,
                InputTransparent = true
            };

            // The arguments are column then row, matching the three columns defined above.
            Children.Add(_icon, 0, 0);
            Children.Add(_text, 1, 0);
            Children.Add(_next, 2, 0);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string IconText
        {
            get => (string)GetValue(IconTextProperty);
            set => SetValue(IconTextProperty, value);
        }

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }

        public string IconFontFamily
        {
            get => (string)GetValue(IconFontFamilyProperty);
            set => SetValue(IconFontFamilyProperty, value);
        }

        public bool IsNextVisible
        {
            get => (bool)GetValue(IsNextVisibleProperty);
            set => SetValue(IsNextVisibleProperty, value);
        }

        public Color NextColor
        {
            get => (Color)GetValue(NextColorProperty);
            set => SetValue(NextColorProperty, value);
        }

        /// <summary>
        /// Each callback casts the bindable to SettingItem, since these properties are registered
        /// only on this type, and forwards the new value unchanged; a null Text clears the label.
        /// </summary>
        private static void TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SettingItem)bindable)._text.Text = (string)newValue;
        }

        private static void TextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SettingItem)bindable)._text.TextColor = (Color)newValue;
        }

        private static void IconTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SettingItem)bindable)._icon.Text = (string)newValue;
        }

        private static void IconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SettingItem)bindable)._icon.TextColor = (Color)newValue;
        }

        private static void IconFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SettingItem)bindable)._icon.FontFamily = (string)newValue;
        }

        private static void IsNextVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SettingItem)bindable)._next.IsVisible = (bool)newValue;
        }

        private static void NextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SettingItem)bindable)._next.TextColor = (Color)newValue;
        }
    }
}

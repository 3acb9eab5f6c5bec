/*
 * A Xamarin.Forms grid that lays out a bullet label and a text label side by side in one row. Each
 * bindable property has a static change callback that copies the new value into one or both inner
 * labels. Both labels are created in the constructor, and the callbacks rely on them being there.
 * Font size goes to both labels and font family only to the text label, while the bullet's font
 * comes from GetFontFamily when the control is built.
 */
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    public class LabelBulletFont : Grid
    {
        /// <summary>
        /// Defaults to null; the callback writes the value into the bullet label, not into a
        /// separate field.
        /// </summary>
        public static readonly BindableProperty BulletProperty = BindableProperty.Create("Bullet", typeof(string), typeof(LabelBulletFont), null, BindingMode.OneWay, propertyChanged: BulletPropertyChanged);

        public string Bullet
        {
            get { return (string)GetValue(BulletProperty); }
            set { SetValue(BulletProperty, value); }
        }

        private static void BulletPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bullet = bindable as LabelBulletFont;
            // Changing from a string to null clears the bullet; a null replacing a null fails the
            // pattern check below and leaves the label as it is.
            if (oldValue != null && newValue == null)
            {
                bullet._bulletLabel.Text = null;
                return;
            }

            if (!(newValue is string text))
                return;

            bullet._bulletLabel.Text = text;
        }

        public static readonly BindableProperty BulletColorProperty = BindableProperty.Create("BulletColor", typeof(Color), typeof(LabelBulletFont), default(Color), BindingMode.OneWay, propertyChanged: BulletColorPropertyChanged);

        /// <summary>
        /// Setter only, so code can assign the colour but cannot read it back through this
        /// property.
        /// </summary>
        public Color BulletColor
        {
            set { SetValue(BulletColorProperty, value); }
        }

        private static void BulletColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bullet = bindable as LabelBulletFont;
            // The colour is cached in _bulletColor as well as pushed to the label, so the two stay
            // equal after every change.
            bullet._bulletColor = (Color)newValue;

            if (bullet._bulletLabel != null)
            {
                bullet._bulletLabel.TextColor = bullet._bulletColor;
            }
        }

        /// <summary>
        /// No CLR property wraps this, so it is set through SetValue or a binding.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(LabelBulletFont), null, BindingMode.OneWay, propertyChanged: FontFamilyPropertyChanged);

        private static void FontFamilyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var details = bindable as LabelBulletFont;

            // Only the text label changes; the bullet keeps the font it got from GetFontFamily.
            details._label.FontFamily = (string)newValue;
        }

        /// <summary>
        /// The default is the platform's default Label size; a default value raises no change
        /// callback, so the labels keep their own size until a value is set.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(LabelBulletFont), Xamarin.Forms.Device.GetNamedSize(NamedSize.Default, typeof(Label)), BindingMode.OneWay, propertyChanged: FontSizePropertyChanged);

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        private static void FontSizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A hard cast, unlike the as-casts in the other callbacks, so a wrong bindable type
            // throws here.
            var details = (LabelBulletFont)bindable;
            double fontSize = (double)newValue;
            details._label.FontSize = fontSize;
            details._bulletLabel.FontSize = fontSize;
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(LabelBulletFont), null, BindingMode.OneWay, propertyChanged: TextChanged);

        private static void TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as LabelBulletFont;
            // Same null-handling as the bullet callback: only a change from text to null clears
            // the label.
            if (oldValue != null && newValue == null)
            {
                control._label.Text = null;
                return;
            }

            if (!(newValue is string text))
                return;

            control._label.Text = text;
        }

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(LabelBulletFont), default(Color), BindingMode.OneWay, propertyChanged: TextColorPropertyChanged);

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        private static void TextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bullet = bindable as LabelBulletFont;
            bullet._labelColor = (Color)newValue;

            if (bullet._label != null)
            {
                bullet._label.TextColor = bullet._labelColor;
            }
        }

        /// <summary>
        /// Both start as default(Color), and the constructor passes these unset values to the
        /// labels.
        /// </summary>
        private Color _bulletColor;
        private Color _labelColor;

        private readonly Label _bulletLabel;
        private readonly Label _label;

        public LabelBulletFont()
        {
            // The auto column takes the bullet's width, and the star column gives the text all
            // remaining width.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var bullet = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = _bulletColor,
                FontFamily = GetFontFamily(),
                InputTransparent = true,
            };
            _bulletLabel = bullet;

            var label = new Label
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = _labelColor,
                InputTransparent = true,
            };
            _label = label;

            // Arguments are view, column, row: bullet in column 0, text in column 1, both in row
            // 0.
            Children.Add(_bulletLabel, 0, 0);
            Children.Add(_label, 1, 0);
        }

        /// <summary>
        /// Subclasses override this to give the bullet another font; it is called from the base
        /// constructor, so an override runs before the subclass's own constructor body.
        /// </summary>
        protected virtual string GetFontFamily()
        {
            return GarmeRia.UI.Common.Resources.Fonts.Font.DefaultFontPath();
        }
    }
}

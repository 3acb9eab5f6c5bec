/*
 * Builds a reusable dialog frame as a single-column grid of four stacked sections: header, body,
 * navigation area and footer. Each section is a ContentView created once in the constructor.
 * Callers fill and style the frame through bindable properties, and each property-changed callback
 * casts the bindable back to DialogBox and writes the new value onto one of those views.
 * Xamarin.Forms runs these callbacks only when a value changes, so the constructor's colors and
 * heights are what shows until a property is assigned. The sections can also be reached directly
 * through the public fields.
 */
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Dialogs
{
    public class DialogBox : Grid
    {
        public static readonly Color DefaultTitleColor = Color.LightGray;
        public static readonly Color DefaultFooterColor = Color.LightGray;
        public static readonly Color DefaultBackgroundColor = Color.White;
        /// <summary>
        /// A HeightRequest of -1 is the Xamarin.Forms value for no request, so the header and
        /// navigation rows take the height of their content.
        /// </summary>
        public static readonly double DefaultTitleHeight = -1;
        public static readonly double DefaultNavHeight = -1;
        /// <summary>
        /// The footer, by contrast, starts as a fixed 5-unit strip, which FooterHeight can change.
        /// </summary>
        public static readonly double DefaultFooterHeight = 5;

        /// <summary>
        /// Registered without a default, so reading TitleColor before it is set does not return
        /// DefaultTitleColor, even though the header already shows that color.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty =
           BindableProperty.Create(nameof(TitleColor),
                                   typeof(Color),
                                   typeof(DialogBox),
                                   propertyChanged: TitleColorChanged);

        /// <summary>
        /// TitleHeight has no CLR wrapper in this class, so it is set through SetValue or a
        /// binding.
        /// </summary>
        public static readonly BindableProperty TitleHeightProperty =
           BindableProperty.Create("TitleHeight",
                                   typeof(double),
                                   typeof(DialogBox),
                                   defaultValue: DefaultTitleHeight,
                                   propertyChanged: TitleHeightChanged);

        public static readonly BindableProperty FooterColorProperty =
           BindableProperty.Create("FooterColor",
                                   typeof(Color),
                                   typeof(DialogBox),
                                   propertyChanged: FooterColorChanged);

        public static readonly BindableProperty FooterHeightProperty =
          BindableProperty.Create("FooterHeight",
                                  typeof(double),
                                  typeof(DialogBox),
                                  defaultValue: DefaultFooterHeight,
                                  propertyChanged: FooterHeightChanged);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title),
                                    typeof(View),
                                    typeof(DialogBox),
                                    propertyChanged: TitleChanged);

        public static readonly BindableProperty BodyProperty =
          BindableProperty.Create(nameof(Body),
                                  typeof(View),
                                  typeof(DialogBox),
                                  propertyChanged: BodyChanged);

        public static readonly BindableProperty NavProperty =
            BindableProperty.Create(nameof(Nav),
                                    typeof(View),
                                    typeof(DialogBox),
                                    propertyChanged: NavChanged);

        public static readonly BindableProperty NavHeightProperty =
         BindableProperty.Create("FooterHeight",
                                 typeof(double),
                                 typeof(DialogBox),
                                 defaultValue: DefaultNavHeight,
                                 propertyChanged: NavHeightChanged);

        public View Nav
        {
            get { return (View)GetValue(NavProperty); }
            set { SetValue(NavProperty, value); }
        }

        /// <summary>
        /// The four section views are created once per instance and never replaced. Every property
        /// callback writes into one of them rather than changing the grid's children.
        /// </summary>
        public ContentView _header;
        public ContentView _body;
        public ContentView _navigation;
        public ContentView _footer;

        public DialogBox() : base()
        {
            // The header starts with the color and height that DefaultTitleColor and
            // DefaultTitleHeight name, because the property callbacks do not run for default
            // values.
            _header = new ContentView() 
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BackgroundColor = DefaultTitleColor,
                HeightRequest = DefaultTitleHeight
            };

            // Only the body fills vertically; the other three sections align to the top of their
            // auto-sized rows.
            _body = new ContentView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BackgroundColor = Color.Transparent
            };

            _navigation = new ContentView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BackgroundColor = Color.Transparent,
                HeightRequest = DefaultNavHeight
            };

            _footer = new ContentView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BackgroundColor = DefaultFooterColor,
                HeightRequest = DefaultFooterHeight
            };

            // Zero spacing, padding and margin let the four sections sit edge to edge with no gaps
            // between their backgrounds.
            RowSpacing = 0;
            ColumnSpacing = 0;

            Padding = new Thickness(0);
            Margin = new Thickness(0);

            // A tap recognizer with an empty command makes the box respond to taps on its own area
            // while doing nothing with them.
            GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => { }) });

            // One star column, so every section spans the full width the parent gives the box.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Four auto rows, in order header, body, navigation, footer. Each row is as tall as
            // its section asks, so a section with no content and a -1 height request can shrink to
            // nothing.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The five-argument overload takes left, right, top, bottom, and the three-argument
            // one takes column, row. This puts the header in row 0, body in 1, navigation in 2 and
            // footer in 3, all in column 0.
            Children.Add(_header, 0, 1, 0, 1);
            Children.Add(_body, 0, 1);
            Children.Add(_navigation, 0, 2);
            Children.Add(_footer, 0, 1, 3, 4);
        }

        public Color TitleColor
        {
            get { return (Color)GetValue(TitleColorProperty); }
            set { SetValue(TitleColorProperty, value); }
        }

        static void TitleColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBox box = (DialogBox)bindable;
            box._header.BackgroundColor = (Color)newValue;
        }

        /// <summary>
        /// Non-positive heights are replaced by DefaultTitleHeight (-1), which clears the request
        /// instead of setting a zero or negative height. For example, 40 gives a 40-unit header,
        /// while 0 or -3 both become -1 and the header sizes to its content.
        /// </summary>
        static void TitleHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBox box = (DialogBox)bindable;
            double height = (double)newValue;
            if (height <= 0)
            {
                height = DefaultTitleHeight;
            }
            box._header.HeightRequest = height;
        }

        static void FooterColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBox box = (DialogBox)bindable;
            box._footer.BackgroundColor = (Color)newValue;
        }

        public double FooterHeight
        {
            get { return (double)GetValue(FooterHeightProperty); }
            set { SetValue(FooterHeightProperty, value); }
        }

        /// <summary>
        /// Unlike the title height, the value is passed through unchanged, with no non-positive
        /// check, so 0 gives a zero-height footer row.
        /// </summary>
        static void FooterHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBox box = (DialogBox)bindable;
            box._footer.HeightRequest = (double)newValue;
        }

        /// <summary>
        /// Write-only: the value is stored in TitleProperty and shown by TitleChanged, and setting
        /// null removes the header content.
        /// </summary>
        public View Title
        {
            set { SetValue(TitleProperty, value); }
        }

        static void TitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBox box = (DialogBox)bindable;
            box._header.Content = (View)newValue;
        }

        public View Body
        {
            get { return (View)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }

        /// <summary>
        /// The given view becomes the body's only content; null empties the body.
        /// </summary>
        static void BodyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBox box = (DialogBox)bindable;
            box._body.Content = (View)newValue;
        }

        static void NavChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBox box = (DialogBox)bindable;
            box._navigation.Content = (View)newValue;
        }

        /// <summary>
        /// Write-only, like Title; NavHeightChanged applies the value.
        /// </summary>
        public double NavHeight
        {
            set { SetValue(NavHeightProperty, value); }
        }

        /// <summary>
        /// The height goes to the navigation view as given. A value of -1 leaves it sized to its
        /// content, and no value is remapped.
        /// </summary>
        static void NavHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBox box = (DialogBox)bindable;
            double height = (double)newValue;
            box._navigation.HeightRequest = height;
        }
    }
}

/*
 * Lays out a Body view in a Grid with two rows and one column. The first row also holds an empty
 * spacer view whose HeightRequest follows AtLeast, which sets a floor on the grid's measured
 * height. Setting AtLeast clamps the value at zero and passes it to the spacer. Setting Body swaps
 * the content of an inner ContentView that spans both rows. Both CLR properties are write-only, so
 * values go in through the setters or bindings.
 */
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    /// <summary>
    /// This container will render a Body View, which has a size that is fixed between a certain height the position of the Body View is vertically  bottom-aligned.
    /// </summary>
    public class AtLeastHeightView: Grid
    {
        /// <summary>
        /// The default of 0.0 never runs OnAtLeastChanged, which matches the spacer's initial
        /// HeightRequest of 0.
        /// </summary>
        public static readonly BindableProperty AtLeastProperty = BindableProperty.Create(
            "AtLeast", 
            typeof(double), 
            typeof(AtLeastHeightView),
            0.0, 
            BindingMode.OneWay,
            null, OnAtLeastChanged
        );

        public double AtLeast { set => SetValue(AtLeastProperty, value); }

        private static void OnAtLeastChanged(BindableObject bindable, object oldValue, object newValue)
        {
            AtLeastHeightView control = (AtLeastHeightView)bindable;

            double atLeast = (double)newValue;
            // Negative heights are clamped: AtLeast = -5 becomes 0, while 120 passes through and
            // gives the spacer a HeightRequest of 120.
            if(atLeast < 0)
            {
                atLeast = 0;
            }

            // The field is stored, but the spacer reads _atLeast only once, in the constructor;
            // later changes reach it through HeightRequest below.
            control._atLeast = atLeast;
            
            if (control._spacerView != null)
                control._spacerView.HeightRequest = atLeast;
        }

        public static readonly BindableProperty BodyProperty = BindableProperty.Create(
            "Body",
            typeof(View),
            typeof(AtLeastHeightView),
            null,
            BindingMode.OneWay,
            null, OnBodyChanged);

        public View Body { set => SetValue(BodyProperty, value); }

        private static void OnBodyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            AtLeastHeightView control = (AtLeastHeightView)bindable;

            View body = (View)newValue;
            // A null Body clears the content, so only the spacer is left to give the grid its
            // height.
            control._mainView.Content = body;
        }

        private readonly ContentView _spacerView;
        private readonly ContentView _mainView;
        private double _atLeast = 0.0;

        /// <summary>
        /// Constructor
        /// </summary>
        public AtLeastHeightView()
        {
            // Row 0 is star-sized and holds the spacer; row 1 is auto-sized and has no child of
            // its own, only the spanning body reaches into it.
            RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Star,
            });
            RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto,
            });

            ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Star,
            });

            RowSpacing = 0.0;
            ColumnSpacing = 0.0;

            Margin = new Thickness(0.0);
            Padding = new Thickness(0.0);

            // Zero width and Start alignment make the spacer add only a height constraint at the
            // top of row 0.
            _spacerView = new ContentView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = _atLeast,
                WidthRequest = 0.0,

                Margin = new Thickness(0.0),
                Padding= new Thickness(0.0)
            };

            Children.Add(_spacerView, 0, 0);

            _mainView = new ContentView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,

                Margin = new Thickness(0.0),
                Padding = new Thickness(0.0)
            };

            // The arguments are left, right, top, bottom: column 0 and rows 0 up to 2, so the body
            // covers both rows. Because it is added after the spacer, it is layered above it.
            Children.Add(_mainView, 0, 1, 0, 2);
        }

    }
}

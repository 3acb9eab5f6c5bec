/*
 * Lays out a Body view in a Grid with one row and two columns. The first column also holds an
 * empty spacer view whose WidthRequest follows AtLeast, which sets a floor on the grid's measured
 * width. AtLeast is clamped at zero before it reaches the spacer. Body replaces the content of an
 * inner ContentView that spans both columns. Neither property has a CLR wrapper here, so both are
 * set through SetValue with the static fields or through bindings.
 */
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    /// <summary>
    /// This container will render a Body View, which has a size that is fixed between a certain width and the Body View will be  horizontally center-aligned.
    /// </summary>
    public class AtLeastWidthView: Grid
    {
        public static readonly BindableProperty AtLeastProperty = BindableProperty.Create(
            "AtLeast", 
            typeof(double), 
            typeof(AtLeastWidthView),
            0.0, 
            BindingMode.OneWay,
            null, OnAtLeastChanged
        );

        /// <summary>
        /// This uses the same clamping as the height variant: -3 becomes 0, and 80 gives the spacer
        /// a WidthRequest of 80. The default of 0.0 never triggers this callback.
        /// </summary>
        private static void OnAtLeastChanged(BindableObject bindable, object oldValue, object newValue)
        {
            AtLeastWidthView control = (AtLeastWidthView)bindable;

            double atLeast = (double)newValue;
            if(atLeast < 0)
            {
                atLeast = 0;
            }

            control._atLeast = atLeast;
            
            if (control._spacerView != null)
                control._spacerView.WidthRequest = atLeast;
        }

        public static readonly BindableProperty BodyProperty = BindableProperty.Create(
            "Body",
            typeof(View),
            typeof(AtLeastWidthView),
            null,
            BindingMode.OneWay,
            null, OnBodyChanged);

        private static void OnBodyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            AtLeastWidthView control = (AtLeastWidthView)bindable;

            View body = (View)newValue;
            // A null value clears the body, and the spacer still supplies the minimum width.
            control._mainView.Content = body;
        }

        private readonly ContentView _spacerView;
        private readonly ContentView _mainView;
        private double _atLeast = 0.0;

        /// <summary>
        /// Constructor
        /// </summary>
        public AtLeastWidthView()
        {
            // Column 0 is star-sized and holds the spacer; column 1 is auto-sized and only the
            // spanning body reaches into it.
            ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Star,
            });
            ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Auto,
            });

            // The single auto row takes its height from the children; the spacer adds none because
            // its HeightRequest is 0.
            RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto,
            });

            RowSpacing = 0.0;
            ColumnSpacing = 0.0;

            Margin = new Thickness(0.0);
            Padding = new Thickness(0.0);

            _spacerView = new ContentView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 0.0,
                WidthRequest = _atLeast,
                
                Margin = new Thickness(0.0),
                Padding= new Thickness(0.0)
            };

            Children.Add(_spacerView, 0, 0);

            _mainView = new ContentView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,

                Margin = new Thickness(0.0),
                Padding = new Thickness(0.0)
            };

            // With left 0, right 2, top 0 and bottom 1, the body covers both columns of the single
            // row and sits above the spacer.
            Children.Add(_mainView, 0, 2, 0, 1);
        }
    }
}

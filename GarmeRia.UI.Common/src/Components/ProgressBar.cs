/*
 * Draws a horizontal progress bar as a Frame whose background is the track, holding a ContentView
 * fill whose width is set to a fraction of the frame's width. Setting Percent, directly or through
 * UpdateProgress, redraws the fill at once, and a change of the frame's width redraws it again on
 * the UI thread, since the fill width depends on both. ProgressColor colours the fill, and
 * BackgroundMargin, a thickness string, becomes the frame's padding around the fill.
 */
using Xamarin.Forms;
using GarmeRia.Device.Extensions;

namespace GarmeRia.UI.Common.Components
{
    public class ProgressBar : Frame, IProgressDisplay
    {
        public static readonly Color DEFAULT_BACKGROUND_COLOR = Color.Gray;
        public static readonly Color DEFAULT_PROGRESS_COLOR = Color.Black;
        public static readonly string DEFAULT_BACKGROUND_MARGIN = "0";

        ContentView _progress;

        public ProgressBar()
        {
            BackgroundColor = DEFAULT_BACKGROUND_COLOR;
            Padding = new Thickness(0);
            Margin = new Thickness(0);

            // Anchored at the left with zero width, the fill shows nothing until both a width and
            // a Percent are known.
            _progress = new ContentView()
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Fill,
                WidthRequest = 0,
                BackgroundColor = DEFAULT_PROGRESS_COLOR
            };
            // The frame has no width yet at construction, so a Percent set before layout is drawn
            // only when this width change arrives.
            this.PropertyChanged += ProgressBarPropertyChanged;
            
            Content = _progress;
        }

        void ProgressBarPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.Width))
            {
                ThreadHelper.RunOnUiThread(() => RedrawProgress(Percent));
            }
        }

        /// <summary>
        /// Entry point for IProgressDisplay; percent is a fraction where 1 means complete.
        /// </summary>
        public void UpdateProgress(double percent)
        {
            Percent = percent;
        }

        public static readonly BindableProperty PercentProperty =
            BindableProperty.Create(propertyName: "Percent",
                                    returnType: typeof(double),
                                    declaringType: typeof(ProgressBar),
                                    defaultValue: default(double),
                                    defaultBindingMode: BindingMode.OneWay,
                                    validateValue: null,
                                    propertyChanged: PercentPropertyChanged
									);

        /// <summary>
        /// Values outside 0 to 1 are stored as given and clamped only when drawn.
        /// </summary>
        public double Percent
        {
            get => (double)GetValue(PercentProperty);
            set => SetValue(PercentProperty, value);
        }

        static void PercentPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var progBar = bindable as ProgressBar;
            progBar.RedrawProgress((double)newValue);
        }

        /// <summary>
        /// The fill width is the frame width times the clamped fraction: width 200 with percent
        /// 0.25 gives 50, and percent 1.4 gives 200. Nothing happens while the width is not
        /// positive, as before layout; the width handler redraws later.
        /// </summary>
        void RedrawProgress(double percent)
        {
            if (Width > 0)
            {
                if (percent < 0)
                {
                    percent = 0;
                }
                else if (percent > 1)
                {
                    percent = 1;
                }

                _progress.WidthRequest = Width * percent;
                // Applies the new WidthRequest right away instead of waiting for the next layout
                // pass.
                ForceLayout();
            }
        }

        public static readonly BindableProperty ProgressColorProperty =
            BindableProperty.Create(propertyName: "ProgressColor",
                                    returnType: typeof(Color),
                                    declaringType: typeof(ProgressBar),
                                    defaultValue: DEFAULT_PROGRESS_COLOR,
                                    defaultBindingMode: BindingMode.OneWay,
                                    validateValue: null,
                                    propertyChanged: ProgressColorPropertyChanged
                                    );

        public Color ProgressColor
        {
            get { return (Color)GetValue(ProgressColorProperty); }
            set
            {
                SetValue(ProgressColorProperty, value);
            }
        }

        static void ProgressColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ProgressBar)bindable)._progress.BackgroundColor = (Color)newValue;
        }


        /// <summary>
        /// A string in Thickness syntax that is applied to the frame's Padding, not its Margin,
        /// insetting the fill inside the track.
        /// </summary>
        public static readonly BindableProperty BackgroundMarginProperty =
            BindableProperty.Create(propertyName: "BackgroundMargin",
                                    returnType: typeof(string),
                                    declaringType: typeof(ProgressBar),
                                    defaultValue: DEFAULT_BACKGROUND_MARGIN,
                                    defaultBindingMode: BindingMode.OneWay,
                                    validateValue: null,
                                    propertyChanged: ButtonMarginChanged
                                    );

        public string BackgroundMargin
        {
            get { return (string)GetValue(BackgroundMarginProperty); }
            set
            {
                SetValue(BackgroundMarginProperty, value);
            }
        }

        /// <summary>
        /// ThicknessTypeConverter parses the string, so "2,4" gives left and right 2 and top and
        /// bottom 4.
        /// </summary>
        static void ButtonMarginChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var margin = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString((string)newValue);
            ((ProgressBar)bindable).Padding = margin;
        }
    }
}

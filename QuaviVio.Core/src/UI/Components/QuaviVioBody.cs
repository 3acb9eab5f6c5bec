/*
 * A content view whose Body is forwarded to Content by a change callback, so setting Body replaces
 * whatever the view shows.
 */
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Components
{
    /// <summary>
    /// Base of the page bodies: Body fills the whole view.
    /// </summary>
    public class QuaviVioBody : ContentView
    {
        public static readonly BindableProperty BodyProperty =
            BindableProperty.Create(nameof(Body), typeof(View), typeof(QuaviVioBody),
                null, propertyChanged: (b, o, n) => ((QuaviVioBody)b).Content = (View)n);

        /// <summary>
        /// Fill in both directions so a body stretches over all the space its parent gives it.
        /// </summary>
        public QuaviVioBody()
        {
            HorizontalOptions = LayoutOptions.Fill;
            VerticalOptions = LayoutOptions.Fill;
        }

        public View Body
        {
            get => (View)GetValue(BodyProperty);
            set => SetValue(BodyProperty, value);
        }
    }
}

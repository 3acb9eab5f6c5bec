/*
 * Wraps whatever is set as Body in a private vertical ScrollView. The scroll view is made and set
 * as Content once in the constructor; setting Body only swaps the scroll view's content, so the
 * scroller itself is kept.
 */
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Components
{
    /// <summary>
    /// Base of the page bodies taller than the screen (the login forms): Body scrolls vertically.
    /// </summary>
    public class QuaviVioBodyScroll : ContentView
    {
        public static readonly BindableProperty BodyProperty =
            BindableProperty.Create(nameof(Body), typeof(View), typeof(QuaviVioBodyScroll),
                null, propertyChanged: (b, o, n) => ((QuaviVioBodyScroll)b)._scroll.Content = (View)n);

        private readonly ScrollView _scroll;

        public QuaviVioBodyScroll()
        {
            HorizontalOptions = LayoutOptions.Fill;
            VerticalOptions = LayoutOptions.Fill;
            _scroll = new ScrollView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Orientation = ScrollOrientation.Vertical
            };
            // Content is set only here; a Body assigned later goes inside this scroll view rather
            // than replacing it.
            Content = _scroll;
        }

        public View Body
        {
            get => (View)GetValue(BodyProperty);
            set => SetValue(BodyProperty, value);
        }
    }
}

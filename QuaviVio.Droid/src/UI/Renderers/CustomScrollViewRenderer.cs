/*
 * Replaces the default renderer for every Xamarin.Forms ScrollView so that its scrollbars stay
 * visible instead of fading out after scrolling.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuaviVio.Driod;
using QuaviVio.Droid;
using QuaviVio.Driod.UI.Renderers;
using Xamarin.Forms.Platform.Android;
using ScrollViewRenderer = Xamarin.Forms.Platform.Android.ScrollViewRenderer;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ScrollView), typeof(CustomScrollViewRenderer))]
namespace QuaviVio.Driod.UI.Renderers
{
    public class CustomScrollViewRenderer : ScrollViewRenderer
    {
        /// <summary>
        /// Uses MainActivity.Instance as the context when none is given.
        /// </summary>
        public CustomScrollViewRenderer():base(MainActivity.Instance)
        {
        }
        public CustomScrollViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            // The setting is applied only once the renderer has a controller.
            if (Controller != null)
            {
                this.ScrollbarFadingEnabled = false;
            }
        }
    }
}

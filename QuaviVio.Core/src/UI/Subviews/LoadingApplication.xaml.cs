/*
 * Grid subview built from compiled XAML that hands its HiddenView web view to callers through a
 * read-only property.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GarmeRia.Mobile.Web.Components;

using QuaviVio.Core.Resources.Fonts;
using QuaviVio.Core.Resources.Fonts.QuaviVio;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingApplication : Grid
    {
        public LoadingApplication()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Each read returns the same HiddenView instance; nothing is created here.
        /// </summary>
        public WebViewHybrid HiddenWebView { get { return HiddenView; } }

	}
}

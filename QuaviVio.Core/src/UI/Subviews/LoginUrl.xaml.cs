/*
 * A compiled-XAML view that builds its layout in the constructor and hands callers the hybrid web
 * view element named wvh.
 */
using GarmeRia.Core;
using GarmeRia.Network.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginUrl : ContentView
    {

        public LoginUrl()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Read-only pass-through to the element InitializeComponent created, not a new instance.
        /// </summary>
        public GarmeRia.Mobile.Web.Components.WebViewHybrid WebView => wvh;

       
    }
}

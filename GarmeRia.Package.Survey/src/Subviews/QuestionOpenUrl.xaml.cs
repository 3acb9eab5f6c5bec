/*
 * Web page view for the open-URL question, exposing its XAML-declared hybrid web view so code can
 * drive it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeRia.Mobile.Web.Components;

namespace GarmeRia.Package.Survey.Subviews
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class QuestionOpenUrl : StackLayout
    {
        public QuestionOpenUrl()
        {
            InitializeComponent();
        }

        public WebViewHybrid WebView { get { return wvh; } }
    }
}

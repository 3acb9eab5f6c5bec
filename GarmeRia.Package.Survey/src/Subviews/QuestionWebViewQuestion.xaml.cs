using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeRia.Mobile.Web.Components;

namespace GarmeRia.Package.Survey.Subviews
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class QuestionWebViewQuestion : ContentView
    {
        public QuestionWebViewQuestion()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            
            /* Sets up the WebViewHybrid control on the container
             * to talk to the viewmodel of this question page.
             */
            var viewModel = BindingContext as IWebViewQuestionBrowserViewModel;
            if (viewModel != null)
            {
                viewModel.WebViewHybrid = WebViewHybridObject;
            }
        }
    }
}

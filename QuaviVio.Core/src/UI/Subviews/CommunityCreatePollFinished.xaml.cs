/*
 * A Xamarin.Forms content view whose layout comes entirely from its compiled XAML; the code adds
 * no behaviour beyond loading it.
 */
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Messaging.Common;
using GarmeRia.Package.Translator;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityCreatePollFinished : ContentView
    {
        

        public CommunityCreatePollFinished()
        {
            // Builds the controls declared in the paired XAML, so named elements exist only after
            // this call.
            InitializeComponent();
        }


    }
}

/*
 * Loads the view's XAML layout, then sets an iOS-only selection behavior on its picker.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeveloperHome : ContentView
    {
        public DeveloperHome ()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates Picker; on iOS the selection then
            // updates only when the user finishes picking.
            Picker.On<iOS>().SetUpdateMode(Xamarin.Forms.PlatformConfiguration.iOSSpecific.UpdateMode.WhenFinished); 
        }
    }
}

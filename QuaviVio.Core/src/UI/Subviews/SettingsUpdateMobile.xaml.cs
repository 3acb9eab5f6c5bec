/*
 * Code-behind for a XAML view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsUpdateMobile
    {
        public SettingsUpdateMobile()
        {
            // Builds the controls declared in the XAML; skipping it leaves the view empty.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a XAML-defined settings subview deriving from SettingsView, with its XAML
 * compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsContact03 : QuaviVio.Core.UI.Components.SettingsView
    {
        public SettingsContact03()
        {
            // Builds the XAML-declared content; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a settings subview whose layout is declared in XAML.
 */
using GarmeRia.UI.Common;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class SettingsAboutQuaviVio : QuaviVio.Core.UI.Components.SettingsView
    {
        public SettingsAboutQuaviVio()
        {
            // Builds the XAML layout, and named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

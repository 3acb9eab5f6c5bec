/*
 * Code-behind for a compiled-XAML settings subview that only loads its markup-defined layout.
 */
using GarmeRia.UI.Common;
using GarmeRia.UI.Common.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsLimitedContact : Components.SettingsView
    {
        public SettingsLimitedContact()
        {
            // Builds the XAML-declared elements; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a settings subview whose layout lives in XAML compiled at build time, adding no
 * behavior of its own.
 */
using GarmeRia.Package.Translator;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuaviVio.Core.Resources.Fonts.QuaviVio;
using QuaviVio.Core.Resources.Fonts;
using QuaviVio.Core.UI.Components;


namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsChangeLanguage : SettingsView
    {
        public SettingsChangeLanguage()
        {
            // Builds the XAML-declared elements; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}

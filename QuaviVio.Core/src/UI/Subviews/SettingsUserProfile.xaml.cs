/*
 * Code-behind for a settings view whose markup is compiled at build time, as set by the
 * XamlCompilation attribute.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeRia.UI.Common.Components;
using QuaviVio.Core.Resources.Fonts;
using GarmeRia.Package.Translator;
using QuaviVio.Core.Resources.Fonts.QuaviVio;
namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsUserProfile : QuaviVio.Core.UI.Components.SettingsView
    {
        public SettingsUserProfile()
        {
            // Builds the element tree declared in the matching XAML, so named elements stay null
            // until this call returns.
            InitializeComponent();
        }
    }
}

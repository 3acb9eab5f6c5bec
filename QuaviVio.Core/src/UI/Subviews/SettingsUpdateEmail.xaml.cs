using QuaviVio.Core.UI.Components;
using GarmeRia.Core;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    /// <summary>
    ///  SettingsUpdateEmail is the code-behind for our settings update email view
    /// that provides us with the display for adding or updating the user's email address.
    ///
    /// We expect the caller to:
    ///     (1) Provide us with the right data binding
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsUpdateEmail : SettingsView
    {
        /// <summary>
        /// Constructor does the standard stuff for initializing our display ui page.
        /// </summary>
        public SettingsUpdateEmail()
        {
            // (1) Setup the standard stuff for initializing our UI display
            InitializeComponent();
        }
    }
}

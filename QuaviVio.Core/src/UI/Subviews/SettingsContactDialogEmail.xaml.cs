/*
 * Code-behind for a compiled-XAML dialog deriving from DialogQuaviVioMessageAction, with its
 * content defined in markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuaviVio.Core.UI.Components;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsContactDialogEmail : DialogQuaviVioMessageAction
    {
        public SettingsContactDialogEmail()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a DialogQuaviVio dialog whose content comes entirely from its XAML markup.
 */
using QuaviVio.Core.UI.Components;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.Common.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class CommunityDialogAcceptTerms : DialogQuaviVio
    {
        public CommunityDialogAcceptTerms ()
        {
            // Builds the XAML-declared elements; named controls are null until this runs.
            InitializeComponent();
        }
    }
}

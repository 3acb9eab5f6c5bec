/*
 * Code-behind for a compiled-XAML view deriving from QuaviVioBodyScroll; construction only loads
 * its markup.
 */
using QuaviVio.Core.UI.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginRegister : QuaviVioBodyScroll
    {
        public LoginRegister()
        {
            // Builds the XAML-declared children; fields named with x:Name stay null until this
            // runs.
            InitializeComponent();
        }
    }
}

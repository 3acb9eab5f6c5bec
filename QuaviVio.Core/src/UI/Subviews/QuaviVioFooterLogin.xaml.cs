/*
 * Code-behind for a Grid whose content comes from its paired XAML, compiled at build time.
 */
using QuaviVio.Core.Resources.Fonts;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuaviVioFooterLogin : Grid
    {
        public QuaviVioFooterLogin()
        {
            // Loads the children declared in the XAML; skipping this leaves the grid empty.
            InitializeComponent();
        }
    }
}

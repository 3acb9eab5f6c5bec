/*
 * Code-behind for a XAML-compiled view deriving from QuaviVioBodyScroll; its constructor only
 * loads the markup-defined layout.
 */
using QuaviVio.Core.UI.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPhone : QuaviVioBodyScroll
    {
        public LoginPhone()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}

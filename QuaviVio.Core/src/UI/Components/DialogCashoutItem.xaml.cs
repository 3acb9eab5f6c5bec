/*
 * Code-behind for a StackLayout component whose contents come from its build-time compiled XAML
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Components
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DialogCashoutItem : StackLayout
    {
        public DialogCashoutItem()
        {
            // Builds the children declared in the XAML; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}

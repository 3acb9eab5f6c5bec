/*
 * Code-behind whose constructor loads this class's XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class DialogPayPalAccount
  {
    public DialogPayPalAccount()
    {
      // Creates the elements declared in the XAML.
      InitializeComponent();
    }
  }
}

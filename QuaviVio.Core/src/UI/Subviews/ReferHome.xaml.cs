/*
 * Code-behind for a compiled XAML content view that just loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReferHome : ContentView
	{
        public ReferHome(){
            
			// Builds the child elements declared in XAML; without this call the view stays empty.
			InitializeComponent ();
		}
    }
}

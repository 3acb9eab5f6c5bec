/*
 * A DialogQuaviVio subclass whose content comes entirely from its compiled XAML.
 */
using QuaviVio.Core.UI.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DialogRateApp : DialogQuaviVio {
		public DialogRateApp() {
			// Builds the XAML-defined elements; named controls stay null until this runs.
			InitializeComponent();
		}
	}
}

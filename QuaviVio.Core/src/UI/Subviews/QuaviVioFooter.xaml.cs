/*
 * A footer view that extends Grid, with its layout defined in compiled XAML.
 */
namespace QuaviVio.Core.UI.Subviews
{
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class QuaviVioFooter : Grid
	{
		public QuaviVioFooter()
		{
			// Builds the child views declared in the XAML.
			this.InitializeComponent();
		}
	}
}

/*
 * Code-behind for a build-time compiled XAML subview; it only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginResetPassword
	{
		public LoginResetPassword()
		{
			InitializeComponent();
		}
	}
}

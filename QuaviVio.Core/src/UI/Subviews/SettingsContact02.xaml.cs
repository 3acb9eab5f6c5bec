/*
 * Code-behind for a settings subview whose markup is compiled at build time and loaded when
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GarmeRia.Core;

namespace QuaviVio.Core.UI.Subviews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingsContact02 : Components.SettingsViewNoScroll
	{
		public SettingsContact02 ()
		{
			// Builds the controls declared in the paired XAML; without this call the view stays
			// empty.
			InitializeComponent ();
		}
	}
}

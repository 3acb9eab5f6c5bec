/*
 * Code-behind for a compiled XAML view deriving from QuaviVioBodyScroll, whose only logic is
 * loading its markup when constructed.
 */
using QuaviVio.Core.UI.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeRia.Core;
using GarmeRia.UI.Common.Components;

namespace QuaviVio.Core.UI.Subviews {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class LoginRegisterConfirm: QuaviVioBodyScroll {
	    public LoginRegisterConfirm () {
		    // Builds the elements declared in the XAML, so any named element stays null until this
		    // call has run.
		    InitializeComponent();
	    }
    }
}

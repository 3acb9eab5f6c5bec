using GarmeRia.InversionOfControl.Common;
using GarmeRia.KeyValueStorage.Common;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Xamarin;
using GarmeRia.Network.Common;
using GarmeRia.UI.Common;
using GarmeRia.UI.PagesWithSubviews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    // <summary>
    //  The subview displayed when the user starts the authentication process by opening the login screen. 
    //  This displays the body of the login screen, including the input field for the user's phone number.
    // </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginStart : Components.QuaviVioBody
    {
        // <summary>
        //  Creates an instance of the `LoginStart` class.
        // </summary>
        public LoginStart()
        {
            // Builds the body declared in LoginStart.xaml; without this call the view stays empty.
            // Its bindings (ShowLogIn, PhoneNumber, CountryCodeList, StartCommand and others)
            // resolve against this view's BindingContext. Whenever ShowLogIn is false, the phone
            // field is hidden and the button shows the update label.
            InitializeComponent();
        }
    }
}

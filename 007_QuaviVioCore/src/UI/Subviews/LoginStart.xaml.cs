using GarmeRia.Core.Common.MTask;
using GarmeRia.Core.Common.Translator;
using GarmeRia.Device.Common;
using GarmeRia.Device.Common.Communication;
using GarmeRia.Device.Common.FileSystem;
using GarmeRia.Device.Common.UI;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.KeyValueStorage.Common;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Xamarin;
using GarmeRia.Network.Common;
using GarmeRia.Network.Common.gRPC;
using GarmeRia.Network.Common.gRPC.Common;
using GarmeRia.Network.Common.gRPC.IdentificationSchema;
using GarmeRia.Network.Common.RESTApi.MobileXHttpRequest;
using GarmeRia.Package.Authentication.Common.Model;
using GarmeRia.Package.Authentication.Common.UI;
using GarmeRia.Package.AuthenticationPhone.Common;
using GarmeRia.Package.AuthenticationPhone.Common.Message;
using GarmeRia.Package.AuthenticationPhone.Common.Models;
using GarmeRia.Package.AuthenticationPhone.GRPC;
using GarmeRia.Package.Translator.Common;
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

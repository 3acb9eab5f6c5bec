/*
 * Warning counterpart of the notification dialog: a DialogQuaviVioChoose whose layout comes
 * entirely from its XAML markup.
 */
using GarmeRia.UI.Common.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class SystemNotificationWarnDialog : Components.DialogQuaviVioChoose
    {
        public SystemNotificationWarnDialog()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a XAML dialog built on DialogQuaviVioChoose; its constructor just loads the
 * markup.
 */
using GarmeRia.UI.Common.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class SystemNotificationDialog : Components.DialogQuaviVioChoose
    {
        public SystemNotificationDialog()
        {
            InitializeComponent();
        }
    }
}

/*
 * Message carrying a view to navigate to, with flags for showing back and close controls; only the
 * close flag can change after construction.
 */
using GarmeRia.Messaging.Common;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Messages
{
    public class NavActionMessage : MessageBase
    {
        public View View { get; }
        public bool ShowBack { get; }
        public bool ShowClose { get; set; }

        public NavActionMessage(View view, bool showBack = false, bool showClose = false)
        {
            View = view;
            ShowBack = showBack;
            ShowClose = showClose;
        }
    }
}

/*
 * Holds the text and accept command for an alert; with no constructor, every property is set by
 * initializer and otherwise stays null.
 */
using GarmeRia.Messaging.Common;
using System.Windows.Input;

namespace QuaviVio.Core.UI.Messages
{
    public class SystemInterruptMessage : MessageBase
    {
        public string AlertTitle { get; set; }
        public string AlertMessage { get; set; }

        public string AcceptText { get; set; }
        public ICommand AcceptCommand { get; set; }

        public string CloseText { get; set; }
    }
}

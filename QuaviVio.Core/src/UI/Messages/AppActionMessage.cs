/*
 * Message that carries an app action fixed at construction, with a loaded language that senders
 * may set afterwards.
 */
using GarmeRia.Messaging.Common;

namespace QuaviVio.Core.UI.Messages
{
    public class AppActionMessage : MessageBase
    {
        public AppAction AppAction { get; }
        public string LoadedLanguage { get; set; }

        public AppActionMessage(AppAction action)
        {
            AppAction = action;
        }
    }
}

/*
 * Message reporting an app load state fixed at construction; progress starts at 0.0, and progress,
 * message key and message default can be set afterwards.
 */
using GarmeRia.Messaging.Common;

namespace QuaviVio.Core.UI.Messages
{
    public class AppLoadStateMessage : MessageBase
    {
        public AppLoadState LoadState { get; }
        public double Progress { get; set; } = 0.0;

        public string MessageKey { get; set; }
        public string MessageDefault { get; set; }

        public AppLoadStateMessage(AppLoadState state)
        {
            LoadState = state;
        }
    }
}

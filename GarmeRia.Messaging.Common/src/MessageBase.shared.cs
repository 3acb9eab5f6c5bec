/*
 * Abstract base that every message sent through the messaging service derives from.
 */
namespace GarmeRia.Messaging.Common
{
    public abstract class MessageBase
    {
        protected MessageBase()
        {
        }
    }
}

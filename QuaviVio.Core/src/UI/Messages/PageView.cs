/*
 * Enumerates the five page views, from tasks through to settings.
 */
namespace QuaviVio.Core.UI.Messages
{
    public enum PageView
    {
        Tasks,
        Redeem,
        Community,
        Refer,
        Settings,
    }
}

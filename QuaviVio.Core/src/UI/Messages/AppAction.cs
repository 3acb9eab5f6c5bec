/*
 * Enumerates app actions: entering, pressing the back button and logging out.
 */
namespace QuaviVio.Core.UI.Messages
{
    public enum AppAction
    {
        Enter,
        BackButton,
        LogOut
    }
}

/*
 * Enumerates login, registration and settings view keys; Unknown is the default value.
 */
namespace QuaviVio.Core.UI.Messages
{
    public enum ViewKey
    {
        Unknown,
        LoginStart,
        Login,
        Register,
        RegisterConfirm,
        ResetPassword,
        Settings,
        ChangeLanguage,
    }
}

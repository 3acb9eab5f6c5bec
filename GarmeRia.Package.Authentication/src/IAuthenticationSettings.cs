/*
 * Supplies the app-wide token that Authentication.Token returns when none is stored.
 */
namespace GarmeRia.Package.Authentication
{
    public interface IAuthenticationSettings
    {
        string AppAuthToken { get; }
    }
}

/*
 * Refer view options; None is 0 and so is the default value.
 */
namespace QuaviVio.Core.UI.ViewModels
{
    public enum ReferHomeView
    {
        None = 0,
        Share,
        History,
    }
}

/*
 * Lets a type expose a settable LoginUserData object.
 */
using QuaviVio.Core.Models;

namespace QuaviVio.Core.UI.Pages
{
    public interface ILoginViewModelData
    {
        LoginUserData LoginData { get; set; }
    }
}

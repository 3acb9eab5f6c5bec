/*
 * Contract for an alert with a title, a message, accept text and an optional command.
 */
using System.Windows.Input;

namespace QuaviVio.Core.Services
{
    public interface ISystemInterruptController
    {
        bool SystemInterruptMessage(string alertTitle, string alertMessage, string acceptText, ICommand acceptCommand = null);
    }
}

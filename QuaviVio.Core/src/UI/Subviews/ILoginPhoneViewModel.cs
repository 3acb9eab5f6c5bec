/*
 * Contract for a password step: a settable password, a read-only inline error, and login and
 * forgot-password commands.
 */
using System.Windows.Input;
using GarmeRia.UI.Common.Models;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ILoginPhoneViewModel
    {
        string Password { get; set; }
        string InlineError { get; }
        ICommand LoginCommand { get; }
        ICommand ForgotPasswordCommand { get; }
    }
}

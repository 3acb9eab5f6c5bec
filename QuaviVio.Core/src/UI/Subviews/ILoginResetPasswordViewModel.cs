/*
 * Contract for a password reset form with temporary, new and confirm password fields and a reset
 * command. Unlike the other login contracts here, its InlineError is settable.
 */
using System.Windows.Input;
using GarmeRia.UI.Common.Models;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ILoginResetPasswordViewModel
    {
        string TempPassword { get; set; }
        string NewPassword { get; set; }
        string ConfirmPassword { get; set; }
        string InlineError { get; set; }
        ICommand ResetCommand { get; }
    }
}

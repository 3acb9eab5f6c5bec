/*
 * Contract for a confirmation-code step: a settable code, read-only destination and error text,
 * and commands to resend the code, edit the phone or finish.
 */
using System.Windows.Input;
using GarmeRia.UI.Common.Models;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ILoginRegisterConfirmViewModel
    {
        string ConfirmationCode { get; set; }
        string ConfirmationSentTo { get; }
        string InlineError { get; }
        ICommand ResendCodeCommand { get; }
        ICommand EditPhoneCommand { get; }
        ICommand FinishCommand { get; }
    }
}

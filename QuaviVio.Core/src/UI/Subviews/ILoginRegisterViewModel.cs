/*
 * Contract for a registration form: a settable password pair, age and terms flags, and a referral
 * flag with its code. It has separate read-only error strings for the password fields and the
 * check fields, and link-click and register commands.
 */
using System.Windows.Input;
using GarmeRia.UI.Common.Models;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ILoginRegisterViewModel
    {
        string Password { get; set; }
        string ConfirmPassword { get; set; }
        bool AgeConfirm { get; set; }
        bool TermsConfirm { get; set; }
        bool ReferredByFriend { get; set; }
        string ReferralCode { get; set; }
        string InlineErrorPassword { get; }
        string InlineErrorChecks { get; }
        ICommand LinkClickedCommand { get; }
        ICommand RegisterCommand { get; }
    }
}

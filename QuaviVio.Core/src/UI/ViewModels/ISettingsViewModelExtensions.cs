/*
 * Maps the Type held in a settings view model's Source to the ViewKey of the login-flow screen
 * that opened settings.
 */
using QuaviVio.Core.UI.Messages;

namespace QuaviVio.Core.UI.ViewModels
{
	public static class ISettingsViewModelExtensions
	{
		public static ViewKey GetSourceViewKey(this ISettingsViewModel viewModel)
		{
			// LoginStart is both the first match and the fallback, so a null Source or any
			// unlisted type also yields LoginStart.
			ViewKey sourceView = ViewKey.LoginStart;
			if (viewModel.Source == typeof(LoginStartViewModel))
			{
				sourceView = ViewKey.LoginStart;
			}
			else if (viewModel.Source == typeof(LoginPhoneViewModel))
			{
				sourceView = ViewKey.Login;
			}
			else if (viewModel.Source == typeof(LoginRegisterViewModel))
			{
				sourceView = ViewKey.Register;
			}
			else if (viewModel.Source == typeof(LoginRegisterConfirmViewModel))
			{
				sourceView = ViewKey.RegisterConfirm;
			}
			else if (viewModel.Source == typeof(LoginResetPasswordViewModel))
			{
				sourceView = ViewKey.ResetPassword;
			}
			return sourceView;
		}
	}
}

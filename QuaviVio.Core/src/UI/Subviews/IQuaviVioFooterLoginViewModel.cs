/*
 * Exposes change-language and settings commands, each paired with its label text.
 */
using System.Windows.Input;

namespace QuaviVio.Core.UI.Subviews
{
    public interface IQuaviVioFooterLoginViewModel
    {
        ICommand ChangeLanguageCommand { get; }
        string ChangeLanguageText { get; }
        ICommand SettingsCommand { get; }
		string SettingsText { get; }
	}
}

/*
 * Settings home contract extending ISettingsViewModel, so implementers also carry Source,
 * AccessLevel and LoginData. It adds a read-only DeveloperMode flag and eight commands,
 * DeveloperCommand among them.
 */
using System.Windows.Input;
using QuaviVio.Core.UI.ViewModels;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ISettingsHomeViewModel : ISettingsViewModel
    {
        bool DeveloperMode { get; }
        ICommand UserCommand { get; }
        ICommand AboutCommand { get; }
        ICommand MoreCommand { get; }
        ICommand PrivacyCommand { get; }
        ICommand TermsCommand { get; }
        ICommand ContactCommand { get; }
        ICommand LogoutCommand { get; }
        ICommand DeveloperCommand { get; }
    }
}

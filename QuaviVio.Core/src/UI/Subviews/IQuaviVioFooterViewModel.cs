/*
 * Footer contract: a ShowNavigation flag plus five commands for menu, cash, polls, user and
 * settings.
 */
using System.Windows.Input;

namespace QuaviVio.Core.UI.Subviews
{
    public interface IQuaviVioFooterViewModel
    {
        bool ShowNavigation { get; }
        ICommand MenuCommand { get; }
        ICommand CashCommand { get; }
        ICommand PollsCommand { get; }
        ICommand UserCommand { get; }
        ICommand SettingsCommand { get; }
    }
}

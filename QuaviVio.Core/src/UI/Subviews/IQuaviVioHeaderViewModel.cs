/*
 * Header contract pairing each command with a flag: BackButtonAvailable with BackCommand, and
 * ShowClose with CloseCommand.
 */
using System.Windows.Input;

namespace QuaviVio.Core.UI.Subviews
{
    public interface IQuaviVioHeaderViewModel
    {
        bool BackButtonAvailable { get; }
        ICommand BackCommand { get; }
        bool ShowClose { get; }
        ICommand CloseCommand { get; }
    }
}

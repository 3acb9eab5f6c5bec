/*
 * Tasks home contract: an ObservableCollection of survey items alongside a separate SurveyCount, a
 * balance held as a string, and menu-balance and refresh commands. A survey is picked through
 * SurveySelected, an async method taking one list item, rather than through a command.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.UI.Common.Models;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ITasksHomeViewModel
    {
        ObservableCollection<TasksHomeViewModelListItem> Surveys { get; }
        int SurveyCount { get; }
        string Balance { get; }
        ICommand MenuBallanceCommand { get; }
        ICommand RefreshCommand { get; }
        Task SurveySelected(TasksHomeViewModelListItem survey);
    }
}

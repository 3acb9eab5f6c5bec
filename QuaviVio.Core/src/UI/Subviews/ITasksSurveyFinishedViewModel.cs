/*
 * Contract holding a thank-you message and commands leading to tasks and to earnings.
 */
using System.Windows.Input;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ITasksSurveyFinishedViewModel
    {
        string ThankYouMsg { get; }
        ICommand GoToTasksCommand { get; }
        ICommand GoToEarningsCommand { get; }
    }
}

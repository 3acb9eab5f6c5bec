/*
 * Exposes question content as a Xamarin.Forms View, and defines an uploading-state enum.
 */
using GarmeRia.UI.Common.Models;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ITasksSurveyQuestionViewModel
    {
        View QuestionContent { get; }
    }

    /// <summary>
    /// Numbering starts at 1, so the default value 0 is no named state.
    /// </summary>
    public enum TaskDialogUploadingState
    {
        Intro = 1,
        Sending,
        Error
    }
}

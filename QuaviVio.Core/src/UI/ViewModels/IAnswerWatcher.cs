/*
 * Single-method callback contract, called with the AnswerViewModel that was updated.
 */
namespace QuaviVio.Core.UI.ViewModels
{
    public interface IAnswerWatcher
    {
        void Updated(AnswerViewModel answer);
    }
}

/*
 * View model for a phone type question, exposing only its display text.
 */
namespace GarmeRia.Package.Survey.Subviews
{
    public interface IQuestionGetPhoneTypeViewModel
    {
        string DisplayText { get; }
    }
}

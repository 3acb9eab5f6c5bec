/*
 * View model for a location question, exposing a location text and a separate display text.
 */
namespace GarmeRia.Package.Survey.Subviews
{
    public interface IQuestionGetLocationViewModel
    {
        string LocationText { get; }
        string DisplayText { get; }
    }
}

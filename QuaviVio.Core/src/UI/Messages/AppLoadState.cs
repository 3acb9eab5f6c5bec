/*
 * Enumerates load progress stages: start, in progress and finished.
 */
namespace QuaviVio.Core.UI.Messages
{
    public enum AppLoadState
    {
        Start,
        InProgress,
        Finished
    }
}

/*
 * Enumerates dialog kinds: a rate-the-app dialog and an update prompt.
 */
namespace QuaviVio.Core.UI.Messages
{
    public enum EDialogView
    {
        RateApp,
        UpdatePrompt
    }
}

/*
 * Names the thread a sent message should be delivered on; MainThread, Main and MAIN alias
 * RunOnUiThread, and Background aliases NewBackground.
 */
namespace GarmeRia.Messaging.Common.Model
{
    public enum MessagingThread
    {
        Current = 0,
        RunOnUiThread,
        OffUiThread,
        NewBackground,
        MainThread = RunOnUiThread,
        Main = RunOnUiThread,
        MAIN = RunOnUiThread,
        Background = NewBackground
    }
}

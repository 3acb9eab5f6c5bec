/*
 * Log levels, declared from Critical down to Debug.
 */
namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    public enum LogSeverity
    {
        Critical,
        Error,
        Warning,
        Information,
        Highlight,
        Debug
    }
}

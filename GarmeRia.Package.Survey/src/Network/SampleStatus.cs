/*
 * Four sample states, numbered 0 to 3 in the order declared.
 */
namespace GarmeRia.Package.Survey.Network
{
    public enum SampleStatus
    {
        Pending,
        Running,
        Completed,
        Canceled
    }
}

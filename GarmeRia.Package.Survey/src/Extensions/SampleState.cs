/*
 * Sample states as returned by PollExtensions.GetSampleState, with None first as the default.
 */
namespace GarmeRia.Package.Survey.Extensions
{
    public enum SampleState
    {
        None,
        Available,
        NotAvailable,
        ManualInput,
        Depleted
    }
}

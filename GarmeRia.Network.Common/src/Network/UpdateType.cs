/*
 * Four update levels declared in order None, Optional, Forced, Critical, with underlying values 0
 * to 3.
 */
namespace GarmeRia.Network.Common.Network
{
    public enum UpdateType
    {
        None,
        Optional,
        Forced,
        Critical
    }
}

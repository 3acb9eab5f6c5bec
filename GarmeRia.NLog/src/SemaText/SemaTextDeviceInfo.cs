/*
 * Defines a SemaText-specific subtype of DeviceInfo that adds no members.
 */
using GarmeRia.Core.Reporting;

namespace GarmeRia.NLog.SemaText
{
    public class SemaTextDeviceInfo : DeviceInfo
    {
        
    }
}

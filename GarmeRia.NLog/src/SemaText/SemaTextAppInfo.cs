/*
 * Defines a SemaText-specific subtype of AppInfo that adds no members.
 */
using GarmeRia.Core.Reporting;

namespace GarmeRia.NLog.SemaText
{
    public class SemaTextAppInfo : AppInfo
    {
    }
}

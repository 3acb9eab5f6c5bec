/*
 * Defines a SemaText-specific subtype of UserInfo that adds no members.
 */
using GarmeRia.Core.Reporting;

namespace GarmeRia.NLog.SemaText
{
    public class SemaTextUserInfo : UserInfo
    {
        
    }
}

/*
 * Poll message events, serialized by member name; unlike the other enums, this one has no
 * Serializable attribute.
 */
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [DataContract]
    public enum PollMessageEvent
    {
        [EnumMember]
        None,
        [EnumMember]
        OnCloseOut,
        [EnumMember]
        OnClosedIncoming,
        [EnumMember]
        OnDuplicateSurvey,
        [EnumMember]
        OnUserNotInSurveyDrl,
        [EnumMember]
        OnExpiredIncoming,
        [EnumMember]
        OutsideTimeWindow
    }
}

using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    /// <summary>
    /// Specifies the type of answer class used.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum EAnswerType
    {
        // invalid answer
        [EnumMember]
        None,
        // No answer
        [EnumMember]
        NoneType,
        // "Other" answer
        [EnumMember]
        OtherType,
        // Regular answer
        [EnumMember]
        RegualarType,
        // Open-ended answer
        [EnumMember]
        Open
    }
}

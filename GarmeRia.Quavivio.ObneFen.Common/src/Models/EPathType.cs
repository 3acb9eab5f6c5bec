using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    /// <summary>
    /// Implicit ordinals starting at None = 0. Add new members only at the end to keep existing
    /// numeric values.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum EPathType
    {  // for question paths
        [EnumMember]
        None,
        [EnumMember]
        /// <summary>
        /// Defines a path that applies both for question and non-question Instance (i.e., OTP, TC, IvrPermission, etc...)
        /// </summary>
        Global,
        [EnumMember]
        Question,  // for question rule
        [EnumMember]
        IvrEvent,  // for custom IVR
        [EnumMember]
        WebRegistrationEvent, // for custom web registration
        [EnumMember]
        AppRegistrationEvent,
        [EnumMember]
        QuestionValidation,
        [EnumMember]
        CustomScript,
        [EnumMember]
        ValidationPath,
        [EnumMember]
        All,
    }
}

using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    // IMPORTANT NOTE:  QuaviVio Rules are deeply
    // tied to ordinals and the serialization of them into the DB
    // If you change the order or values, RULES COULD BZ BROKEN
    [Serializable]
    [DataContract]
    public enum ERuleType
    {
        /// <summary>
        /// The values are explicit so that stored rules keep their meaning. A new type must take an
        /// unused number.
        /// </summary>
        [EnumMember]
        BetweenRule = 0,
        [EnumMember]
        ContainsRule = 1,
        [EnumMember]
        AnyStringRule = 2,
        [EnumMember]
        ExpressionRule = 3,
        [EnumMember]
        QuestionExpressionRule = 4,
        [EnumMember]
        QuestionScriptRule = 5,
        [EnumMember]
        DynamicRule = 6,
        [EnumMember]
        Evoke = 7,
        [EnumMember]
        Reject = 8,
        [EnumMember]
        CultureLanguage = 9,
    }
}

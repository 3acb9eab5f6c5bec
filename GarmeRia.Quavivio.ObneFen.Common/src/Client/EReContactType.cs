/*
 * Kinds of re-contact, serialized by member name through data contracts, with None as the zero
 * default.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    [Serializable]
    [DataContract]
    public enum EReContactType
    {
        [EnumMember]
        None,
        [EnumMember]
        Revisit,
        [EnumMember]
        Callback
    }
}

/*
 * Root types for models identified by a number: an abstract base with no data members, and two
 * data-contract subclasses that each add only an Id, one long and one int.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public abstract class BaseIdentityModel
    {
        protected BaseIdentityModel() {}
    }

    [Serializable]
    [DataContract]
    public class BaseLongIdentityModel:BaseIdentityModel
    {
        [DataMember]
        public long Id { get; set; }
    }

    [Serializable]
    [DataContract]
    public class BaseIntIdentityModel:BaseIdentityModel
    {
        [DataMember]
        public int Id { get; set; }
    }
}

/*
 * Named tag with an inherited long Id, attached to questions through QuestionModel.Tags.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class TagModel:BaseLongIdentityModel
    {
        [DataMember]
        public string Name { get; set; }
    }
}

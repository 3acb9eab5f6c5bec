/*
 * Serializable record for one carrier top-up. It holds an amount with its currency and display
 * text, plus long ids for a carrier, a billing provider and a poll, and it inherits a long Id.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [DataContract]
    [Serializable]
    public class BillUserActionCarrierTopupModel:BaseLongIdentityModel
    {
        [DataMember]
        public double Amount { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string TopUpText { get; set; }

        [DataMember]
        public long CarrierId { get; set; }

        [DataMember]
        public long CarrierBillingProviderId { get; set; }

        [DataMember]
        public long PollId { get; set; }

    }
}

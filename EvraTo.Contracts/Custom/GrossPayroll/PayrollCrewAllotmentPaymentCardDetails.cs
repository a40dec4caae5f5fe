/*
 * Describes a card-based allotment row with a nullable amount, PpcId and CpcId, currency, card
 * identifier, provider and adjustment type name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewAllotmentPaymentCardDetails
    {
        [DataMember]
        public decimal? AllotmentAmount { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string CpcId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Provider { get; set; }
        [DataMember]
        public string AdjustmentTypeName { get; set; }
    }
}

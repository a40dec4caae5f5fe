/*
 * Names a pay record by PayId, together with two id lists, one of allotments and one of payment
 * cards, flagged as invalid.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class AllotmentRequest
    {
        [DataMember]
        public List<string> InvalidAllotmentIds { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<string> InvalidPaymentCardIds { get; set; }
    }
}

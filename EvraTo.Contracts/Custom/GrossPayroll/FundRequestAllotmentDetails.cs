/*
 * One line inside FundRequestDetail.AllotmentsDetails: account code, allotment id, center id and
 * name, PayId, a non-nullable Amount that reads 0 when omitted, and an IsBankChargeLine flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class FundRequestAllotmentDetails
    {
        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string AllotmentId { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public string CenterName { get; set; }

        [DataMember]
        public bool IsBankChargeLine { get; set; }

        [DataMember]
        public string PayId { get; set; }
    }
}

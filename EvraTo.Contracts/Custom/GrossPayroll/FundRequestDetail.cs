/*
 * Groups FundRequestAllotmentDetails lines for one client and PayId; the list is null if not sent,
 * and no total is computed here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class FundRequestDetail
    {
        [DataMember]
        public List<FundRequestAllotmentDetails> AllotmentsDetails { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string PayId { get; set; }
    }
}

/*
 * Posts crew allotments with ClientCurrency, CoyId and InvoiceHdrPostAcctCmpId, plus a list of
 * AllotmentsDetailsToPost entries that is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PostCrewAllotmentsRequest
    {
        [DataMember]
        public string ClientCurrency { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceHdrPostAcctCmpId { get; set; }
        [DataMember]
        public List<AllotmentsDetailsToPost> AllotmentsDetails { get; set; }
    }
}

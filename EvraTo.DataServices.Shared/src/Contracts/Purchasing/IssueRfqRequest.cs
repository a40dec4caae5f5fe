/*
 * Request contract to issue a request for quote to the suppliers listed in SupplierDetails, with
 * flags for including notes and refetching after save.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class IssueRfqRequest
    {
        [DataMember]
        public List<IssueRfqSupplierDetail> SupplierDetails { get; set; }

        [DataMember]
        public bool IncludeNotes { get; set; }

        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}

/*
 * Request that pairs an accounting company id and a vessel name with the shared PagedRequest
 * paging object; because PagedRequest is a reference type, it can arrive null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ParentAccountingCompanyRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}

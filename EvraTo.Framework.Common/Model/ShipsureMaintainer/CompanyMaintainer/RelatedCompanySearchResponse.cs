/*
 * Describes one related company found by a search: company id, name, address, country, supplier
 * type and CmpCoyId, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class RelatedCompanySearchResponse
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string CmpCoyId { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string SupplierType { get; set; }
    }
}

/*
 * Filters a spare part search by CoyId, EppId, maker reference and part name, with paging supplied
 * through the shared PagedRequest type. TotalRecords is nullable, so a request can leave it unset.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntSparePartRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string MakerReference { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public int? TotalRecords { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
    }
}

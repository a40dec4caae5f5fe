/*
 * Serializable fleet lookup request: a description to search for plus the shared PagedRequest type
 * for paging.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Marine
{
    [DataContract]
    public class FleetLookupSearchRequest
    {
        [DataMember]
        public string FleetDescription { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
    }
}

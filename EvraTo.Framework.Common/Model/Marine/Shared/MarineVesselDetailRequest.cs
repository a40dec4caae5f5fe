/*
 * Requests vessel details for a source id and source type. Paging comes from PagedRequest, and
 * FetchOnlySelected defaults to false when not set.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Marine.Shared
{
    [DataContract]
    public class MarineVesselDetailRequest
    {
        [DataMember]
        public bool FetchOnlySelected { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
    }
}

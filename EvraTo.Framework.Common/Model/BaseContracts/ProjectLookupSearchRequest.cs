/*
 * Carries a project-description filter, a vessel id and paging values; the page fields are plain
 * ints, so unset ones serialize as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.BaseContracts
{
    [DataContract]
    public class ProjectLookupSearchRequest
    {
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
    }
}

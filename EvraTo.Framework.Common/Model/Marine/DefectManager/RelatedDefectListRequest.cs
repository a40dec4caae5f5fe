/*
 * Request contract for a paged list filtered by ComponentId and VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class RelatedDefectListRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// PageNumber, PageSize and TotalRecords are plain ints, so any left unset arrive as 0.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

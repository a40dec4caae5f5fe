/*
 * Carries the filter and paging values of a request for outstanding findings; a single VesselId
 * and a VesselIds list are sent side by side.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class OutstandingFindingRequest
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
        /// <summary>
        /// PageNumber and PageSize are plain ints, so a caller that leaves them out sends 0 for
        /// each.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
    }
}

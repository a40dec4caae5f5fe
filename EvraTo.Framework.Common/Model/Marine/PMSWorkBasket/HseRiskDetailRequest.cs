/*
 * Sends a HseRiskList of HseRiskDetailResponse items with PstId, SourceId, VesId and VlkSourceId;
 * each item carries its own PstId and VesId too, and an omitted list arrives as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSWorkBasket
{
    [DataContract]
    public class HseRiskDetailRequest
    {
        [DataMember]
        public List<HseRiskDetailResponse> HseRiskList { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkSourceId { get; set; }
    }
}

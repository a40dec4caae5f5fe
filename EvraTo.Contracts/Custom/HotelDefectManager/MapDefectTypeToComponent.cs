/*
 * Links a defect type, given as HdaIdDefectType with its DefectType text, to an HctId on a vessel,
 * with an IsDeleted flag on the link.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class MapDefectTypeToComponent
    {
        [DataMember]
        public string HdaIdDefectType { get; set; }
        [DataMember]
        public string DefectType { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string HctId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}

/*
 * Search filter for inspection findings by vessel, inspection, vessel or chapter reference, and
 * finding type. IsFetchClearedFindings defaults to false when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionFindingSearchRequest
    {
        [DataMember]
        public string VesRefNo { get; set; }
        [DataMember]
        public string ChapterRefNo { get; set; }
        [DataMember]
        public string FindingTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public bool IsFetchClearedFindings { get; set; }
    }
}

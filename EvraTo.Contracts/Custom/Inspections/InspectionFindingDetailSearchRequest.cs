/*
 * Data contract of five string filters and one flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionFindingDetailSearchRequest
    {
        [DataMember]
        public string ChapterRefNo { get; set; }
        [DataMember]
        public string FindingTypeId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        /// <summary>
        /// Plain bool, so when a sender omits it the value is false.
        /// </summary>
        [DataMember]
        public bool IsFetchClearedFindings { get; set; }
        [DataMember]
        public string VesRefNo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

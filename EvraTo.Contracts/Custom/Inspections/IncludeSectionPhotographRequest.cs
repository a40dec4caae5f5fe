/*
 * Data contract of three string ids and an IncludeInReport flag, the same flag name
 * InspectionSectionRatingDocument exposes. An omitted flag deserializes as false, the bool
 * default.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class IncludeSectionPhotographRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public bool IncludeInReport { get; set; }
        [DataMember]
        public string VisId { get; set; }
    }
}

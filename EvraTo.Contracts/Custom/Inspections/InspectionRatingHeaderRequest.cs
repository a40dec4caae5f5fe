/*
 * Data contract of three string ids, RatingId, VesselId and VstId, the same member names
 * InspectionRatingPresentRequest uses.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingHeaderRequest
    {
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VstId { get; set; }
    }
}

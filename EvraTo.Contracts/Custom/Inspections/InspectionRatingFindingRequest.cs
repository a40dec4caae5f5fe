/*
 * Data contract of three string ids, RatingId, VesselId and InspectionId, each null when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingFindingRequest
    {
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
    }
}

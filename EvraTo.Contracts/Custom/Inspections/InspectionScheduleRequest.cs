/*
 * Data contract of two string ids, VesselId and InspectionId, both null when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionScheduleRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
    }
}

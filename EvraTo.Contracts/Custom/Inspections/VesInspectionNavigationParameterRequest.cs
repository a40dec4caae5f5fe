/*
 * Request carrying inspection, vessel and finding ids as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class VesInspectionNavigationParameterRequest
    {
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FindingId { get; set; }
    }
}

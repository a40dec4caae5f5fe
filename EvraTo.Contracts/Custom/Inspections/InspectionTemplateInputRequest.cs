/*
 * Request that carries inspection type, inspection and vessel ids plus a vessel-mapping flag,
 * which stays false whenever the sender leaves it out.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionTemplateInputRequest
    {
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool VesselMappingEnabled { get; set; }
    }
}

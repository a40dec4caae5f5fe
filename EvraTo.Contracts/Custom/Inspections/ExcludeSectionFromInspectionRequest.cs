/*
 * Carries a list of InspectionComponentMapping entries with a VesselId; each entry also has its
 * own VesselId, set separately.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.InspectionComponent;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class ExcludeSectionFromInspectionRequest
    {
        [DataMember]
        public List<InspectionComponentMapping> Request { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

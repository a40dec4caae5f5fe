/*
 * Request naming an inspection, a previous inspection and a vessel, with CopyAllData defaulting to
 * false when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class CopyPreviousInspectionDetailRequest
    {
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string PreviousInspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool CopyAllData { get; set; }
    }
}

/*
 * Serializable request that names one finding, its inspection and vessel, and the reason text for
 * reopening it; every member is a string that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class ReopenInspectionFindingRequest
    {
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string ReopenReason { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

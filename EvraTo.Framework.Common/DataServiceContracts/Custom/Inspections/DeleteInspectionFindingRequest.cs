/*
 * Identifies the finding to delete by FindingId, InspectionId and VesselId together; all three are
 * strings that stay null until set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections
{
    [DataContract]
    public class DeleteInspectionFindingRequest
    {
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

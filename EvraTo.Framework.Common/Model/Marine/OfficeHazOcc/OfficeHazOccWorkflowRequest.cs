/*
 * Identifies a report by ImrId on VesselId, together with the type, severity and status values
 * sent with a workflow request; every field is a string id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccWorkflowRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}

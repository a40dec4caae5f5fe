/*
 * Asks for audit log entries by vessel id, reference id and source type id, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselAuditLogRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
    }
}

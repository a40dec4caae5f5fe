/*
 * Asks for audit-log entries under one DwoId, narrowed by a list of event ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectAuditLogRequest
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public List<string> EventIds { get; set; }
    }
}

/*
 * Audit log query for an inspection and a finding, filtered by a list of event type ids. The list
 * stays null if it is not set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionAuditLogRequest
    {
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public List<string> EventTypeIds { get; set; }
        [DataMember]
        public string FindingId { get; set; }
    }
}

/*
 * Request contract naming a job and the event types whose audit entries are wanted, as plain
 * strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSAAuditLogRequest
    {
        [DataMember]
        public List<string> EventTypes { get; set; }
        [DataMember]
        public string JobId { get; set; }
    }
}

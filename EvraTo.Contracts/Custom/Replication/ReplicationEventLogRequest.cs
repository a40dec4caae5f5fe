/*
 * Event-log rule data: ActionRequired is nullable so it can stay unset, while IsActive is a plain
 * bool that is false when omitted and EventLogRuleId is 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationEventLogRequest
    {
        [DataMember]
        public bool? ActionRequired { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int EventLogRuleId { get; set; }
        [DataMember]
        public string Functionality { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string LogType { get; set; }
    }
}

/*
 * Conflict-rule data; IsActive and TableId are nullable so they can stay unset, whereas
 * ConflictRuleId is 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationConflictRuleRequest
    {
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public int? TableId { get; set; }
        [DataMember]
        public int ConflictRuleId { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}

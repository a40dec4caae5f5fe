/*
 * Defines a rule keyed by event log text, functionality and type. It carries an active flag,
 * whether action is required, an action code and comment, and creation and update audit stamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class EventLogRuleDetail
    {
        /// <summary>
        /// The id is nullable, unlike the other value-typed members here, so a rule can be sent
        /// without one.
        /// </summary>
        [DataMember]
        public int? EventLogRuleId { get; set; }
        [DataMember]
        public string EventLogText { get; set; }
        [DataMember]
        public string Functionality { get; set; }
        [DataMember]
        public string EventLogType { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool ActionRequired { get; set; }
        [DataMember]
        public string ActionCode { get; set; }
        [DataMember]
        public string ActionComment { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}

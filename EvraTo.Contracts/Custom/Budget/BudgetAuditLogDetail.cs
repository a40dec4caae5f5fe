/*
 * Describes one budget audit log entry: which event and action happened, a description, and who
 * made the change, in which role and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetAuditLogDetail
    {
        [DataMember]
        public string AuditLogId { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string RoleDecription { get; set; }
        /// <summary>
        /// UpdatedOn and UpdatedOnUTC are set separately and both nullable; nothing here keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUTC { get; set; }
    }
}

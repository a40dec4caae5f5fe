/*
 * Carries a maintainer header entry with its effective date and active flag, wage scale type and
 * currency ids, cloning inputs, and an audit log event type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetMaintainerHeaderDetail
    {
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public DateTime? EffectiveFrom { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// CloneId, CloneYear and IsCloning travel together; when absent, IsCloning reads as false
        /// and CloneYear as 0.
        /// </summary>
        [DataMember]
        public string CloneId { get; set; }
        [DataMember]
        public int CloneYear { get; set; }
        [DataMember]
        public bool IsCloning { get; set; }
        [DataMember]
        public string WageScaleTypeID { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// AuditLogEventType is non-nullable, so it takes the enum's zero value when not supplied.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Common.BudgetAuditLogEventType AuditLogEventType { get; set; }
    }
}

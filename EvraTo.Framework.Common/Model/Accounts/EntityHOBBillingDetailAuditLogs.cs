/*
 * One audit log line for HOB billing details, recording the event, the action, who made the
 * update, their role and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class EntityHOBBillingDetailAuditLogs
    {
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        /// <summary>
        /// The local time is required, but the UTC time is nullable, so a row may carry only the
        /// local time.
        /// </summary>
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
    }
}

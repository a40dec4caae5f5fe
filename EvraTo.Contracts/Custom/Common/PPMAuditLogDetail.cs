/*
 * One audit log entry: the event, the field, old and new values, the user name and role, and three
 * timestamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class PPMAuditLogDetail
    {
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string FieldDescription { get; set; }
        /// <summary>
        /// All three dates are non-nullable, so an entry sent without one deserializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public DateTime UTCDate { get; set; }
    }
}

/*
 * Single audit entry for weekly minutes: event, description, old and new values, user and role, an
 * optional status, and both a UTC and a local timestamp.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.WeeklyMinutes
{
    [DataContract]
    public class WeeklyMinuteAuditLog
    {
        /// <summary>
        /// Both timestamps are non-nullable DateTime. Each keeps whatever Kind the producer gave
        /// it, because the type does not enforce Utc or Local.
        /// </summary>
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public WeeklyMinutesStatus? Status { get; set; }
    }
}

/*
 * Holds one audit-log record for a vessel database: the action taken, the old and new values, who
 * made the change and their role, and when it was made.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselDatabaseMaintainer
{
    [DataContract]
    public class VesDatabaseAuditLogResponse
    {
        [DataMember]
        public string Action { get; set; }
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
        public string VddId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ValId { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable, so an unset one is sent as DateTime.MinValue instead
        /// of being left out.
        /// </summary>
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public DateTime LogDateUtc { get; set; }
    }
}

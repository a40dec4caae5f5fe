/*
 * Records one audit-log entry: the user and role that made a change, the field, the action, and
 * the old and new values as text. LogDate is a non-nullable DateTime while UpdatedUTC is nullable,
 * and the two are set independently.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccAuditLog
    {
        [DataMember]
        public string IalId { get; set; }
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public DateTime? UpdatedUTC { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
    }
}

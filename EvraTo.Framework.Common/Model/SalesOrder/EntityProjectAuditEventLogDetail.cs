/*
 * Data contract for one project audit log entry. It records the event and action, old and new
 * values, the name and role of who made the change, and the time in both local and UTC form.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntityProjectAuditEventLogDetail
    {
        [DataMember]
        public DateTime? LogDateLocal { get; set; }
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
    }
}

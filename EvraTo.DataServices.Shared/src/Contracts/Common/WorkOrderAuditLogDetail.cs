/*
 * One audit log entry for a work order: the action, event and comment, the user and role, and the
 * time as both local and UTC values, neither of them nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class WorkOrderAuditLogDetail
    {
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
    }
}

/*
 * One JSA audit log entry: crew and acknowledgement time, UTC and local log times, event,
 * description, old and new values, user, role and comment.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class JsaAuditLogDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime? CrewAcknowledgedOn { get; set; }
        /// <summary>
        /// Both log times are non-nullable and sent separately, and nothing here converts one into
        /// the other.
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
        public string Comment { get; set; }
    }
}

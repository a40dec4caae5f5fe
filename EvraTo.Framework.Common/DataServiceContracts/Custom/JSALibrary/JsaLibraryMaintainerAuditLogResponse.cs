/*
 * Data contract carrying one audit log entry for a JSA library maintainer screen: the JjdId,
 * library number and name, the event type and description, the old and new values, the acting user
 * and role, and two timestamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.JSALibrary
{
    [DataContract]
    public class JsaLibraryMaintainerAuditLogResponse
    {
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string JsaLibraryNo { get; set; }
        [DataMember]
        public string JsaLibraryName { get; set; }
        [DataMember]
        public string EventType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        /// <summary>
        /// Both timestamps are nullable, so either may be missing. They are separate members, and
        /// nothing in this class keeps the local and UTC values consistent.
        /// </summary>
        [DataMember]
        public DateTime? LogDateLocal { get; set; }
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
    }
}

/*
 * Data contract for one audit entry: local and UTC timestamps, event type, description, source and
 * logbook ids, old and new value strings, and the user name and role.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EngineLogBook
{
    [DataContract]
    public class ELBAuditLogResponse
    {
        /// <summary>
        /// Both timestamps are non-nullable and sent separately; nothing here converts one into the
        /// other.
        /// </summary>
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public string EventType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string LogbookId { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
    }
}

/*
 * Describes one audit log entry: event, role, status, source, table and vessel identifiers with
 * names, old and new values, and who made the update and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerAuditLogResponse
    {
        /// <summary>
        /// The member name Desciption, spelled as written, is its wire name, so renaming it changes
        /// the contract.
        /// </summary>
        [DataMember]
        public string Desciption { get; set; }
        [DataMember]
        public string DmlId { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string TableId { get; set; }
        [DataMember]
        public string UpdatedById { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable, so a missing value deserializes as DateTime.MinValue.
        /// This class does no conversion between local time and UTC.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public DateTime UpdatedOnUtc { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

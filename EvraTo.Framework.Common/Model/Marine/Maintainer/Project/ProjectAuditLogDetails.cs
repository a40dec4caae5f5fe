/*
 * Data contract for one project audit entry, recording an event name, old and new values, who made
 * the update, and two nullable update timestamps, one of them named UTC.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.Project
{
    [DataContract]
    public class ProjectAuditLogDetails
    {
        /// <summary>
        /// Property names are camelCase and DataMember sets no Name, so these exact spellings are
        /// the wire element names. Renaming a property breaks clients that match on them.
        /// </summary>
        [DataMember]
        public string eventName { get; set; }
        [DataMember]
        public string paeDescription { get; set; }
        [DataMember]
        public string paeId { get; set; }
        [DataMember]
        public string paeNewValue { get; set; }
        [DataMember]
        public string paeOldValue { get; set; }
        [DataMember]
        public string paeUpdatedBy { get; set; }
        [DataMember]
        public DateTime? paeUpdatedOn { get; set; }
        [DataMember]
        public DateTime? paeUpdatedUTC { get; set; }
        [DataMember]
        public string petId { get; set; }
        [DataMember]
        public string projectId { get; set; }
        [DataMember]
        public string roleIdentifier { get; set; }
    }
}

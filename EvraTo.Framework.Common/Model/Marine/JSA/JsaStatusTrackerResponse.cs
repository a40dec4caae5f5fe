/*
 * Serializable row for one step of a status trail: step number, status and role with names and
 * ids, a completion flag, the last update's user and time, an audit comment, and a separate set of
 * reopen fields recording who reopened it, in which role and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaStatusTrackerResponse
    {
        [DataMember]
        public string StatusId { get; set; }
        /// <summary>
        /// IsCompleted and IsReopened are plain bools that read false when omitted, while the dates
        /// beside them are nullable.
        /// </summary>
        [DataMember]
        public bool IsCompleted { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string AuditLogComment { get; set; }
        [DataMember]
        public bool IsReopened { get; set; }
        [DataMember]
        public string ReopenRoleId { get; set; }
        [DataMember]
        public string ReopenRoleName { get; set; }
        [DataMember]
        public string ReopenUpdateBy { get; set; }
        [DataMember]
        public string ReopenUpdateById { get; set; }
        [DataMember]
        public DateTime? ReopenedDate { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        /// <summary>
        /// StepNo is a non-nullable int, so a missing step number arrives as 0.
        /// </summary>
        [DataMember]
        public int StepNo { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdateById { get; set; }
    }
}

/*
 * Holds one unapproved log entry: its comment, creator and role, time and status, as
 * WorkPlanningTrackerDetailResponse lists them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningUnApprovedLogDetail
    {
        [DataMember]
        public string AuditLogComment { get; set; }
        [DataMember]
        public string CreatedByUser { get; set; }
        [DataMember]
        public string CreatedByUserRoleName { get; set; }
        /// <summary>
        /// This is nullable, so an entry without a time stays null.
        /// </summary>
        [DataMember]
        public DateTime? LogDateTime { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}

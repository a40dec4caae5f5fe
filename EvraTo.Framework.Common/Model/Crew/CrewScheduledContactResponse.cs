/*
 * Describes one scheduled crew contact: its identifiers and notes, the requesting and assigned
 * user, nested contact-reason and assigned-user details, its date, and its cancellation and
 * overdue flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewScheduledContactResponse
    {
        [DataMember]
        public string CckId { get; set; }
        [DataMember]
        public string CckNotes { get; set; }
        [DataMember]
        public string CckUserRequested { get; set; }
        [DataMember]
        public string CcrId { get; set; }
        [DataMember]
        public string CctId { get; set; }
        [DataMember]
        public string CmoId { get; set; }
        [DataMember]
        public string CrcId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string AplId { get; set; }
        [DataMember]
        public string CckAssignedUsrId { get; set; }
        [DataMember]
        public CrewContactReasonDetails CrewContactReason { get; set; }
        [DataMember]
        public UserDetailAssignedUserDetails UserDetailAssignedUser { get; set; }
        /// <summary>
        /// CckDate is a non-nullable DateTime, so a contact sent without a date deserializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime CckDate { get; set; }
        [DataMember]
        public bool CckCancelled { get; set; }
        /// <summary>
        /// IsScheduledOverdue is a stored flag, not derived from CckDate here, so whoever fills the
        /// object must set it.
        /// </summary>
        [DataMember]
        public bool IsScheduledOverdue { get; set; }
    }
}

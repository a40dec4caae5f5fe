/*
 * Describes one user's membership in a crew pool team, with role, title and display flags, as a
 * serializable record with no logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPoolUserDetail
    {
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public string CrewPoolTeamId { get; set; }
        /// <summary>
        /// The three pool flags are nullable, so each can be true, false or null when unknown.
        /// </summary>
        [DataMember]
        public bool? IsPotCancelled { get; set; }
        [DataMember]
        public bool? IsPotDefault { get; set; }
        [DataMember]
        public bool? IsPotManager { get; set; }
        /// <summary>
        /// Numeric role, with MemberRoleDesc carrying its text; nothing keeps the two in step.
        /// </summary>
        [DataMember]
        public int? MemberRole { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public string JobTitle { get; set; }
        [DataMember]
        public string MemberRoleDesc { get; set; }
        [DataMember]
        public string UserRoles { get; set; }
        /// <summary>
        /// The lower-case initial letter is kept on the wire, since no Name is set on these
        /// DataMembers.
        /// </summary>
        [DataMember]
        public bool isDisplayAsContact { get; set; }
        [DataMember]
        public bool isUserEmailAvailable { get; set; }
    }
}

/*
 * Closure details of one action: who closed it and when, and what was done. The closer's identity
 * is spread over name, crew, rank, user, role and third-party position fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccClosureActionDetail
    {
        /// <summary>
        /// VlkIdClosedBy, ActionClosedByName and the split crew, rank, user and role fields all
        /// describe the closer. They are set independently, with no rule here tying them together.
        /// </summary>
        [DataMember]
        public string VlkIdClosedBy { get; set; }
        [DataMember]
        public string IaeId { get; set; }
        /// <summary>
        /// Nullable, so an action without a closure date leaves it null.
        /// </summary>
        [DataMember]
        public DateTime? ClosureDate { get; set; }
        [DataMember]
        public string ActionTaken { get; set; }
        [DataMember]
        public string ActionTakenDescription { get; set; }
        [DataMember]
        public string ActionClosedByName { get; set; }
        [DataMember]
        public string ActionClosedByCrwId { get; set; }
        [DataMember]
        public string ActionClosedByCrwIdTp { get; set; }
        [DataMember]
        public string ActionClosedByFirstName { get; set; }
        [DataMember]
        public string ActionClosedByLastName { get; set; }
        [DataMember]
        public string ActionClosedByCrewRankId { get; set; }
        [DataMember]
        public string ActionClosedByCrewRankName { get; set; }
        [DataMember]
        public string ActionClosedByUserId { get; set; }
        [DataMember]
        public string ActionClosedByUserName { get; set; }
        [DataMember]
        public string ActionClosedByRoleId { get; set; }
        [DataMember]
        public string ActionClosedByRoleName { get; set; }
        [DataMember]
        public string ActionClosedByThirdPartyPosition { get; set; }
    }
}

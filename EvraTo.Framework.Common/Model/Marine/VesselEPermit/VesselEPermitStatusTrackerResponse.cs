/*
 * Records one status entry in an e-permit's history: the status and its name, who made the change
 * and in what role, and when. It also carries reopen details and, optionally, the section the
 * entry belongs to.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitStatusTrackerResponse
    {
        /// <summary>
        /// Its type comes from the EvraTo.Framework.Common.Model namespace imported above. That
        /// type must itself be serializable by the data contract serializer for this member to
        /// travel.
        /// </summary>
        [DataMember]
        public VesEPermitStatus Status { get; set; }
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public string Role { get; set; }
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string EalId { get; set; }
        [DataMember]
        public string EventTypeId { get; set; }
        /// <summary>
        /// The Reopen fields that follow are strings and a nullable date. Nothing here ties them to
        /// this flag, so a reader should not assume they are filled when it is true.
        /// </summary>
        [DataMember]
        public bool IsReopened { get; set; }
        [DataMember]
        public string ReopenRoleId { get; set; }
        [DataMember]
        public string ReopenRoleName { get; set; }
        [DataMember]
        public string ReopenUpdateBy { get; set; }
        [DataMember]
        public DateTime? ReopenedDate { get; set; }
        /// <summary>
        /// EspId, MlaIdSection, SectionName and EsdId share names with VesselEPermitSectionDetail.
        /// That lets a status entry be matched to a section by those ids.
        /// </summary>
        [DataMember]
        public string EspId { get; set; }
        [DataMember]
        public string MlaIdSection { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public bool IsCompleted { get; set; }
        [DataMember]
        public string EsdId { get; set; }
    }
}

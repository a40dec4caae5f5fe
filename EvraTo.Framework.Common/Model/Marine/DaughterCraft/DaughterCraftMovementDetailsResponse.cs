/*
 * Holds one entry of a daughter craft's assignment history: which craft, assigned to whom and
 * under what assignment type, the start and end, a reason id with its text and remarks, and who
 * last updated it with their role. Ids travel next to their display names, so a client can show
 * text without a second lookup.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftMovementDetailsResponse
    {
        [DataMember]
        public string CraftName { get; set; }
        [DataMember]
        public string CraftId { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string AssignnemtTypeId { get; set; }
        [DataMember]
        public string AssignmentType { get; set; }
        /// <summary>
        /// Nullable, so an entry with no end value carries null here.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public string VlkIdReason { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string RoleName { get; set; }
    }
}

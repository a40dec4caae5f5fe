/*
 * Full detail of one action: its ids and type, the action text, and who is responsible. It records
 * the rank, role or third-party position the action is assigned to, along with created, action and
 * due dates, a system area, a description and a closed flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccActionDetail
    {
        [DataMember]
        public string IaeId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// Action type, responsibility, rank, role and system area each appear as an id plus a
        /// display name, and nothing here ties each pair together.
        /// </summary>
        [DataMember]
        public string IadIdActionType { get; set; }
        [DataMember]
        public string ActionType { get; set; }
        [DataMember]
        public string IaeType { get; set; }
        [DataMember]
        public string ActionToBeTaken { get; set; }
        [DataMember]
        public string VlkIdResponsibility { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string AssignToRankId { get; set; }
        [DataMember]
        public string AssignToRankName { get; set; }
        [DataMember]
        public string AssignToRoleId { get; set; }
        [DataMember]
        public string AssignToRoleName { get; set; }
        [DataMember]
        public string AssignToThirdPartyPosition { get; set; }
        /// <summary>
        /// CreatedDate, ActionDate and DueDate are all nullable, so absent values stay null.
        /// </summary>
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public string IadIdSystemArea { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Plain bool, so an omitted value reads as false, meaning not closed.
        /// </summary>
        [DataMember]
        public bool IsActionClosed { get; set; }
    }
}

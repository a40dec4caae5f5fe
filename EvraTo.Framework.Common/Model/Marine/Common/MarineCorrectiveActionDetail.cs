/*
 * Describes one corrective action raised against a source on a vessel. It holds the title,
 * description, created and due dates, status with its id and colour, and responsibility. It also
 * holds the assignee's rank, role or third-party position, closure and reopen details, the action
 * type, a links count and the module associations tied to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MarineCorrectiveActionDetail
    {
        [DataMember]
        public string ActionTitle { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string VlkIdResponsibility { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
        [DataMember]
        public string MacId { get; set; }
        /// <summary>
        /// Non-nullable count, so a payload that omits it deserializes as 0.
        /// </summary>
        [DataMember]
        public int LinksCount { get; set; }
        [DataMember]
        public string ClosureComments { get; set; }
        /// <summary>
        /// Nullable, so an action that has no closure date carries null here.
        /// </summary>
        [DataMember]
        public DateTime? ClosureDate { get; set; }
        [DataMember]
        public string ClosedBy { get; set; }
        [DataMember]
        public Guid RowIdentifier { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ActionTypeId { get; set; }
        [DataMember]
        public string ActionType { get; set; }
        /// <summary>
        /// Uses the same element type as VesselModuleAssociationRequest.ModuleAssociations, so
        /// association lists can move between the two unchanged.
        /// </summary>
        [DataMember]
        public List<VesModuleAssociationDetail> ModuleAssociations { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string ThirdPartyPosition { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ReopenReason { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
    }
}

/*
 * One finding row joined with one of its corrective actions. It holds the finding's inspection,
 * references, description and due date, and the action's date, closure, detail, title and
 * responsible rank, role or third party. It also carries counts of linked items. The
 * Action-prefixed responsibility members and the plain RankId, RoleId, ThirdPartyPosition and
 * VlkIdResponsibility members are independent strings, so either set may be filled without the
 * other.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionFindingResponse
    {
        /// <summary>
        /// ActionClosedDate, ActionDate, CreatedDate, FindingDueDate and InspectionDoneDate are
        /// nullable and stay null when unset.
        /// </summary>
        [DataMember]
        public DateTime? ActionClosedDate { get; set; }
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public string ActionDetail { get; set; }
        [DataMember]
        public string ActionId { get; set; }
        [DataMember]
        public string ActionRankId { get; set; }
        [DataMember]
        public string ActionRankName { get; set; }
        [DataMember]
        public string ActionRoleId { get; set; }
        [DataMember]
        public string ActionRoleName { get; set; }
        [DataMember]
        public string ActionThirdPartyPosition { get; set; }
        [DataMember]
        public string ActionTitle { get; set; }
        [DataMember]
        public string ActionVlkIdResponsibility { get; set; }
        [DataMember]
        public string ChapterInspRefNo { get; set; }
        [DataMember]
        public string CorrectionActionAssignedTo { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string FindingDescription { get; set; }
        [DataMember]
        public DateTime? FindingDueDate { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public DateTime? InspectionDoneDate { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        /// <summary>
        /// The linked counts are plain ints that default to 0. LinksCount is carried separately,
        /// and nothing here computes it from the five individual counts.
        /// </summary>
        [DataMember]
        public int LinkedDefectCount { get; set; }
        [DataMember]
        public int LinkedDocumentCount { get; set; }
        [DataMember]
        public int LinkedDrillCount { get; set; }
        /// <summary>
        /// A DataMember without a Name uses the property name on the wire, so renaming
        /// LinkedRequistionCount changes the serialized member name.
        /// </summary>
        [DataMember]
        public int LinkedRequistionCount { get; set; }
        [DataMember]
        public int LinkedWorkOrderCount { get; set; }
        [DataMember]
        public int LinksCount { get; set; }
        [DataMember]
        public string MacId { get; set; }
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
        public string VesRefNo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VlkIdResponsibility { get; set; }
    }
}

/*
 * Describes one crew line on a work plan. It holds crew ids and WpcId, department and rank, and
 * first and last name. It also has the Other members (identity number, name, position, company),
 * notes, and the toolbox-talk answers with acknowledgement time. It is a response row and, through
 * UpdateWorkPlanningStatusRequest.CrewList, also update input.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningCrewListResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewTempId { get; set; }
        [DataMember]
        public string WpcId { get; set; }
        [DataMember]
        public string DeptId { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Rank { get; set; }
        /// <summary>
        /// The Other members are plain strings with no link to CrewId or CrewTempId; the class lets
        /// either set, or both, be filled.
        /// </summary>
        [DataMember]
        public string OtherIdentityNo { get; set; }
        [DataMember]
        public string OtherCrewName { get; set; }
        [DataMember]
        public string OtherPosition { get; set; }
        [DataMember]
        public string OtherCompany { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// IsMeetingAttended, IsInstructionUnderstood, IsSatisfied and IsAcknowledged are bool?, so
        /// null stays distinct from false for each answer.
        /// </summary>
        [DataMember]
        public bool? IsMeetingAttended { get; set; }
        [DataMember]
        public bool? IsInstructionUnderstood { get; set; }
        [DataMember]
        public bool? IsSatisfied { get; set; }
        [DataMember]
        public string ToolboxComments { get; set; }
        [DataMember]
        public bool? IsAcknowledged { get; set; }
        /// <summary>
        /// Plain bool; an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime? AcknowledgedOn { get; set; }
    }
}

/*
 * One port planning activity of a vessel's port call. It carries the activity's status, category
 * and amount, the responsible crew member and rank, responsibility and user, inspection fields and
 * a list of comment history entries. The module link is held twice, as the VlkIdModule and
 * AssociationTypeId ids and as a VesModuleAssociationDetail object from the marine model, and
 * nothing here keeps the two in step. Every member is a [DataMember], so the class is a flat
 * record that the serializer fills by property name with no constructor logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningActivityDetail
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VlkIdModule { get; set; }
        [DataMember]
        public string AssociationTypeId { get; set; }
        [DataMember]
        public VesModuleAssociationDetail ModuleAssociationDetail { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string PpaId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// Amount is a nullable decimal that comes with a separate CurrencyId and UnitId; the type
        /// does no arithmetic or conversion on it.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string UnitId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ResponsiblePersonName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string InspectorSurname { get; set; }
        [DataMember]
        public string InspectorForename { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string VlkIdStaffType { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        /// <summary>
        /// CrewTmpId and CrewTempId are two distinct members with their own wire names, so a value
        /// written to one is not visible through the other.
        /// </summary>
        [DataMember]
        public string CrewTmpId { get; set; }
        [DataMember]
        public string ResponsibilityId { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        /// <summary>
        /// RecordStartDate and RecordEndDate form a second, separate pair of nullable dates beside
        /// FromDate and ToDate.
        /// </summary>
        [DataMember]
        public DateTime? RecordStartDate { get; set; }
        [DataMember]
        public DateTime? RecordEndDate { get; set; }
        /// <summary>
        /// The three flags are plain bools, so each is false when not sent.
        /// </summary>
        [DataMember]
        public bool IsNotInCrewList { get; set; }
        [DataMember]
        public bool IsInternal { get; set; }
        [DataMember]
        public bool IsAuditType { get; set; }
        /// <summary>
        /// Null until assigned, because there is no initializer; readers must allow a null list as
        /// well as an empty one.
        /// </summary>
        [DataMember]
        public List<PortPlanningComment> CommentHistoryList { get; set; }
        [DataMember]
        public string CrewTempId { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
    }
}

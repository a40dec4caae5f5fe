/*
 * A wide serializable row for one crew member in a vessel crew list. It gathers identity, contact,
 * rank, department, company, cabin, contract, appraisal, relief, port, login and team fields, with
 * many plain bool flags. It only holds values: it computes nothing, and no member is filled from
 * another, so related pairs such as Extension and ExtensionUnit are set separately by callers.
 * Each property carries DataMember, and with no Name or Order given, members are written
 * alphabetically under their property names. A renamed property is therefore a new wire member.
 * When the serializer reads it runs no constructor, so members missing from the input keep the
 * type default: null for strings and nullable types, 0 for int, false for bool.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewListDetail
    {
        [DataMember]
        public DateTime? CrewDueRelief { get; set; }
        [DataMember]
        public DateTime? CrewSignOn { get; set; }
        [DataMember]
        public string PcnNumber { get; set; }
        [DataMember]
        public string UserPcn { get; set; }
        /// <summary>
        /// A nullable enum, so a row with no status serializes as nil; OBJoinerLeaver declares the
        /// same member as non-nullable.
        /// </summary>
        [DataMember]
        public CrewStatus? CrewStatus { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        /// <summary>
        /// A nullable int held apart from the ExtensionUnit string; nothing here checks that the
        /// two are set together.
        /// </summary>
        [DataMember]
        public int? Extension { get; set; }
        [DataMember]
        public DateTime? OfficeSignOffDate { get; set; }
        [DataMember]
        public DateTime? OfficeSignOnDate { get; set; }
        [DataMember]
        public string AgencyName { get; set; }
        /// <summary>
        /// Not nullable, so a missing value reads 0.
        /// </summary>
        [DataMember]
        public int BerthCount { get; set; }
        [DataMember]
        public string CabinName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// A nullable number with a separate text description in ContractLengthDescription; this
        /// class never builds one from the other.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthDescription { get; set; }
        [DataMember]
        public string CostCenter { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewPersonalRankId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public DateTime? CurrentAppraisalDate { get; set; }
        [DataMember]
        public string CurrentAppraisalStatus { get; set; }
        [DataMember]
        public string CurrentAppraisalStatusId { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortName { get; set; }
        [DataMember]
        public string DocumentType { get; set; }
        [DataMember]
        public string ExtensionUnit { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string GlobalId { get; set; }
        /// <summary>
        /// This and the following Is… flags are plain bools, so each one reads false when it is not
        /// sent.
        /// </summary>
        [DataMember]
        public bool IsAccessToShipsure { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsActiveInWorkAndRest { get; set; }
        [DataMember]
        public bool IsCrewStructureApplicable { get; set; }
        [DataMember]
        public bool IsEmailUseForLogin { get; set; }
        [DataMember]
        public bool IsIncludeInIMOCrewList { get; set; }
        [DataMember]
        public bool IsOnBoardCrewRankTemporary { get; set; }
        [DataMember]
        public string JobCode { get; set; }
        [DataMember]
        public DateTime? LastLoginInSeafarerPortal { get; set; }
        [DataMember]
        public string LineUp { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string OblIdSupplyType { get; set; }
        [DataMember]
        public int? OverLapDays { get; set; }
        [DataMember]
        public string PersonalEmailAddress { get; set; }
        [DataMember]
        public string PlaceOfBirth { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        /// <summary>
        /// RankSequenceNumber and ServiceActiveStatusId are plain ints and read 0 when absent.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RelieverFirstName { get; set; }
        [DataMember]
        public string RelieverId { get; set; }
        [DataMember]
        public string RelieverLastName { get; set; }
        [DataMember]
        public string RelieverMiddleName { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        /// <summary>
        /// A plain bool, so it also reads false when absent.
        /// </summary>
        [DataMember]
        public bool SafeManning { get; set; }
        [DataMember]
        public string SeamansBookNumber { get; set; }
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? ShipsureLastLogin { get; set; }
        [DataMember]
        public string ShipsureRole { get; set; }
        [DataMember]
        public string SignOffPort { get; set; }
        [DataMember]
        public string SignOffPortId { get; set; }
        [DataMember]
        public string SignOffReason { get; set; }
        [DataMember]
        public string SignOnPort { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SupplyType { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string TeamId { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        /// <summary>
        /// UserId and UsrId are two separate members; setting one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WrkId { get; set; }
    }
}

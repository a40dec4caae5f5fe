/*
 * A serializable row pairing an off-signer with an on-signer for one rank slot. It carries rank
 * and department, both crew members' names, sign-on and due-relief dates, overlap, contract, port,
 * travel, appraisal and login fields, and a list of document details. The off-signer's fields sit
 * on the base names such as SetId and CrewStatus, while the on-signer uses OnSigner… names,
 * including its own OnSignerSetId. Every property carries DataMember under its own name, and
 * members missing from the input keep their type defaults.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBJoinerLeaver
    {
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string OffSignerCrewId { get; set; }
        [DataMember]
        public string DepartmentShortName { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string OffSignerCrewFirstName { get; set; }
        [DataMember]
        public string OffSignerCrewMiddleName { get; set; }
        [DataMember]
        public string OffSignerCrewLastName { get; set; }
        [DataMember]
        public string CabinName { get; set; }
        [DataMember]
        public DateTime? OffSignerCrewSignOn { get; set; }
        [DataMember]
        public DateTime? OffSignerCrewDueRelief { get; set; }
        /// <summary>
        /// Not nullable, unlike CrewStatus? in OBCrewListDetail, so an unset row carries the enum's
        /// zero value instead of nil.
        /// </summary>
        [DataMember]
        public CrewStatus CrewStatus { get; set; }
        [DataMember]
        public string OnSignerCrewId { get; set; }
        [DataMember]
        public string OnSignerFirstName { get; set; }
        [DataMember]
        public string OnSignerMiddleName { get; set; }
        [DataMember]
        public string OnSignerLastName { get; set; }
        [DataMember]
        public DateTime? OnSignerCrewSignOn { get; set; }
        [DataMember]
        public DateTime? OnSignerCrewDueRelief { get; set; }
        /// <summary>
        /// OverLapDays and ContractLength are nullable ints, kept as given and not computed from
        /// the dates here.
        /// </summary>
        [DataMember]
        public int? OverLapDays { get; set; }
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthDescription { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string LineUp { get; set; }
        [DataMember]
        public string SignOffType { get; set; }
        [DataMember]
        public string PortId { get; set; }
        /// <summary>
        /// A plain int, so a missing value reads 0.
        /// </summary>
        [DataMember]
        public int TravelDays { get; set; }
        /// <summary>
        /// Nullable, so "not decided" stays apart from false.
        /// </summary>
        [DataMember]
        public bool? IsCrewCanSignOff { get; set; }
        [DataMember]
        public string CrewPersonalRankId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public bool IsActiveInWorkAndRest { get; set; }
        [DataMember]
        public string CurrentAppraisalStatus { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string CurrentAppraisalStatusId { get; set; }
        [DataMember]
        public string OnSignerSetId { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public bool IsAccessToShipsure { get; set; }
        [DataMember]
        public bool IsIncludeInIMOCrewList { get; set; }
        [DataMember]
        public string PcnNumber { get; set; }
        [DataMember]
        public bool IsEmailUseForLogin { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string OblIdSupplyType { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        /// <summary>
        /// Null when not sent; any list that is sent must hold UnsyncCrewDocumentDetail items the
        /// serializer can handle.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<UnsyncCrewDocumentDetail> DocumentDetail { get; set; }
    }
}

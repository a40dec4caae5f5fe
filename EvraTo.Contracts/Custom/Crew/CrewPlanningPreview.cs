/*
 * Summarizes one planned service for a crew member as a data contract, for preview lists. It holds
 * the planning status, the vessel and rank, contract dates and length, the coordinator, the cells
 * and pools, and several status id and description pairs. Several dates and counts are
 * non-nullable, so a sender that omits them yields defaults rather than nulls.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPlanningPreview
    {
        [DataMember]
        public string PlanningStatusId { get; set; }
        /// <summary>
        /// Non-nullable, so a missing value becomes DateTime.MinValue. Nothing here checks that
        /// ContractEndDate falls after StartDate.
        /// </summary>
        [DataMember]
        public DateTime ContractEndDate { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        /// <summary>
        /// Non-nullable int that reads 0 when absent.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string PlanningStatus { get; set; }
        /// <summary>
        /// The unit string pairs with ContractLength further down. For example, a length of 9 is
        /// only meaningful with its unit, and nothing converts it.
        /// </summary>
        [DataMember]
        public string ContractLengthUnits { get; set; }
        [DataMember]
        public string PlannedBy { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CrewOffice { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        /// <summary>
        /// Nullable, so null (not supplied) differs from zero overlap days.
        /// </summary>
        [DataMember]
        public int? OverlapDays { get; set; }
        [DataMember]
        public string WageScaleHeaderDescription { get; set; }
        [DataMember]
        public string CrewContractDetailId { get; set; }
        [DataMember]
        public string CrewStatusId { get; set; }
        [DataMember]
        public DateTime? EstimatedReadiness { get; set; }
        [DataMember]
        public string LineUpName { get; set; }
        [DataMember]
        public string CrewCoordinatorName { get; set; }
        [DataMember]
        public string CrewCoordinatorId { get; set; }
        [DataMember]
        public string ServiceExtensionId { get; set; }
        [DataMember]
        public string MobilisationCellId { get; set; }
        [DataMember]
        public string PlanningCellDescription { get; set; }
        /// <summary>
        /// These three nullable ints carry codes that are not interpreted here. Null means not
        /// supplied.
        /// </summary>
        [DataMember]
        public int? CrewPoolStatus { get; set; }
        [DataMember]
        public int? PlanningSearchStatus { get; set; }
        [DataMember]
        public int? SFCType { get; set; }
        [DataMember]
        public string SFCTypeDescription { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        [DataMember]
        public string JsaJobDetailId { get; set; }
        [DataMember]
        public string JsaJobDetailName { get; set; }
        /// <summary>
        /// Status id, description, short code and color code are four independent strings.
        /// </summary>
        [DataMember]
        public string TORVALIXStatusId { get; set; }
        [DataMember]
        public string TORVALIXStatusDescription { get; set; }
        [DataMember]
        public string TorvalixStatusShortCode { get; set; }
        [DataMember]
        public string TorvalixStatusColorCode { get; set; }
        [DataMember]
        public string MobilisationServiceNotes { get; set; }
        /// <summary>
        /// Non-nullable int, so a missing length reads 0 rather than null.
        /// </summary>
        [DataMember]
        public int ContractLength { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted planning time becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime PlannedOn { get; set; }
        /// <summary>
        /// Two separate plain-bool flags, one for the crew member and one for the user, each false
        /// when absent.
        /// </summary>
        [DataMember]
        public bool IsCrewTPA { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        /// <summary>
        /// Non-nullable, like ContractEndDate, and nothing here relates the two end dates to each
        /// other.
        /// </summary>
        [DataMember]
        public DateTime ServiceEndDate { get; set; }
        [DataMember]
        public bool IsContractTypePermanent { get; set; }
    }
}

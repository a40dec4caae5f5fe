/*
 * Represents a full crew service record as a data contract. Scalar fields cover service dates,
 * pay, leave, overlap, contract and sign-off data, and nested objects hold vessel, company, rank,
 * ports, sign-off type, movement type and personal details, alongside lists of extensions, notes
 * and events. The same rank details type serves both the actual and the budgeted rank, and two
 * vessel detail members sit side by side. Most dates and counters are nullable, but SetUpdatedOn
 * is a plain DateTime and several flags are plain bools, so those arrive as DateTime.MinValue or
 * false when absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewServiceDetailsEntity
    {
        /// <summary>
        /// A list member stays null when the sender leaves it out, so code that loops over these
        /// lists should check for null first.
        /// </summary>
        [DataMember]
        public List<CrewServiceDetailExtensions> CrewServiceDetailExtensions { get; set; }
        [DataMember]
        public List<CrewServiceNoteDetailsEntity> CrewServiceNotes { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
        [DataMember]
        public DateTime? SetStartDate { get; set; }
        /// <summary>
        /// Vessel here and Vessel1 further down share the VesselDetailsEntity type; they are
        /// separate members, and nothing in this class links them to VesId or VesIdInvoice.
        /// </summary>
        [DataMember]
        public VesselDetailsEntity Vessel { get; set; }
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string StxId { get; set; }
        [DataMember]
        public string CcdId { get; set; }
        [DataMember]
        public string CchId { get; set; }
        [DataMember]
        public CompanyDetailsEntity CompanyCrewVesselClient { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public CrewMovementType CrewMovementType { get; set; }
        [DataMember]
        public ServiceRecordCrewPersonalDetails CrewPersonalDetail { get; set; }
        /// <summary>
        /// CrewRank and CrewRankBudgeted use the empty CrewRankDetails contract, so they serialize
        /// with no content, and the rank identity travels in RnkId and RnkIdBudgeted.
        /// </summary>
        [DataMember]
        public CrewRankDetails CrewRank { get; set; }
        [DataMember]
        public CrewRankDetails CrewRankBudgeted { get; set; }
        [DataMember]
        public CrewSignOffTypeDetailsEntity CrewSignOffType { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CsaId { get; set; }
        [DataMember]
        public string CsyId { get; set; }
        [DataMember]
        public bool IsCrewChangeOnVessel { get; set; }
        /// <summary>
        /// The validation override flags that follow are plain bools that default to false when not
        /// sent.
        /// </summary>
        [DataMember]
        public bool IsOverlapping { get; set; }
        [DataMember]
        public bool IsOverrideValidateManagementAndSignOff { get; set; }
        [DataMember]
        public bool IsOverrideValidationForActiveInactive { get; set; }
        [DataMember]
        public bool IsOverrideValidationForSlot { get; set; }
        [DataMember]
        public string LnpIdJoiner { get; set; }
        [DataMember]
        public string LnpIdLeaver { get; set; }
        /// <summary>
        /// Both port members share PortDetailsEntity, and the matching string ids SetDisportId and
        /// SetLoadPortId are separate fields that this class does not keep in step.
        /// </summary>
        [DataMember]
        public PortDetailsEntity PortDisport { get; set; }
        [DataMember]
        public PortDetailsEntity PortLoadPort { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RnkIdBudgeted { get; set; }
        [DataMember]
        public string Set3rdPartyAgent { get; set; }
        [DataMember]
        public bool SetActiveStatus { get; set; }
        [DataMember]
        public bool SetCancelled { get; set; }
        [DataMember]
        public string SetComment { get; set; }
        /// <summary>
        /// SetContDays is a nullable count held apart from SetContractLengthUnit, so null and 0
        /// stay distinct.
        /// </summary>
        [DataMember]
        public int? SetContDays { get; set; }
        [DataMember]
        public string SetContractCompany { get; set; }
        [DataMember]
        public string SetContractLengthUnit { get; set; }
        [DataMember]
        public string SetContractType { get; set; }
        [DataMember]
        public string SetCoordOffice { get; set; }
        [DataMember]
        public string SetCrwCmpId { get; set; }
        [DataMember]
        public string SetDisportId { get; set; }
        [DataMember]
        public int? SetDpclass { get; set; }
        [DataMember]
        public int? SetDpdays { get; set; }
        [DataMember]
        public string SetDplocation { get; set; }
        [DataMember]
        public int? SetDptype { get; set; }
        /// <summary>
        /// SetExtension is an int? paired with the string SetExtensionUnit, while the
        /// CrewServiceDetailExtensions list holds the details of each extension.
        /// </summary>
        [DataMember]
        public int? SetExtension { get; set; }
        [DataMember]
        public string SetExtensionUnit { get; set; }
        [DataMember]
        public string SetExternalRecordId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SetIdRelieving { get; set; }
        [DataMember]
        public string SetIdTransit { get; set; }
        [DataMember]
        public string SetIdexternal { get; set; }
        [DataMember]
        public string SetInvoiceTo { get; set; }
        [DataMember]
        public bool? SetIsRankChangedOnBoard { get; set; }
        [DataMember]
        public bool? SetLastvessel { get; set; }
        /// <summary>
        /// The leave values are decimals, so fractional amounts survive; SetLeaveAccrued,
        /// SetLeaveAdjust and SetLeaveRatio are each nullable, and SetLeaveAdjustNote is free text
        /// beside the adjustment.
        /// </summary>
        [DataMember]
        public decimal? SetLeaveAccrued { get; set; }
        [DataMember]
        public decimal? SetLeaveAdjust { get; set; }
        [DataMember]
        public string SetLeaveAdjustNote { get; set; }
        [DataMember]
        public bool? SetLeaveCalc { get; set; }
        [DataMember]
        public decimal? SetLeaveRatio { get; set; }
        [DataMember]
        public DateTime? SetLfpd { get; set; }
        [DataMember]
        public string SetLoadPortId { get; set; }
        [DataMember]
        public string SetLocation { get; set; }
        [DataMember]
        public int? SetMonthsOnboard { get; set; }
        [DataMember]
        public string SetOfficeSignOffBy { get; set; }
        [DataMember]
        public DateTime? SetOfficeSignOffDate { get; set; }
        /// <summary>
        /// SetOverlapDays and SetOverlapId sit apart from the IsOverlapping and
        /// IsOneDayOvelapPresent flags, and nothing here derives the flags from the count.
        /// </summary>
        [DataMember]
        public int? SetOverlapDays { get; set; }
        [DataMember]
        public string SetOverlapId { get; set; }
        /// <summary>
        /// SetPaidUpFully and SetPayable are plain bools, whereas SetPaidUpToDate and SetPayRunTo
        /// are nullable dates.
        /// </summary>
        [DataMember]
        public bool SetPaidUpFully { get; set; }
        [DataMember]
        public DateTime? SetPaidUpToDate { get; set; }
        [DataMember]
        public DateTime? SetPayRunTo { get; set; }
        [DataMember]
        public bool SetPayable { get; set; }
        [DataMember]
        public int? SetPlanningSearchType { get; set; }
        [DataMember]
        public bool SetPreviousExp { get; set; }
        [DataMember]
        public string SetRelieverId { get; set; }
        [DataMember]
        public DateTime? SetRequestedEndDate { get; set; }
        [DataMember]
        public int? SetSeaDays { get; set; }
        [DataMember]
        public bool SetSeconded { get; set; }
        [DataMember]
        public string SetSignOnLoc { get; set; }
        [DataMember]
        public string SetSmo { get; set; }
        [DataMember]
        public string SetSrvCompanyName { get; set; }
        [DataMember]
        public string SetSupplierId { get; set; }
        [DataMember]
        public int? SetTravelHome { get; set; }
        [DataMember]
        public int? SetTravelOut { get; set; }
        [DataMember]
        public string SetUpdatedBy { get; set; }
        /// <summary>
        /// SetUpdatedOn and SetUtcupdatedOn are separate members, and this class does not convert
        /// one into the other.
        /// </summary>
        [DataMember]
        public DateTime SetUpdatedOn { get; set; }
        [DataMember]
        public DateTime? SetUtcupdatedOn { get; set; }
        [DataMember]
        public bool? SetValidated { get; set; }
        [DataMember]
        public string SetVesClient { get; set; }
        [DataMember]
        public bool? SetWageStartLook { get; set; }
        /// <summary>
        /// The wage start and end dates are independent of SetStartDate and SetEndDate at the top
        /// of the class.
        /// </summary>
        [DataMember]
        public DateTime? SetWagesEnd { get; set; }
        [DataMember]
        public DateTime? SetWagesStart { get; set; }
        [DataMember]
        public string SgtId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesIdInvoice { get; set; }
        [DataMember]
        public VesselDetailsEntity Vessel1 { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public VestypeDetails Vestype { get; set; }
        [DataMember]
        public string VmoId { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        /// <summary>
        /// CrewServiceEvents is typed as object, so non-primitive elements need known types
        /// registered with the serializer to round-trip.
        /// </summary>
        [DataMember]
        public List<object> CrewServiceEvents { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public bool IsPermanentEmployee { get; set; }
        /// <summary>
        /// LastClosedPayPeriod is held as a string, not a date, so no date parsing happens in this
        /// model.
        /// </summary>
        [DataMember]
        public string LastClosedPayPeriod { get; set; }
        [DataMember]
        public bool IsLeaveLockApplicable { get; set; }
        /// <summary>
        /// The property name, spelling included, becomes the serialized name by default, so
        /// renaming it changes the wire name.
        /// </summary>
        [DataMember]
        public bool IsOneDayOvelapPresent { get; set; }
    }
}

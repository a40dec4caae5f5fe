/*
 * Carries one planned crew service as a data contract: crew, vessel, berth and rank ids, sign-on
 * and sign-off dates, contract terms, attached notes and a set of boolean options. The Is*
 * booleans are non-nullable and default to false when not sent, so any option left out of a
 * message is off. The sign dates are nullable, which allows a plan without fixed dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.CrewServicePlannedTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewServicePlanned
    {
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsCancelOverlappingPlanningRecords { get; set; }
        [DataMember]
        public bool IsFetchBerthOverlap { get; set; }
        [DataMember]
        public string RejectionReason { get; set; }
        [DataMember]
        public string BerthRankId { get; set; }
        [DataMember]
        public string ContractCompany { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        /// <summary>
        /// Each note pairs free text with an integer NoteType. The list is null when omitted.
        /// </summary>
        [DataMember]
        public List<CrewServiceNote> CrewServiceNotes { get; set; }
        /// <summary>
        /// InitialContractLength is a non-nullable int that is read together with
        /// InitialContractLengthUnit. A missing length arrives as 0.
        /// </summary>
        [DataMember]
        public int InitialContractLength { get; set; }
        [DataMember]
        public string InitialContractLengthUnit { get; set; }
        [DataMember]
        public bool IsBerthAutoApprove { get; set; }
        [DataMember]
        public bool IsCrewRankUpdateRequired { get; set; }
        [DataMember]
        public bool IsKeepStartEndDateSame { get; set; }
        [DataMember]
        public bool IsPlanForTBASlots { get; set; }
        [DataMember]
        public bool IsUnlinkAttachmentRequested { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int? PlanningSearchType { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RelieverCrewId { get; set; }
        [DataMember]
        public string RelieverServiceId { get; set; }
        [DataMember]
        public string RequirementCancelNotes { get; set; }
        [DataMember]
        public int? RequirementSubStatus { get; set; }
        /// <summary>
        /// ServiceActiveStatusId is a non-nullable int, unlike the nullable search type and
        /// requirement sub-status, so 0 is its unset value.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        /// <summary>
        /// This is a nullable value type from the shared crew enumerations namespace; null means no
        /// change source was set.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Crew.CrewServiceDetailsChangedSource? ServiceDetailChangedSource { get; set; }
        [DataMember]
        public string SubStatus { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
    }
}

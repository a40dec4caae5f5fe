/*
 * Data contract describing one crew member's service on a vessel. It covers contract terms,
 * sign-on and sign-off, joining port, transit and travel, and notes. Durations are nullable int
 * counts paired with separate unit strings, and dates are nullable DateTime values, so omitted
 * values arrive as null. Two lists hold typed notes and detail extensions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class CrewServiceOnBoard
    {
        /// <summary>
        /// The length is a bare number, and its unit comes from InitialContractLengthUnit. The same
        /// 6 means different spans under different unit strings, so read the two together.
        /// </summary>
        [DataMember]
        public int? InitialContractLength { get; set; }
        [DataMember]
        public string InitialContractLengthUnit { get; set; }
        /// <summary>
        /// TransitDays, ActualContractDays, OverlapDays and TravelDays are stored values. This
        /// class does not compute them from its dates.
        /// </summary>
        [DataMember]
        public int? TransitDays { get; set; }
        [DataMember]
        public int? ActualContractDays { get; set; }
        [DataMember]
        public string BudgetedRankDescription { get; set; }
        [DataMember]
        public string ContractCompany { get; set; }
        [DataMember]
        public string ContractCompanyName { get; set; }
        [DataMember]
        public DateTime? ContractEndDate { get; set; }
        [DataMember]
        public DateTime? ContractStartDate { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        [DataMember]
        public string ContractTypeDescription { get; set; }
        [DataMember]
        public string CoordinatingOffice { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        /// <summary>
        /// Extension likewise pairs with ExtensionUnit, and neither is checked against
        /// ContractEndDate here.
        /// </summary>
        [DataMember]
        public int? Extension { get; set; }
        [DataMember]
        public string ExtensionUnit { get; set; }
        [DataMember]
        public string JoiningPortCountryId { get; set; }
        [DataMember]
        public string JoiningPortId { get; set; }
        [DataMember]
        public string JoiningPortName { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int? OverlapDays { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string StxId { get; set; }
        /// <summary>
        /// The transit contract dates are held apart from ContractStartDate and ContractEndDate.
        /// Nothing here keeps them consistent.
        /// </summary>
        [DataMember]
        public DateTime? TransitContractEndDate { get; set; }
        [DataMember]
        public DateTime? TransitContractStartDate { get; set; }
        [DataMember]
        public DateTime? TransitEndDate { get; set; }
        [DataMember]
        public string TransitId { get; set; }
        [DataMember]
        public DateTime? TransitStartDate { get; set; }
        [DataMember]
        public int? TravelDays { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SignOnReasonId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        /// <summary>
        /// The mobilisation and planning notes are single strings, separate from the typed
        /// CrewServiceNotes list below.
        /// </summary>
        [DataMember]
        public string MobilisationServiceNotes { get; set; }
        [DataMember]
        public string PlanningServiceNotes { get; set; }
        [DataMember]
        public List<EvraTo.Contracts.DtoClasses.CrewServicePlannedTypes.CrewServiceNote> CrewServiceNotes { get; set; }
        /// <summary>
        /// Both lists deserialize as null when omitted, so check them for null before iterating.
        /// </summary>
        [DataMember]
        public List<Crew.CrewServiceDetailExtensions> CrewServiceDetailExtensions { get; set; }
    }
}

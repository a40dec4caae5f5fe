/*
 * Flat data contract for one crew member's compliance on one document. It joins crew names, rank,
 * status and vessel with document, owner, cell and template details, a set's date range, sign-on
 * and sign-off status, grace period and waiver settings, a colour value and grouped count totals.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceDetailForCrew
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwPid { get; set; }
        [DataMember]
        public string CrwFirstName { get; set; }
        [DataMember]
        public string CrwMiddleName { get; set; }
        [DataMember]
        public string CrwSurName { get; set; }
        /// <summary>
        /// CrewFullName travels beside the separate name parts, and nothing here builds it from
        /// them.
        /// </summary>
        [DataMember]
        public string CrewFullName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string DocumentStatus { get; set; }
        [DataMember]
        public string Owner { get; set; }
        [DataMember]
        public string PlanningCell { get; set; }
        /// <summary>
        /// Property names such as Resp_for_Mobilisation and NonManadatoryPartialCount are used as
        /// wire names exactly as written, so renaming them changes the contract.
        /// </summary>
        [DataMember]
        public string Resp_for_Mobilisation { get; set; }
        [DataMember]
        public string Template { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? SetStartDate { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
        /// <summary>
        /// Mandatory is an int rather than a bool, and it defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public int Mandatory { get; set; }
        [DataMember]
        public string SignOnStatus { get; set; }
        [DataMember]
        public string SignOffStatus { get; set; }
        /// <summary>
        /// The grace period is held three ways: a nullable number, a unit string and a combined
        /// text. Nothing here keeps the three in step.
        /// </summary>
        [DataMember]
        public int? GracePeriodWeeks { get; set; }
        [DataMember]
        public string GracePeriodUnit { get; set; }
        [DataMember]
        public string GracePeriodWithUnit { get; set; }
        [DataMember]
        public bool IsAllowWaiver { get; set; }
        /// <summary>
        /// The PCN foreground colour is typed as KPI.
        /// </summary>
        [DataMember]
        public KPI PcnForegroundColor { get; set; }
        [DataMember]
        public string GroupDescriptorName { get; set; }
        /// <summary>
        /// Six int counts split mandatory and non-mandatory items into a plain count, a partial
        /// count and a non-compliance count. Each defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public int MandatoryCount { get; set; }
        [DataMember]
        public int MandatoryPartialCount { get; set; }
        [DataMember]
        public int MandatoryNonComplianceCount { get; set; }
        [DataMember]
        public int NonMandatoryCount { get; set; }
        [DataMember]
        public int NonManadatoryPartialCount { get; set; }
        [DataMember]
        public int NonManadatoryNonComplianceCount { get; set; }
    }
}

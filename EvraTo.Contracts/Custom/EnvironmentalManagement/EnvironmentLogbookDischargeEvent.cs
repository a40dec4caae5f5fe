/*
 * Describes one discharge event that a logbook offers: its code, name and group, the logbook type
 * and annexure it belongs to, where and how it applies (port, sea, add, copy, filter), its tank,
 * view and workflow settings, and mapping fields with active, mandatory and sort values.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentLogbookDischargeEvent
    {
        /// <summary>
        /// A plain int, so an event sent without a code reads as 0.
        /// </summary>
        [DataMember]
        public int DischargeEventCode { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public bool ApplicableForFilter { get; set; }
        [DataMember]
        public string DischargeEventName { get; set; }
        [DataMember]
        public string EalIdAnnexure { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        /// <summary>
        /// Port and sea applicability are separate flags and may both be true.
        /// </summary>
        [DataMember]
        public bool ApplicableForPort { get; set; }
        [DataMember]
        public bool ApplicableForSea { get; set; }
        [DataMember]
        public string DischargeEventId { get; set; }
        /// <summary>
        /// Nullable int, left null when there is no failure event code; QuantityCalculation below
        /// is likewise nullable.
        /// </summary>
        [DataMember]
        public int? FailureEventDischargeCode { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public string Param2 { get; set; }
        [DataMember]
        public int? QuantityCalculation { get; set; }
        [DataMember]
        public string RequiredTankType { get; set; }
        [DataMember]
        public string ViewName { get; set; }
        [DataMember]
        public string WalIdWorkflowTemplate { get; set; }
        [DataMember]
        public string LogbookTypeName { get; set; }
        /// <summary>
        /// LogbookTypeSortOrder is a nullable decimal, while EamSortNo below is a non-nullable int
        /// that reads 0 when absent.
        /// </summary>
        [DataMember]
        public decimal? LogbookTypeSortOrder { get; set; }
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public string EamId { get; set; }
        [DataMember]
        public string EadId { get; set; }
        [DataMember]
        public bool ApplicableForAdd { get; set; }
        [DataMember]
        public bool ApplicableForCopy { get; set; }
        [DataMember]
        public bool EamIsActive { get; set; }
        [DataMember]
        public bool EamIsMandatory { get; set; }
        [DataMember]
        public int EamSortNo { get; set; }
        [DataMember]
        public bool IsEnabled { get; set; }
        [DataMember]
        public bool IsExpandable { get; set; }
        [DataMember]
        public string MenuName { get; set; }
    }
}

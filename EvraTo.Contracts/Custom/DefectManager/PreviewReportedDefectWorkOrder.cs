/*
 * Serializable preview of a reported defect work order. It reuses the symptom and parts-used row
 * types that DefectReportWorkOrderSummary also lists, alongside conditions before and after the
 * work, remarks, investigation text, and completion and due dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class PreviewReportedDefectWorkOrder
    {
        /// <summary>
        /// Both lists are null, not empty, when omitted.
        /// </summary>
        [DataMember]
        public List<DefectReportWorkOrderPartsUsed> PartsUsed { get; set; }
        [DataMember]
        public List<DefectReportWorkOrderSymptom> Symptoms { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public DateTime? CompletedOn { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string ConditionBeforeWorkDone { get; set; }
        [DataMember]
        public string ConditionAfterWorkDone { get; set; }
        [DataMember]
        public string RemarkAndFindings { get; set; }
        /// <summary>
        /// IsAdditionalJobReported is a plain bool and reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsAdditionalJobReported { get; set; }
        [DataMember]
        public string InvestigationAnalysis { get; set; }
        [DataMember]
        public string InvestigationConclusion { get; set; }
    }
}

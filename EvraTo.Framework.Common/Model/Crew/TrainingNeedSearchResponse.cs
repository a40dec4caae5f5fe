/*
 * Flat result row for a training-need search. It carries the crew member's identity and rank, the
 * course or document behind the need, its status texts, the appraisal and service context, and
 * audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class TrainingNeedSearchResponse
    {
        [DataMember]
        public string TrainingNeedId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPcn { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewRankDesc { get; set; }
        [DataMember]
        public string CourseName { get; set; }
        [DataMember]
        public string CrewDocumentName { get; set; }
        [DataMember]
        public string RaisedBy { get; set; }
        [DataMember]
        public string DeliveryModeDesc { get; set; }
        [DataMember]
        public string TrainingNeedStatus { get; set; }
        [DataMember]
        public string ValidationStatusDesc { get; set; }
        /// <summary>
        /// The colour code travels as a string alongside ValidationStatusDesc, next to the
        /// description it accompanies.
        /// </summary>
        [DataMember]
        public string ValidationStatusColorCode { get; set; }
        [DataMember]
        public string AppraisalVesselName { get; set; }
        /// <summary>
        /// These dates are nullable, and null means no appraisal or service date was supplied for
        /// this row.
        /// </summary>
        [DataMember]
        public DateTime? AppraisalReportDate { get; set; }
        [DataMember]
        public string ServiceVesselName { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Cell descriptions are carried as text only, with no cell ids.
        /// </summary>
        [DataMember]
        public string CmpCellDesc { get; set; }
        [DataMember]
        public string PlanningCellDesc { get; set; }
        [DataMember]
        public string MobCellDesc { get; set; }
        /// <summary>
        /// Audit fields record who created and who last updated the row, with nullable timestamps.
        /// </summary>
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
    }
}

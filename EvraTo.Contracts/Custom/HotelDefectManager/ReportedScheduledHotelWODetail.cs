/*
 * Carries a reported work order: the parts used and observed symptoms as child lists, job and
 * component names, status, free-text remarks with before and after conditions, due and done dates,
 * and an interval type id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class ReportedScheduledHotelWODetail
    {
        [DataMember]
        public List<HotelDefectComponentSpares> PartsUsed { get; set; }
        [DataMember]
        public List<HDMReportWorkOrderSymptom> WorkOrderSymptoms { get; set; }
        /// <summary>
        /// Both HdwId and HrwId are present; HrwId is the same member name carried by
        /// HotelDefectWOMaintenanceHistoryDetail and RoundsWorkOrder.
        /// </summary>
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string HrwId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string RemarkAndFinding { get; set; }
        [DataMember]
        public string BeforeCondition { get; set; }
        [DataMember]
        public string AfterCondition { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        /// <summary>
        /// Defaults to false when not set or absent from incoming data.
        /// </summary>
        [DataMember]
        public bool IsReportFormMigrationRequired { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
    }
}

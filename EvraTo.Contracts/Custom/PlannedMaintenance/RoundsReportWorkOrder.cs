/*
 * A rounds work order as reported: job identity and type, due date or interval, work done date,
 * HSE and JSA requirement flags with acknowledgement state and date, and e-form report
 * identifiers. Its ScheduleTasks list holds RoundsScheduleTask objects from the
 * EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance namespace, named in full
 * at the property rather than imported with a using directive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundsReportWorkOrder
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        /// <summary>
        /// DueInterval is a non-nullable int while DueDate is nullable, so an omitted interval
        /// arrives as 0.
        /// </summary>
        [DataMember]
        public int DueInterval { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.RoundsScheduleTask> ScheduleTasks { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string ParentWorkOrderHistoryId { get; set; }
        [DataMember]
        public DateTime? HseAndSafetyPrecautionsAcknowledgeDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string GuidelineText { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public bool IsHSERequired { get; set; }
        [DataMember]
        public bool IsJSARequired { get; set; }
        /// <summary>
        /// IsHseAndSafetyPrecautionsAcknowledged and HseAndSafetyPrecautionsAcknowledgeDate are
        /// separate members, and nothing here keeps them in step, so a sender may set one without
        /// the other.
        /// </summary>
        [DataMember]
        public bool IsHseAndSafetyPrecautionsAcknowledged { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        /// <summary>
        /// ReportEformRequired is a bool that reads false when omitted, while the four e-form
        /// string members below are null when unset.
        /// </summary>
        [DataMember]
        public bool ReportEformRequired { get; set; }
        [DataMember]
        public string ParentReportEformEtpId { get; set; }
        [DataMember]
        public string EfhId { get; set; }
        [DataMember]
        public string EtpId { get; set; }
        [DataMember]
        public string ReportEformName { get; set; }
    }
}

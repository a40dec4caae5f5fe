/*
 * Describes a job definition: identifiers, criticality and approval flags, interval type, schedule
 * and indication ids, a form id and a JobDescription from the PlannedMaintenance contracts. It
 * nests two lists, the job's work orders as HDMWorkOrder entries and its intervals as
 * HotelDefectJobIntervalDetail entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectJobDetail
    {
        [DataMember]
        public string HjbId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PjdId { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public bool IsJobCritical { get; set; }
        [DataMember]
        public bool IsHSEAssessmentRequired { get; set; }
        [DataMember]
        public bool IsOfficeApprovalRequired { get; set; }
        [DataMember]
        public bool IsHODApprovalRequired { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string ScheduleBasedOnId { get; set; }
        [DataMember]
        public string IndicationTypeId { get; set; }
        /// <summary>
        /// IsJobDeleted is a plain bool, so a job sent without it reads as not deleted.
        /// </summary>
        [DataMember]
        public bool IsJobDeleted { get; set; }
        [DataMember]
        public JobDescription JobDescription { get; set; }
        [DataMember]
        public string FormId { get; set; }
        /// <summary>
        /// Both lists are null unless the sender sets them; no initializer creates them, so a
        /// reader should expect null as well as empty.
        /// </summary>
        [DataMember]
        public List<HDMWorkOrder> WorkOrderDetail { get; set; }
        [DataMember]
        public List<HotelDefectJobIntervalDetail> JobIntervalDetail { get; set; }
    }
}

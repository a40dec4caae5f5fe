/*
 * Describes one component tied to a job: class code, name, maker, model and position, a
 * criticality flag, active and deleted flags, and a report-work-done date. It also carries the
 * linked work order, its history id, and its status id, short code and description.
 * JSAJobDetail.ComponentList holds these.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSAComponentDetail
    {
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Position { get; set; }
        /// <summary>
        /// Nullable, so unknown criticality stays null instead of reading as not critical.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Nullable, so it is null when no work-done date was sent.
        /// </summary>
        [DataMember]
        public DateTime? ReportWorkDoneDate { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JcdId { get; set; }
        [DataMember]
        public bool ComponentActive { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatusDescription { get; set; }
    }
}

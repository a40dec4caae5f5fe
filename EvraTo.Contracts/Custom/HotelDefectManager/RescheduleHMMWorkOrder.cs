/*
 * Records one reschedule request for a work order: the requested, new and previous due dates, who
 * requested and approved it with comments, role descriptions and timestamps, and its status as an
 * enum and as strings.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class RescheduleHMMWorkOrder
    {
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        /// <summary>
        /// The enum is written by member name, so renaming a WorkOrderRescheduleStatus member
        /// changes this contract; RescheduleWorkOrderStatus and StatusShortCode are separate
        /// strings, not derived from it.
        /// </summary>
        [DataMember]
        public WorkOrderRescheduleStatus RescheduleStatus { get; set; }
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        /// <summary>
        /// PreviousDueDate and RequestedOn are not nullable, so unset values serialize as
        /// DateTime.MinValue, while the other dates can be null.
        /// </summary>
        [DataMember]
        public DateTime PreviousDueDate { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string WorkOrderReasonDescription { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        [DataMember]
        public DateTime RequestedOn { get; set; }
        [DataMember]
        public string RequesterComment { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string ScheduleJobIntervalTypeId { get; set; }
        [DataMember]
        public string HdrId { get; set; }
        [DataMember]
        public string PwrId { get; set; }
        [DataMember]
        public string RescheduleWorkOrderStatus { get; set; }
        [DataMember]
        public string RequesterRoleDescription { get; set; }
        [DataMember]
        public string ApproverRoleDescription { get; set; }
    }
}

/*
 * Response contract for one work order history row, carrying history, work order, schedule task,
 * job and component identifiers together with display short codes and descriptions for department,
 * responsible rank and job type, and a status.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHistoryResponse
    {
        [DataMember]
        public string PmsLibraryPjbId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        /// <summary>
        /// Status travels as an identifier and as a separate text field, and nothing here keeps the
        /// two in step.
        /// </summary>
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatus { get; set; }
        [DataMember]
        public string WorkOrderDescription { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        /// <summary>
        /// Both dates are nullable, so either can be absent on a row.
        /// </summary>
        [DataMember]
        public DateTime? WOCompletedDate { get; set; }
        [DataMember]
        public DateTime? WOClosedDate { get; set; }
    }
}

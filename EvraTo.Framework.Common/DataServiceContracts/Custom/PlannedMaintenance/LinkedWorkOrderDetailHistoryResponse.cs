/*
 * Response row for a linked work order history entry: the work order, its history record, job,
 * schedule task, component and responsible rank.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedWorkOrderDetailHistoryResponse
    {
        /// <summary>
        /// Not nullable, so a missing value arrives as DateTime.MinValue and must not be read as a
        /// real completion date.
        /// </summary>
        [DataMember]
        public DateTime CompletedDate { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string ResponsibilityRankDescription { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderHistoryName { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

/*
 * Serializable postponement view for one work order. It holds the job, vessel and work-order keys,
 * due date and interval data, guideline and description text, a reason and a reactivate flag. The
 * scheduled tasks come as PostponeWODetail items.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PostponeRoundWOResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        [DataMember]
        public int? DueInterval { get; set; }
        [DataMember]
        public string GuidelineText { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string PostponeReason { get; set; }
        [DataMember]
        public bool ReactivateWorkOrder { get; set; }
        /// <summary>
        /// Each PostponeWODetail carries its own dates and ShouldAddToReactivationList flag. The
        /// list itself may be null or empty.
        /// </summary>
        [DataMember]
        public List<PostponeWODetail> ScheduleTasks { get; set; }
    }
}

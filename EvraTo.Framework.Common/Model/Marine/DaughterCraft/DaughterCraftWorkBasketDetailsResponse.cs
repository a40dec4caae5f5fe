/*
 * Describes one work basket row: the scheduled task and work order, the component and job, status
 * and type, the repeat frequency, the responsible rank, due and completion dates, and flags for
 * criticality and stock. Each row also carries the vessel id and name it belongs to, so rows from
 * several vessels can share one list.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftWorkBasketDetailsResponse
    {
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        /// <summary>
        /// The number alone has no unit; FrequencyTypeShortCode sits beside it, and Frequency is
        /// int?, so it may be null.
        /// </summary>
        [DataMember]
        public int? Frequency { get; set; }
        [DataMember]
        public string FrequencyTypeShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        /// <summary>
        /// DueDate and WOCompleteDate are both nullable, so a row can carry a due date while its
        /// completion date is still null.
        /// </summary>
        [DataMember]
        public DateTime? WOCompleteDate { get; set; }
        [DataMember]
        public int? LeftHours { get; set; }
        [DataMember]
        public bool? IsRobLessThanReq { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DwoId { get; set; }
    }
}

/*
 * Holds the due and completion dates of one past work order; either may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobHistoryDetail
    {
        [DataMember]
        public DateTime? WorkOrderDueDate { get; set; }
        [DataMember]
        public DateTime? WorkOrderCompleteDate { get; set; }
    }
}

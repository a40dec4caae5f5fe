/*
 * Response contract that returns completed and rescheduled work orders in two separate lists,
 * typed CompletedWorkOrderDetail and RescheduleWODetailForApproval; either list may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingReviewWorkOrderResponse
    {
        [DataMember]
        public List<CompletedWorkOrderDetail> CompletedWorkOrdersToReview { get; set; }
        [DataMember]
        public List<RescheduleWODetailForApproval> RescheduledWorkOrdersToReview { get; set; }
    }
}

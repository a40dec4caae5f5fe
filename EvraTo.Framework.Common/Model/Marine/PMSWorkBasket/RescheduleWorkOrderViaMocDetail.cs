/*
 * Bundles one work order's reschedule via Moc: its identifiers, the reason for change, the next
 * due date, and the associated jobs to reschedule with it.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSWorkBasket
{
    [DataContract]
    public class RescheduleWorkOrderViaMocDetail
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public string ReasonForChange { get; set; }
        [DataMember]
        public string MocId { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        /// <summary>
        /// This can be null or empty when no associated jobs are sent, so readers need to handle
        /// both cases.
        /// </summary>
        [DataMember]
        public List<RescheduleViaMocAssociatedJobsResponse> AssociatedJobsToReschedule { get; set; }
    }
}

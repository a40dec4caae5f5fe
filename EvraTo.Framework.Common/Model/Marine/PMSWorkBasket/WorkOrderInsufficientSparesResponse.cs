/*
 * Reports one spare part that falls short for a work order. It gives the work order and its
 * component, the job and its type, and the part with its required quantity, quantity ROB and count
 * of pending orders. Every quantity is nullable, as is the criticality flag, so null stays apart
 * from zero or false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSWorkBasket
{
    [DataContract]
    public class WorkOrderInsufficientSparesResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// This is a bool? here, unlike the plain bool IsCritical in
        /// RescheduleViaMocAssociatedJobsResponse, so readers have to handle null.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtsId { get; set; }
        [DataMember]
        public int? QuantityROB { get; set; }
        [DataMember]
        public int? QuantityRequired { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

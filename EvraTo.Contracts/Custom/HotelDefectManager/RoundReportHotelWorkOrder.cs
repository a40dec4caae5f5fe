/*
 * Groups the work orders of one round under a job: the job's id, name, type, due date, interval
 * and done date, with each order in WorkOrders.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class RoundReportHotelWorkOrder
    {
        [DataMember]
        public List<RoundsWorkOrder> WorkOrders { get; set; }
        /// <summary>
        /// The job-level DueDate and WorkDoneDate are separate from those on each RoundsWorkOrder;
        /// nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public int DueInterval { get; set; }
        [DataMember]
        public string HjbId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

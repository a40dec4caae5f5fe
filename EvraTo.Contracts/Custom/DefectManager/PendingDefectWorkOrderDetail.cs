/*
 * Serializable row for a pending defect work order. It holds vessel, status, hierarchy, component
 * and system area names, string keys, optional completed, due and rescheduled dates, and a
 * reschedule count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class PendingDefectWorkOrderDetail
    {
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// RescheduledDate and DueDate are separate nullable values, and nothing here keeps them
        /// consistent with RescheduleCount.
        /// </summary>
        [DataMember]
        public DateTime? RescheduledDate { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DorId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string HierarchyName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
    }
}

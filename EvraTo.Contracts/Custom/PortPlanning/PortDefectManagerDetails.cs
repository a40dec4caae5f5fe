/*
 * One defect row linked to a port call, carrying its number, name and category, its status in
 * three forms, a critical flag, a requisition count and a set of due and completion dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortDefectManagerDetails
    {
        [DataMember]
        public string PpaId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string Category { get; set; }
        /// <summary>
        /// Nullable int, so null and 0 are distinct: null means no count was set.
        /// </summary>
        [DataMember]
        public int? RequisitionCount { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EstimatedCompleteDate { get; set; }
        [DataMember]
        public DateTime? ActualCompleteDate { get; set; }
        /// <summary>
        /// IsCritical is a nullable bool with three states: true, false and not set.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        /// <summary>
        /// OriginalDueDate, RequestedDueDate, RescheduledDueDate and EstimatedCompleteDate are held
        /// side by side, and nothing here picks which one is current.
        /// </summary>
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public DateTime? RescheduledDueDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

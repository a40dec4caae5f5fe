/*
 * Returns one linked defect work order. It holds the defect number, title, status, category,
 * component, due and completion dates, responsibility, requisition and reschedule counts, and
 * association ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkedDefectWorkOrderDetail
    {
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// CurrentDueDate and DateCompleted are nullable, so an open defect can arrive without a
        /// completion date.
        /// </summary>
        [DataMember]
        public DateTime? CurrentDueDate { get; set; }
        [DataMember]
        public string DefectNo { get; set; }
        [DataMember]
        public string DefectStatus { get; set; }
        [DataMember]
        public string DefectTitle { get; set; }
        [DataMember]
        public string PlannedFor { get; set; }
        [DataMember]
        public string DefectCategory { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? DateCompleted { get; set; }
        /// <summary>
        /// LinkedRequisitionCount and RescheduleCount are nullable ints, so null means not sent and
        /// is kept apart from 0.
        /// </summary>
        [DataMember]
        public int? LinkedRequisitionCount { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        /// <summary>
        /// VmaId, DwcId and AssociationRelatedId are separate ids, and the VmaId and
        /// AssociationRelatedId names also appear in HazoccLinkResponse.
        /// </summary>
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string DalIdCocStatus { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string DwcId { get; set; }
        [DataMember]
        public string AssociationRelatedId { get; set; }
    }
}

/*
 * Returns one defect work order row. It holds the row's ids and numbers, its name, its due and
 * completion dates, a status code with its description, the planning target and a count of linked
 * requisitions.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class DefectWorkOrderDetailResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string GuaranteeClaimNumber { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public DateTime? CurrentDueDate { get; set; }
        /// <summary>
        /// Both dates are nullable, and DateCompleted stays null for a row that has no completion
        /// date.
        /// </summary>
        [DataMember]
        public DateTime? DateCompleted { get; set; }
        [DataMember]
        public string DefectStatus { get; set; }
        [DataMember]
        public string DefectStatusDescription { get; set; }
        [DataMember]
        public string PlannedFor { get; set; }
        /// <summary>
        /// Nullable, so null means no count was sent and is kept apart from a count of 0.
        /// </summary>
        [DataMember]
        public int? LinkedRequisitionCount { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleCounterWODetail
    {
        [DataMember]
        public List<RescheduleLinkedWorkOrder> MappedWorkOrder { get; set; }
        [DataMember]
        public List<UnplannedWorkOrderDetail> SupportingWorkOrders { get; set; }
        [DataMember]
        public List<RescheduleMappedWODetail> WorkOrdersToReschedule { get; set; }
        [DataMember]
        public List<RiskAssessmentDetail> RiskAssessment { get; set; }
        [DataMember]
        public string RescheduleStatus { get; set; }
        [DataMember]
        public List<HazardDetail> AdditionalHazardList { get; set; }
        [DataMember]
        public int? ApprovedExtendedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public int? ExtendedBy { get; set; }
        [DataMember]
        public int? NewInterval { get; set; }
        [DataMember]
        public int? RequestedInterval { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

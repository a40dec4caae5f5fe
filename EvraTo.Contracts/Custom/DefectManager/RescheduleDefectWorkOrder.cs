/*
 * Serializable record of one reschedule request and its decision. It holds who requested and
 * approved it and their roles, the requested, new and previous due dates, comments, status text
 * and values, and several string keys.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class RescheduleDefectWorkOrder
    {
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        /// <summary>
        /// PreviousDueDate and RequestedOn are non-nullable, so an omitted value becomes
        /// DateTime.MinValue. The other dates are nullable and stay null.
        /// </summary>
        [DataMember]
        public DateTime PreviousDueDate { get; set; }
        [DataMember]
        public string ApproverRole { get; set; }
        [DataMember]
        public string RequesterRole { get; set; }
        [DataMember]
        public string WorkOrderReasonDescription { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        /// <summary>
        /// IsActive reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public DateTime RequestedOn { get; set; }
        [DataMember]
        public string RequesterComment { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        /// <summary>
        /// RescheduleStatus is declared nullable and can be null. It is kept separately from the
        /// string values StatusShortCode and RescheduleWorkOrderStatus.
        /// </summary>
        [DataMember]
        public DefectWorkOrderRescheduleStatus? RescheduleStatus { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DorId { get; set; }
        [DataMember]
        public string RescheduleWorkOrderStatus { get; set; }
        [DataMember]
        public string PwrId { get; set; }
        [DataMember]
        public string DwoSiteTypeId { get; set; }
    }
}

/*
 * Records one reschedule entry with its previous, requested and new due dates, the requester's and
 * approver's names, roles and comments, and a status given as both a short code and a description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillRescheduleHistoryDetail
    {
        [DataMember]
        public string VdrId { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        /// <summary>
        /// All three due dates are nullable, so one can be null while another is set.
        /// </summary>
        [DataMember]
        public DateTime? PreviousDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        [DataMember]
        public string RequesterName { get; set; }
        [DataMember]
        public string RequesterRole { get; set; }
        [DataMember]
        public string RequesterComment { get; set; }
        [DataMember]
        public string ApproverName { get; set; }
        [DataMember]
        public string ApproverRole { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        /// <summary>
        /// StatusShortCode and StatusDescription are independent strings, and nothing in this type
        /// keeps them in step.
        /// </summary>
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
    }
}

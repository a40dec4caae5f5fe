/*
 * Serializable decision record for a guarantee claim: optional due and report dates, a comment, a
 * yard guarantee number and an acceptance flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class GuaranteeClaimApproval
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// IsGuaranteeAccepted is a plain bool, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsGuaranteeAccepted { get; set; }
        [DataMember]
        public string YardGuaranteeNumber { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
    }
}

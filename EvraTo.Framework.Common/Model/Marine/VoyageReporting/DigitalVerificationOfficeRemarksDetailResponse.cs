/*
 * Office approval remarks for a digital verification: remark text, approver user name and role
 * name, and an approval time. The time is nullable and stays null when none is supplied.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationOfficeRemarksDetailResponse
    {
        [DataMember]
        public string ApprovalRemarks { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string RoleNameApprovedBy { get; set; }
        [DataMember]
        public string UsrNameApprovedBy { get; set; }
    }
}

/*
 * Carries approval data keyed by ModId: a StatusId, a reason, a closing remark and an approver
 * comment, plus the answered checklist as MocCheckListDetail items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCApprovalDetail
    {
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string ClosedRemark { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a list, and a null list
        /// serializes differently from an empty one.
        /// </summary>
        [DataMember]
        public List<MocCheckListDetail> ApprovalCheckList { get; set; }
    }
}

/*
 * Serializable approval payload with a status id, a ModId, reason and closing remark text, and a
 * list of OfficeMocCheckListDetail items that is null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMOCApprovalDetail
    {
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public List<OfficeMocCheckListDetail> ApprovalCheckList { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string ClosedRemark { get; set; }
    }
}

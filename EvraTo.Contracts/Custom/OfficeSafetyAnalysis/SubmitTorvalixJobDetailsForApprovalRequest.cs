/*
 * Submits a Torvalix job for approval, carrying the job id, an approval permission flag and the
 * list of approver entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class SubmitTorvalixJobDetailsForApprovalRequest
    {
        [DataMember]
        public string TorvalixJobId { get; set; }
        [DataMember]
        public bool CanApproveTorvalix { get; set; }
        [DataMember]
        public List<TorvalixJobApproverDetails> ApproverDetails { get; set; }
    }
}

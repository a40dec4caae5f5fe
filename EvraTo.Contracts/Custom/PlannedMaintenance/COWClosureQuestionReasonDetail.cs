/*
 * Holds one reason option, its id in MlaIdReason and its text, listed under a
 * COWClosureQuestionDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWClosureQuestionReasonDetail
    {
        [DataMember]
        public string MlaIdReason { get; set; }
        [DataMember]
        public string ReasonText { get; set; }
    }
}

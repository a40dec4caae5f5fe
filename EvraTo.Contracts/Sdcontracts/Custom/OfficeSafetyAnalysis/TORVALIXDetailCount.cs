/*
 * Holds three TORVALIX counts: all, awaiting approval and high risk. Each is a non-nullable int
 * that defaults to 0.
 */
using System.Runtime.Serialization;

namespace Sdcontracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TORVALIXDetailCount
    {
        [DataMember]
        public int AllTorvalixCount { get; set; }
        [DataMember]
        public int AwaitingApprovalTorvalixCount { get; set; }
        [DataMember]
        public int HighRiskTorvalixCount { get; set; }
    }
}

/*
 * Holds one bucket of defect counts split by criticality, CoC and flag state, LessThanFourVOI and
 * actions. DefectDashboardResponse uses it for its open, overdue and due-in-thirty-days buckets.
 * All counts are plain int, so unset means 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectDetailsCount
    {
        [DataMember]
        public int Critical { get; set; }
        [DataMember]
        public int AwaitingCoC { get; set; }
        [DataMember]
        public int Total { get; set; }
        [DataMember]
        public int CoCDefects { get; set; }
        [DataMember]
        public int LessThanFourVOI { get; set; }
        [DataMember]
        public int AwaitingFlag { get; set; }
        [DataMember]
        public int ApprovedFlag { get; set; }
        [DataMember]
        public int ActionCount { get; set; }
    }
}

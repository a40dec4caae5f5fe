/*
 * Five independent crew counts held as plain ints; each reads 0 when omitted, and nothing here
 * requires them to add up to one another.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class IncludeExcludeCrewSummaryDetail
    {
        [DataMember]
        public int MismatchedCrewCount { get; set; }
        [DataMember]
        public int PendingOnboardSyncCount { get; set; }
        [DataMember]
        public int CrewOnboardCount { get; set; }
        [DataMember]
        public int ActiveInPayrollCount { get; set; }
        [DataMember]
        public int ExcludedCount { get; set; }
    }
}

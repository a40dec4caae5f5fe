/*
 * Three approval counts for jobs; each is an int?, so null marks a count that was not supplied,
 * distinct from a real 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobtechnicalApprovalStatResponse
    {
        [DataMember]
        public int? AwaitingApprovalCount { get; set; }
        [DataMember]
        public int? PendingLibraryUpdateCount { get; set; }
        [DataMember]
        public int? ShortlistedCount { get; set; }
    }
}

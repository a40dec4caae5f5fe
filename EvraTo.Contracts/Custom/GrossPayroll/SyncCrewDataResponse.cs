/*
 * Reports a sync outcome, where a null SyncSuccess means no result was set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SyncCrewDataResponse
    {
        [DataMember]
        public bool? SyncSuccess { get; set; }
    }
}

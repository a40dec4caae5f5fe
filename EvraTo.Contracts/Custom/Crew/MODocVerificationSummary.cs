/*
 * Holds one count, AwaitingValidationCount, which is 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MODocVerificationSummary
    {
        [DataMember]
        public int AwaitingValidationCount { get; set; }
    }
}

/*
 * Pairs a trial attribute's code with its id, both plain strings that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class PerformanceTrialAttribute
    {
        [DataMember]
        public string TrialAttributeCode { get; set; }
        [DataMember]
        public string TrialAttributeId { get; set; }
    }
}

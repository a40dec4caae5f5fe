/*
 * Reports the result of a validation check as seven flags: six say which events or data are
 * required, plus IsRobMismatched. Each flag is non-nullable and defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class FaopValidationCheck
    {
        [DataMember]
        public bool IsBerthedRequired { get; set; }
        [DataMember]
        public bool IsUnBerthedRequired { get; set; }
        [DataMember]
        public bool IsFinishWithEngineRequired { get; set; }
        [DataMember]
        public bool IsStandByEngineRequired { get; set; }
        [DataMember]
        public bool IsBunkerEventRequired { get; set; }
        [DataMember]
        public bool IsBunkerDataRequired { get; set; }
        [DataMember]
        public bool IsRobMismatched { get; set; }
    }
}

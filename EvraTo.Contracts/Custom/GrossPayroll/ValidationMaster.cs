/*
 * Defines one validation rule as plain strings: its PvlId and UDFName, the validation type,
 * display name, error code and description, the instruction for resolving the error and the
 * message shown once it passes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ValidationMaster
    {
        [DataMember]
        public string PvlId { get; set; }
        [DataMember]
        public string UDFName { get; set; }
        [DataMember]
        public string ValidationType { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string ErrorCode { get; set; }
        [DataMember]
        public string ErrorDescription { get; set; }
        [DataMember]
        public string InstructionToResolve { get; set; }
        [DataMember]
        public string ValidatedMessage { get; set; }
    }
}

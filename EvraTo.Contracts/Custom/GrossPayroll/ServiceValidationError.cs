/*
 * Wraps one ErrorMessage string; ServiceValidationResponse holds a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ServiceValidationError
    {
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}

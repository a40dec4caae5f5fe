/*
 * Asks for service validation of a PayId and a CrewId, with an IsForClosePayroll flag that
 * defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ServiceValidationRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public bool IsForClosePayroll { get; set; }
        [DataMember]
        public string CrewId { get; set; }
    }
}

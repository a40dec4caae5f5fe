/*
 * A request to revise one crew allowance, identified by AllowanceId, with free-text remarks.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewAllowanceRevisionRequest
    {
        [DataMember]
        public string AllowanceId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}

/*
 * Flat serializable record of five string fields for a payroll entry; it has no logic, and any
 * field may be null after deserialization.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Data
{
    [DataContract]
    public class CrewPayrollResponse
    {
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PayName { get; set; }
        [DataMember]
        public string Status { get; set; }
    }
}

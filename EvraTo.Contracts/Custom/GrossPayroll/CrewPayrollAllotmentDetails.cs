/*
 * Serializable contract whose only DataMember is an account number string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewPayrollAllotmentDetails
    {
        [DataMember]
        public string AccountNumber { get; set; }
    }
}

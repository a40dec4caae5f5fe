/*
 * Returns a single CrewValidationCount, which reads 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ServiceValidationCountResponse
    {
        [DataMember]
        public int CrewValidationCount { get; set; }
    }
}

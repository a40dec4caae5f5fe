/*
 * Links a crew id to a service id as two serializable strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewServiceDetails
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}

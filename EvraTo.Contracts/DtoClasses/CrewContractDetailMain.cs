/*
 * Associates a contract detail id with a crew member and a service, as three string ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewContractDetailMain
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string ContractDetailId { get; set; }
    }
}

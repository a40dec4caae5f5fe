/*
 * Links a contract identifier to a PswId and a PbsId; all three members are strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewContractResponse
    {
        [DataMember]
        public string PswId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string PbsId { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Helpers
{
    [DataContract]
    public class CheckContractDescriptionExistsRequest
    {
        [DataMember]
        public string ContractDescription { get; set; }
        [DataMember]
        public string ContractId { get; set; }
    }
}

/*
 * Checks whether a contract description already exists, passing the contract id alongside it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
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

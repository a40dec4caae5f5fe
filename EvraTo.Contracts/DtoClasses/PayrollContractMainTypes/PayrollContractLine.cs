/*
 * One contract line pairing a ContractItemNameId with its Value. Value is a string, so numeric
 * content is not typed here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.PayrollContractMainTypes
{
    [DataContract]
    public class PayrollContractLine
    {
        [DataMember]
        public string ContractItemNameId { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string ContractLineId { get; set; }
    }
}

/*
 * Asks for contract supplier types by a single VesselId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class ContractSupplierTypeRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Describes one contract supplier type and area as a data contract. It nests the vessel's supplier
 * assignment as a VesselContractSupplierDetails, which carries its own CstId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class ContractSupplierTypeDetails
    {
        [DataMember]
        public string CstId { get; set; }
        [DataMember]
        public string CstArea { get; set; }
        [DataMember]
        public string CstContractSupplierType { get; set; }
        [DataMember]
        public VesselContractSupplierDetails VesselContractSupplier { get; set; }
    }
}

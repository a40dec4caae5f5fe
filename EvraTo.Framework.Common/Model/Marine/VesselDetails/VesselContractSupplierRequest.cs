/*
 * Wraps a single VesselContractSupplierDetails as a request data contract, and it is null when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselContractSupplierRequest
    {
        [DataMember]
        public VesselContractSupplierDetails VesContractSupplierDetails { get; set; }
    }
}

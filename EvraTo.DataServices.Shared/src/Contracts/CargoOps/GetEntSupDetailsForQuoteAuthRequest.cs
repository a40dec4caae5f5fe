/*
 * Request pairing an account id with a supplier order id as its two data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.CargoOps
{
    [DataContract]
    public class GetEntSupDetailsForQuoteAuthRequest
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
    }
}

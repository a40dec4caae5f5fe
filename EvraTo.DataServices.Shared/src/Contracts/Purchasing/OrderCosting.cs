/*
 * Cost summary of an order: a title and the goods/services, delivery and total amounts as
 * decimals.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderCosting
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public decimal GoodServicesAmount { get; set; }

        [DataMember]
        public decimal DeliveryAmount { get; set; }

        [DataMember]
        public decimal TotalPOAmount { get; set; }

        /// <summary>
        /// Without [DataMember], this and Currency are left out when a data contract serializer
        /// writes the object.
        /// </summary>
        public string SupplierReference { get; set; }

        public string Currency { get; set; }
    }
}

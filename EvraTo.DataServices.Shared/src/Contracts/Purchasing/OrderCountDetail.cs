using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to fetch order count details.
    /// </summary>
    [DataContract]
    public class OrderCountDetail
    {
        /// <summary>
        /// Gets or sets the order status
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }

        /// <summary>
        /// Gets or sets the order count
        /// </summary>
        [DataMember]
        public int OrderCount { get; set; }
    }
}

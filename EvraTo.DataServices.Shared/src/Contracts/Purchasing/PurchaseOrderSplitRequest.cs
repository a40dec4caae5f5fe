using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to define input parameters for split purchase order
    /// </summary>
    [DataContract]
    public class PurchaseOrderSplitRequest
    {
        /// <summary>
        /// Gets or sets the purchase order identifier in the form of "accounting company Id {schema}, order number".
        /// </summary>
        /// <value>
        /// The purchase order identifier.
        /// </value>
        [DataMember]
        public string PurchaseOrderIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the project identifier.
        /// </summary>
        [DataMember]
        public string ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the purchase orders which was split
        /// </summary>
        [DataMember]
        public List<SplitPurchaseOrder> SplitPurchaseOrders { get; set; }
    }
}

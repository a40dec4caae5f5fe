using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to fetch purchase order split response after splitting purchase order
    /// </summary>
    [DataContract]
    public class PurchaseOrderSplitResponse
    {
        /// <summary>
        /// Gets or sets the actual purchase order identifier.
        /// </summary>
        [DataMember]
        public PurchaseOrderIdentifier PurchaseOrderIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the split purchase order identifiers.
        /// </summary>
        [DataMember]
        public List<PurchaseOrderIdentifier> SplitPurchaseOrderIdentifiers { get; set; }
    }
}

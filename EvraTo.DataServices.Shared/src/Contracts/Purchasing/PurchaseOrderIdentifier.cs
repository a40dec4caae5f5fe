using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to define an identifier for a purchase order. 
    /// </summary>
    [DataContract]
    public class PurchaseOrderIdentifier
    {
        /// <summary>
        /// Gets or sets the accounting company identifier
        /// </summary>
        /// <value>
        /// The accounting company identifier.
        /// </value>
        [DataMember]
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the Order Number
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }
    }
}

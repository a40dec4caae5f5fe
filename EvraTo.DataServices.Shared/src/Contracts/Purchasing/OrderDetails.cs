using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to get the order details of the vessel(PurchaseOrderEntity).
    /// </summary>
    [DataContract]
    public class OrderDetails
    {
        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Gets or sets the vessel name.
        /// </summary>
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Gets or sets the order id.
        /// </summary>
        [DataMember]
        public string OrderId { get; set; }
        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// Gets or sets the order title.
        /// </summary>
        [DataMember]
        public string OrderTitle { get; set; }
        /// <summary>
        /// Gets or sets the accounting company identifier.
        /// </summary>
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Gets or sets the code of the account 
        /// </summary>
        [DataMember]
        public string AccountCode { get; set; }
        /// <summary>
        /// Gets or sets the account code description
        /// </summary>
        [DataMember]
        public string AccountCodeDescription { get; set; }
        /// <summary>
        /// Gets or sets the order status
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }
        /// <summary>
        /// Gets or sets the order type
        /// </summary>
        [DataMember]
        public PurchaseOrderType OrderType { get; set; }
        /// <summary>
        /// Gets or sets the purchase order stage
        /// </summary>
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        /// <summary>
        /// Gets or sets the auxiliaries
        /// </summary>
        [DataMember]
        public AuxiliaryDetail Auxiliaries { get; set; }
        /// <summary>
        /// Gets or sets the project identifier
        /// </summary>
        [DataMember]
        public string ProjectId { get; set; }
        /// <summary>
        /// Gets or sets the project name
        /// </summary>
        [DataMember]
        public string ProjectName { get; set; }
        /// <summary>
        /// Gets or sets the spare part type identifier
        /// </summary>
        [DataMember]
        public string SparePartTypeId { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the order is applicable for dry dock
        /// </summary>
        [DataMember]
        public bool? IsApplicableForDryDock { get; set; }
    }
}

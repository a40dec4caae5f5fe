using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to output ost item order details.
    /// Refers to PurchaseOrderEntity
    /// </summary>
    [DataContract]
    public class FreightReadyPurchaseOrder
    {
        /// <summary>
        /// Gets or sets the Purchase Order Identifier
        /// </summary>
        [DataMember]
        public string OrderId { get; set; }

        /// <summary>
        /// Gets or sets the accounting company identifier
        /// </summary>
        [DataMember]
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the Purchase Order Number
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets title of the order
        /// </summary>
        [DataMember]
        public string OrderTitle { get; set; }

        /// <summary>
        /// Gets or sets the account code
        /// </summary>
        [DataMember]
        public string AccountCode { get; set; }

        /// <summary>
        /// Gets or sets the account code description
        /// </summary>
        [DataMember]
        public string AccountCodeDescription { get; set; }

        /// <summary>
        /// Gets or sets the date the order item was received in warehouse
        /// </summary>
        [DataMember]
        public DateTime? DateReceivedInWarehouse { get; set; }

        /// <summary>
        /// Gets or sets the number of days stored
        /// </summary>
        [DataMember]
        public int? NumberOfDaysStored { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is long term item
        /// </summary>
        [DataMember]
        public bool IsLongTermItem { get; set; }

        /// <summary>
        /// Gets or sets the number of pieces in package
        /// </summary>
        [DataMember]
        public int? NumberOfPieces { get; set; }

        /// <summary>
        /// Gets or sets the weight of the purchase order.
        /// </summary>
        [DataMember]
        public decimal? Weight { get; set; }

        /// <summary>
        /// Gets or sets the total cubic meters of the purchase order.
        /// </summary>
        [DataMember]
        public decimal? TotalCubicMeters { get; set; }

        /// <summary>
        /// Gets or sets the purchase order date.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; }

        /// <summary>
        /// Gets or sets the name of the supplier.
        /// </summary>
        [DataMember]
        public string SupplierName { get; set; }

        /// <summary>
        /// Gets or sets the purchase order amount in base currency
        /// </summary>
        [DataMember]
        public decimal BaseCurrencyAmount { get; set; }

        /// <summary>
        /// Gets or sets the base currency.
        /// </summary>
        [DataMember]
        public string BaseCurrency { get; set; }

        /// <summary>
        /// Gets or sets whether the item is in stock
        /// </summary>
        [DataMember]
        public int? OrdStock { get; set; }
    }
}

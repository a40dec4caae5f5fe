using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Carries order, supplier and tax settings for creating an invoice against an order. Every
    /// property is an opt-in [DataMember] with no Name, so the property name is the wire name, and
    /// renaming one breaks the peer on the other side. The DataContractSerializer does not run
    /// constructors or property initializers. A SupplierCurrencies list left out of the message
    /// therefore arrives as null, not as an empty list. The taxes come as four fixed pairs,
    /// IsTaxNApplicable with TaxNName for N from 1 to 4. The bools read false when absent.
    /// PurchaseOrderAccrual stays null when absent, so a missing accrual can be told apart from
    /// zero.
    /// </summary>
    [DataContract]
    public class CreateEntityInvoiceOrderDetails
    {
        #region properties
        /// <summary>
        /// Gets or sets the accounting company id.
        /// </summary>
        /// <value>
        /// The accounting company id.
        /// </value>
        [DataMember]
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>
        /// The order number.
        /// </value>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the supplier id.
        /// </summary>
        /// <value>
        /// The supplier id.
        /// </value>
        [DataMember]
        public string SupplierId { get; set; }

        /// <summary>
        /// Gets or sets the name of the supplier.
        /// </summary>
        /// <value>
        /// The name of the supplier.
        /// </value>
        [DataMember]
        public string SupplierName { get; set; }

        /// <summary>
        /// Gets or sets the supplier currency.
        /// </summary>
        /// <value>
        /// The supplier currency.
        /// </value>
        [DataMember]
        public string SupplierCurrency { get; set; }

        /// <summary>
        /// Gets or sets the supplier currencies.
        /// </summary>
        /// <value>
        /// The supplier currencies.
        /// </value>
        [DataMember]
        public List<string> SupplierCurrencies { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tax1 applicable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is tax1 applicable; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsTax1Applicable { get; set; }

        /// <summary>
        /// Gets or sets the name of the tax1.
        /// </summary>
        /// <value>
        /// The name of the tax1.
        /// </value>
        [DataMember]
        public string Tax1Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tax2 applicable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is tax2 applicable; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsTax2Applicable { get; set; }

        /// <summary>
        /// Gets or sets the name of the tax2.
        /// </summary>
        /// <value>
        /// The name of the tax2.
        /// </value>
        [DataMember]
        public string Tax2Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tax3 applicable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is tax3 applicable; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsTax3Applicable { get; set; }

        /// <summary>
        /// Gets or sets the name of the tax3.
        /// </summary>
        /// <value>
        /// The name of the tax3.
        /// </value>
        [DataMember]
        public string Tax3Name { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is tax4 applicable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is tax4 applicable; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsTax4Applicable { get; set; }

        /// <summary>
        /// Gets or sets the name of the tax4.
        /// </summary>
        /// <value>
        /// The name of the tax4.
        /// </value>
        [DataMember]
        public string Tax4Name { get; set; }


        /// <summary>
        /// Gets or sets the po accrual.
        /// </summary>
        /// <value>
        /// The po accrual.
        /// </value>
        [DataMember]
        public decimal? PurchaseOrderAccrual { get; set; }

        /// <summary>
        /// Gets or sets the purchase order currency.
        /// </summary>
        /// <value>
        /// The purchase order currency.
        /// </value>
        [DataMember]
        public string PurchaseOrderCurrency { get; set; }

        /// <summary>
        /// Gets or sets the order status.
        /// </summary>
        /// <value>
        /// The order status.
        /// </value>
        [DataMember]
        public string OrderStatus { get; set; }

        /// <summary>
        /// Gets or sets the order stage.
        /// </summary>
        /// <value>
        /// The order stage.
        /// </value>
        [DataMember]
        public string OrderStage { get; set; }

        /// <summary>
        /// Gets or sets the order type id.
        /// </summary>
        /// <value>
        /// The order type id.
        /// </value>
        [DataMember]
        public string OrderTypeId { get; set; }

        /// <summary>
        /// Serialized under this exact name. Like the other members it is optional on the wire and
        /// arrives as null when absent.
        /// </summary>
        [DataMember]
        public string CoyCurId { get; set; }
        /// <summary>
        /// This is a separate member from CoyCurId and AccountingCompanyId. Changing its name or
        /// type changes the contract that both sides share.
        /// </summary>
        [DataMember]
        public string CoyCmpId { get; set; }

        #endregion properties
    }
}

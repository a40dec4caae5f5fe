/*
 * Groups one order's values with one invoice's values and a list of EntityInvoiceOrderLineDetails,
 * all as a data contract. The amounts are non-nullable decimals, so an omitted POAmount,
 * OrderFreightAmount or InvoiceTotalCost arrives as 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInvoiceOrderDetails
    {
        /// <summary>
        /// Null until assigned. Each element is an EntityInvoiceOrderLineDetails and is serialized
        /// under that class's own contract.
        /// </summary>
        [DataMember]
        public List<EntityInvoiceOrderLineDetails> InvoiceOrderLines { get; set; }
        [DataMember]
        public string OrderTypeId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public decimal POAmount { get; set; }
        [DataMember]
        public decimal OrderFreightAmount { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string InvoiceSupplier { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public decimal InvoiceTotalCost { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        /// <summary>
        /// SupplierId and InvoiceSupplierId are two separate strings that can carry different
        /// values, and nothing here compares them.
        /// </summary>
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string InvoiceSupplierId { get; set; }
    }
}

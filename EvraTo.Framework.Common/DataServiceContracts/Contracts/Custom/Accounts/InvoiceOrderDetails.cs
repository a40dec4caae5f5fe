/*
 * Data contract pairing an invoice with its order: identifiers, supplier, currencies and amounts
 * on each side, plus the order's lines as InvoiceOrderLineDetails from the DocumentAPI model.
 * Invoice and order have separate currency fields, so InvoiceTotalCost and POAmount are not tied
 * to one currency.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.DocumentAPI;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceOrderDetails
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public string InvoiceDocEttId { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string InvoiceSupplier { get; set; }
        /// <summary>
        /// When the member is absent from a message, this decimal deserializes as 0.
        /// </summary>
        [DataMember]
        public decimal InvoiceTotalCost { get; set; }
        /// <summary>
        /// This flag is nullable, so a message without it deserializes as null rather than false.
        /// </summary>
        [DataMember]
        public bool? IsProformaInv { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public decimal OrderFreightAmount { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public decimal OrderPackagingAmount { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public decimal POAmount { get; set; }
        [DataMember]
        public string Project { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// Nothing here creates this list, so it stays null when the message leaves it out.
        /// </summary>
        [DataMember]
        public List<InvoiceOrderLineDetails> InvoiceOrderLines { get; set; }
    }
}

/*
 * Carries one row of a company-level invoice search: company, invoice, order and supplier
 * identifiers, amounts, ageing figures, and allocation and project details. All values are
 * settable properties with no logic.
 */
#region Namespaces
using System;
using System.Runtime.Serialization;
#endregion

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    public class EntityComparatorInvoiceSearchResponse
    {
        #region Properties
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? InvoiceGoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? InvoiceDeliveryAmount { get; set; }
        [DataMember]
        public decimal? TaxAmount { get; set; }
        [DataMember]
        public bool IsPartInvoice { get; set; }
        /// <summary>
        /// Here JournalType is a plain string, not the JournalType enum used in
        /// ComparatorInvoiceSearchResponse, so values must be converted when moving between the
        /// two.
        /// </summary>
        [DataMember]
        public string JournalType { get; set; }
        /// <summary>
        /// Non-nullable, so unset credit days and aged days read 0, and the two DateTime members
        /// below read DateTime.MinValue.
        /// </summary>
        [DataMember]
        public Int32 CreditDays { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public bool IsOrderExists { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public Int32 AgedDays { get; set; }
        /// <summary>
        /// LocalAmount can be null, but InvoiceTotalAmountUSD is a plain decimal that reads 0 when
        /// unset.
        /// </summary>
        [DataMember]
        public decimal? LocalAmount { get; set; }
        [DataMember]
        public decimal InvoiceTotalAmountUSD { get; set; }
        [DataMember]
        public string Allocated { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectCodeDesc { get; set; }
        #endregion
    }
}

/*
 * One search result row for an invoice. It holds the supplier, a status code id and name, the
 * accounting company, the vessel name, the voucher, the supplier invoice date and reference, a
 * journal type, a currency, four amounts, a document id, an AstId and an invoice header id.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CrewInvoiceSearchResponse
    {
        [DataMember]
        public string SupplierId { get; set; }
        /// <summary>
        /// A plain int that defaults to 0, while the status name is a separate string that may be
        /// null.
        /// </summary>
        [DataMember]
        public int InvoiceStatusCodeId { get; set; }
        [DataMember]
        public string InvoiceStatusCodeName { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public DateTime? SupplierInvoiceDate { get; set; }
        [DataMember]
        public string SupplierReference { get; set; }
        /// <summary>
        /// A nullable enum, so a row may carry no journal type at all.
        /// </summary>
        [DataMember]
        public JournalType? JournalType { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// LocalAmount, BaseAmount, BaseAmountInUSD and AmountInGrpCurr are nullable decimals, each
        /// filled independently.
        /// </summary>
        [DataMember]
        public decimal? LocalAmount { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public decimal? BaseAmountInUSD { get; set; }
        [DataMember]
        public decimal? AmountInGrpCurr { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
    }
}

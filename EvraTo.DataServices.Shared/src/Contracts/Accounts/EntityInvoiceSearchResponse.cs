/*
 * Represents one row of an invoice search result as a data contract. It carries the journal type,
 * the company, voucher and supplier details, the status, the currency and amounts in local, base
 * and USD terms, plus document and project references. Dates and amounts are nullable, so a row
 * can report absent values without inventing zeros, and any string field may equally be null.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class EntityInvoiceSearchResponse
    {
        [DataMember]
        public string JournalType { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string InvoiceHeaderId { get; set; }

        [DataMember]
        public string VoucherNumber { get; set; }

        [DataMember]
        public DateTime? SupplierInvoiceDate { get; set; }

        [DataMember]
        public string SupplierReference { get; set; }

        [DataMember]
        public DateTime? InvoiceStatusUpdated { get; set; }

        [DataMember]
        public decimal? LocalAmount { get; set; }

        [DataMember]
        public decimal? BaseAmount { get; set; }


        /// <summary>
        /// The USD figure travels beside BaseAmount as its own value, and the contract does not
        /// derive one from the other.
        /// </summary>
        [DataMember]
        public decimal? BaseAmountInUSD { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string InvoiceStatusCodeName { get; set; }

        [DataMember]
        public string InvoiceDocumentId { get; set; }

        [DataMember]
        public string AccountingCompanyName { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string InvoiceDocEttId { get; set; }

        [DataMember]
        public string ProjectDesc { get; set; }
    }
}

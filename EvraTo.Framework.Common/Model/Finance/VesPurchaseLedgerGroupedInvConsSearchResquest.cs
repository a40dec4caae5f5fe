/*
 * Filters a grouped purchase ledger invoice search by effective, invoice and payment due dates, an
 * as-at date, a status category, account code, supplier, invoice number, currency and total range,
 * and accounting company, with PagedRequest giving the paging.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesPurchaseLedgerGroupedInvConsSearchResquest
    {
        [DataMember]
        public DateTime? ToEffectiveDate { get; set; }
        [DataMember]
        public DateTime? FromEffectiveDate { get; set; }
        [DataMember]
        public DateTime? AsAtDate { get; set; }
        [DataMember]
        public DateTime? InvPayDueDate { get; set; }
        [DataMember]
        public DateTime? InvoiceFromDate { get; set; }
        [DataMember]
        public DateTime? InvoiceToDate { get; set; }
        /// <summary>
        /// A non-nullable enum, so a value missing from the data reads as the enum's zero value.
        /// </summary>
        [DataMember]
        public InvoiceStatusViewCategory StatusCategory { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// InvTotalFrom and InvTotalTo are each nullable, so either bound may be left out, and no
        /// order between them is enforced here.
        /// </summary>
        [DataMember]
        public decimal? InvTotalFrom { get; set; }
        [DataMember]
        public decimal? InvTotalTo { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Reads as false when missing from the data.
        /// </summary>
        [DataMember]
        public bool IsFetchSingleCoy { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
    }
}

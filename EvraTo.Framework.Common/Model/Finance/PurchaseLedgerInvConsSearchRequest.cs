/*
 * Search criteria for the consolidated purchase ledger listing: an effective date range, an
 * account code range, an as-at date, a supplier name, a status category and a company, plus
 * paging.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class PurchaseLedgerInvConsSearchRequest
    {
        [DataMember]
        public DateTime? ToEffectiveDate { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public DateTime? FromEffectiveDate { get; set; }
        [DataMember]
        public string FromAccountCode { get; set; }
        [DataMember]
        public DateTime? AsAtDate { get; set; }
        [DataMember]
        public string ToAccountCode { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted StatusCategory arrives as the InvoiceStatusViewCategory
        /// value 0, not null.
        /// </summary>
        [DataMember]
        public InvoiceStatusViewCategory StatusCategory { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Reads false when the sender omits it.
        /// </summary>
        [DataMember]
        public bool IsFetchSingleCoy { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}

/*
 * Data contract for one fixed asset header row. It holds account and chart, voucher, date,
 * supplier, description, quantity and value, currency and company. It also gives the asset class,
 * subclass and project as both ids and descriptions, along with depreciation, residual,
 * impairment, credit and net book figures. Linked journal and document references complete the
 * row. Every numeric and date member is nullable, so missing data stays null. AccountId,
 * ChartDescription, Voucher, Supplier and AssetsDescription share their names with the filter
 * fields of FixedAssetsHeaderRequest.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class FixedAssetsHeaderResponse
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string AssetsDescription { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public string ChartId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string LedgerText { get; set; }
        [DataMember]
        public string AssetClass { get; set; }
        [DataMember]
        public string AssetSubclass { get; set; }
        [DataMember]
        public string AssetProjectDescription { get; set; }
        [DataMember]
        public string AssetProjectShortCode { get; set; }
        [DataMember]
        public int? UsefulLifeInMonth { get; set; }
        [DataMember]
        public string AssetClassId { get; set; }
        [DataMember]
        public string AssetSubclassId { get; set; }
        [DataMember]
        public string AssetProjectId { get; set; }
        [DataMember]
        public decimal? DepreciatedAmount { get; set; }
        /// <summary>
        /// LineStatusList is a single string rather than a collection, so several statuses must be
        /// packed into one value by whoever fills it.
        /// </summary>
        [DataMember]
        public string LineStatusList { get; set; }
        [DataMember]
        public decimal? ResidualValue { get; set; }
        [DataMember]
        public decimal? ImpairmentValue { get; set; }
        [DataMember]
        public decimal? CreditAmount { get; set; }
        [DataMember]
        public decimal? NetBookValue { get; set; }
        /// <summary>
        /// InvoiceCreditNoteVouchers is likewise one string, not a list.
        /// </summary>
        [DataMember]
        public string InvoiceCreditNoteVouchers { get; set; }
        [DataMember]
        public string JrnType { get; set; }
        [DataMember]
        public string JrnCategory { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public int? DocumentCount { get; set; }
        [DataMember]
        public string GLLinkedVoucher { get; set; }
        [DataMember]
        public string GLLinkedJrnType { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
    }
}

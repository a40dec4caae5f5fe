/*
 * Holds one grouped sales-ledger summary row as a WCF data contract, every property a DataMember
 * carried by DataContractSerializer under its name. The totals are nullable decimals, while the
 * counts are plain ints that read as 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class SalesLedgerGroupDetail
    {
        [DataMember]
        public string DebtorCode { get; set; }

        [DataMember]
        public string MgmtOfficeID { get; set; }

        [DataMember]
        public string ManagementOffice { get; set; }

        [DataMember]
        public decimal? TotalCurr { get; set; }

        [DataMember]
        public decimal? TotalBase { get; set; }

        /// <summary>
        /// OldInvAgeingDays and InvoiceCount are non-nullable ints, so a missing value reads as 0
        /// rather than null.
        /// </summary>
        [DataMember]
        public int OldInvAgeingDays { get; set; }

        [DataMember]
        public string CustomerId { get; set; }

        [DataMember]
        public string Customer { get; set; }

        [DataMember]
        public string CustomerType { get; set; }

        [DataMember]
        public string StatementGroupName { get; set; }

        [DataMember]
        public string StatementGroupId { get; set; }

        [DataMember]
        public string CurrencyID { get; set; }

        [DataMember]
        public string AgeingDaysRange { get; set; }

        [DataMember]
        public int InvoiceCount { get; set; }

        [DataMember]
        public decimal? TotalOutstandingAmount { get; set; }

        /// <summary>
        /// Property names here are also the serialized names, so renaming any of them changes what
        /// the other side has to send.
        /// </summary>
        [DataMember]
        public decimal? TotalFuctionalOutstandingAmount { get; set; }

        [DataMember]
        public decimal? TotalPaidAmount { get; set; }

        [DataMember]
        public decimal? TotalFuctionalPaidAmount { get; set; }

        [DataMember]
        public string Owner { get; set; }

        [DataMember]
        public string CustomerEffectiveClient { get; set; }

        [DataMember]
        public string CustomerAccountingCompanyId { get; set; }

    }
}

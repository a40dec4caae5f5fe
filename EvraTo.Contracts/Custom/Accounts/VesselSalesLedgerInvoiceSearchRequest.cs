/*
 * Carries the criteria for a sales ledger invoice search: destination currency and bank account,
 * an effective date range and an as-at date, account and company codes, several Fetch flags, a
 * status category, and a chart account number.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselSalesLedgerInvoiceSearchRequest
    {
        [DataMember]
        public string DestinationCurrencyId { get; set; }
        /// <summary>
        /// FromEffectiveDate, ToEffectiveDate and AsAtDate are nullable, so each can be left unset
        /// independently.
        /// </summary>
        [DataMember]
        public DateTime? FromEffectiveDate { get; set; }
        [DataMember]
        public DateTime? AsAtDate { get; set; }
        [DataMember]
        public DateTime? ToEffectiveDate { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string DestinationBankAccount { get; set; }
        /// <summary>
        /// The Fetch flags and IsFetchAccount are plain bools, so any flag that is not sent reads
        /// as false.
        /// </summary>
        [DataMember]
        public bool FetchDescription { get; set; }
        [DataMember]
        public bool FetchManagementOffice { get; set; }
        [DataMember]
        public bool FetchOwner { get; set; }
        [DataMember]
        public bool IsFetchAccount { get; set; }
        /// <summary>
        /// StatusCategory is a non-nullable enum, so an omitted value becomes the enum's zero
        /// value.
        /// </summary>
        [DataMember]
        public SalesInvoiceStatusViewCategory StatusCategory { get; set; }
        [DataMember]
        public string ChartDetailAccountNo { get; set; }
    }
}

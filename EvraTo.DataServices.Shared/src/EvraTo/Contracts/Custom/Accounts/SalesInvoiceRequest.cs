/*
 * Query parameters for sales invoices: a status, company, invoice and customer ids, invoice and
 * due date ranges, and Fetch flags naming extra data to return with each invoice.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class SalesInvoiceRequest
    {
        /// <summary>
        /// Non-nullable enum, so an unset status is the enum's zero value, never null.
        /// </summary>
        [DataMember]
        public SalesInvoiceStatus Status { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        /// <summary>
        /// Plain bool, so it is false when a caller omits it; the other non-nullable Fetch flags
        /// below behave the same.
        /// </summary>
        [DataMember]
        public bool FetchNotes { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public DateTime? FromInvoiceDate { get; set; }
        [DataMember]
        public DateTime? ToInvoiceDate { get; set; }
        [DataMember]
        public DateTime? FromDueDate { get; set; }
        [DataMember]
        public DateTime? ToDueDate { get; set; }
        /// <summary>
        /// Nullable, unlike the plain Fetch flags, so null stays distinct from false here and in
        /// FetchReversedByCreditNote.
        /// </summary>
        [DataMember]
        public bool? GetCreditNote { get; set; }
        [DataMember]
        public bool? FetchReversedByCreditNote { get; set; }
        [DataMember]
        public bool FetchManagementType { get; set; }
        [DataMember]
        public bool FetchOwner { get; set; }
        [DataMember]
        public bool FetchResponsibleOffice { get; set; }
        [DataMember]
        public bool FetchVessel { get; set; }
        [DataMember]
        public bool FetchIsMultiFlag { get; set; }
        [DataMember]
        public bool FetchEffectiveClient { get; set; }
    }
}

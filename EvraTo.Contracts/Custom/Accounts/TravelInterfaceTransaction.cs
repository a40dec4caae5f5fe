/*
 * Holds one imported travel transaction row. It covers the source file name, date and row number,
 * plus company, vessel, voucher, account, currency, amounts, a debit/credit marker, and status
 * with a reason. It also carries the matched company ids and a count, cost centre, client
 * references, transfer file and auxiliary fields. Every member is a serialized auto-property with
 * no logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceTransaction
    {
        [DataMember]
        public string ID { get; set; }
        /// <summary>
        /// TELBELIXDate is a non-nullable DateTime, so when it is omitted it becomes
        /// DateTime.MinValue; TravelDate, InvoiceDate and Created are nullable and become null
        /// instead.
        /// </summary>
        [DataMember]
        public DateTime TELBELIXDate { get; set; }
        [DataMember]
        public string TELBELIXFileName { get; set; }
        /// <summary>
        /// Row is an int, so a missing value reads as 0.
        /// </summary>
        [DataMember]
        public int Row { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public DateTime? TravelDate { get; set; }
        [DataMember]
        public string AccPeriod { get; set; }
        [DataMember]
        public string Narrative { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string VesselAccount { get; set; }
        [DataMember]
        public string AccNameSun { get; set; }
        [DataMember]
        public string ManagingOffice { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string BookingOffice { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Amount and BaseAmount are non-nullable decimals, so an absent value arrives as 0 and
        /// cannot be told apart from a real zero amount.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string D_C { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public decimal BaseAmount { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        /// <summary>
        /// Status is a non-nullable int that defaults to 0. In TravelInterfaceUploadHistoryResponse
        /// the matching member is nullable, so mapping between them needs a null case.
        /// </summary>
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public DateTime? Created { get; set; }
        /// <summary>
        /// The TBL_CMP_ members are separate strings next to CompanyName; nothing in the class
        /// keeps them consistent with it.
        /// </summary>
        [DataMember]
        public string TBL_CMP_ID { get; set; }
        [DataMember]
        public string TBL_CMP_CoyID { get; set; }
        [DataMember]
        public string TBL_CMP_Name { get; set; }
        /// <summary>
        /// CompanyCount and Amended are plain ints, so an omitted value reads as 0. In
        /// TravelInterfaceErrorResponse, Amended is int? instead.
        /// </summary>
        [DataMember]
        public int CompanyCount { get; set; }
        [DataMember]
        public string LineType { get; set; }
        [DataMember]
        public int Amended { get; set; }
        [DataMember]
        public string CostCentre { get; set; }
        [DataMember]
        public string ClientReference1 { get; set; }
        [DataMember]
        public string ClientReference2 { get; set; }
        [DataMember]
        public string ClientReference3 { get; set; }
        [DataMember]
        public string TransferFileName { get; set; }
        [DataMember]
        public string COY_ID { get; set; }
        [DataMember]
        public string IND_AuxGen7 { get; set; }
        [DataMember]
        public string IND_AuxGen8 { get; set; }
    }
}

/*
 * Describes one general ledger transaction in full: amounts in original, base, local, euro and USD
 * currency, dates, voucher, payment and pay run references, auxiliary codes and document links.
 * Nested JournalTypeDetail, AccountCompanyDetail, PaymentTypeDetail and UserDetail objects sit
 * beside plain strings such as JrnType, CoyId, GltPayType, GltCreatedBy and GltUpdatedBy. Nothing
 * in the class keeps the two forms in step, so whoever fills it sets each one independently.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GeneralLedgerTransactionDetail
    {
        /// <summary>
        /// A nested reference that stays null unless the sender fills it, so readers should check
        /// it before dereferencing.
        /// </summary>
        [DataMember]
        public JournalTypeDetail JournalType { get; set; }
        [DataMember]
        public DateTime? GltDateTran { get; set; }
        [DataMember]
        public string GltVoucher { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Each amount is a nullable decimal, so null means no value rather than zero.
        /// </summary>
        [DataMember]
        public decimal? GltAmountBase { get; set; }
        [DataMember]
        public decimal? GltAmountOrig { get; set; }
        [DataMember]
        public string GltText { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string JrnType { get; set; }
        [DataMember]
        public string GltPayrunno { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string GltPayType { get; set; }
        [DataMember]
        public string GltPaymethod { get; set; }
        [DataMember]
        public string GltRef { get; set; }
        [DataMember]
        public AccountCompanyDetail Company { get; set; }
        /// <summary>
        /// Plain int, so it is zero when no count is sent.
        /// </summary>
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string InvoiceEttId { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public decimal? GltAmountBaseEuro { get; set; }
        [DataMember]
        public decimal? GltAmountBaseUsd { get; set; }
        [DataMember]
        public decimal? GltAmountLocal { get; set; }
        [DataMember]
        public string GltContra { get; set; }
        [DataMember]
        public DateTime? GltDateCleared { get; set; }
        [DataMember]
        public DateTime? GltDateEntered { get; set; }
        [DataMember]
        public string GltOrder { get; set; }
        [DataMember]
        public string GltPayNoteNum { get; set; }
        /// <summary>
        /// Nullable byte here, while GeneralLedgerTransactionLine.GltOpen is a nullable int, so
        /// copying from the line type into this one needs an explicit cast.
        /// </summary>
        [DataMember]
        public byte? GltOpen { get; set; }
        [DataMember]
        public string CostCentre { get; set; }
        /// <summary>
        /// Two separate UserDetail references. The differing casing, Gltransaction against
        /// GLTransaction, is part of the serialized contract, because data member names follow
        /// property names.
        /// </summary>
        [DataMember]
        public UserDetail UserDetailGltransactionCreatedBy { get; set; }
        [DataMember]
        public UserDetail UserDetailGLTransactionUpdatedBy { get; set; }
        [DataMember]
        public string GltExcptCost { get; set; }
        [DataMember]
        public PaymentTypeDetail PaymentType { get; set; }
        [DataMember]
        public string GltVessel { get; set; }
        [DataMember]
        public string GltAuxGen1 { get; set; }
        [DataMember]
        public string GltAuxgen2 { get; set; }
        [DataMember]
        public string GltAuxgen3 { get; set; }
        [DataMember]
        public string GltAuxVessel { get; set; }
        [DataMember]
        public string GltClaims { get; set; }
        [DataMember]
        public string GltHfmc1 { get; set; }
        [DataMember]
        public string GltHfmc3 { get; set; }
        [DataMember]
        public string GltSeasonal { get; set; }
        [DataMember]
        public string GltNationality { get; set; }
        [DataMember]
        public string GltRank { get; set; }
        [DataMember]
        public string AuoShortCode { get; set; }
        [DataMember]
        public string GltCreatedBy { get; set; }
        /// <summary>
        /// Non-nullable, unlike the other dates here, so a value that was never set serializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime GltUpdatedOn { get; set; }
        [DataMember]
        public string GltUpdatedBy { get; set; }
        /// <summary>
        /// Nullable int here, while GeneralLedgerTransactionResponse.GltPayRun is a string.
        /// </summary>
        [DataMember]
        public int? GltPayRun { get; set; }
        [DataMember]
        public string GltOrigCurr { get; set; }
        [DataMember]
        public string GltStatus { get; set; }
        [DataMember]
        public decimal? GltSortOrder { get; set; }
        [DataMember]
        public string GltVoyCode { get; set; }
        [DataMember]
        public string InvAstId { get; set; }
    }
}

/*
 * Carries one supplier's quote details as a serializable contract: identifying strings, flags,
 * item counts, and quote, freight and packaging amounts. Several of these amounts also appear as
 * separate InPoVesselCurrency members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class SupplierDetailsForQuoteAuthorization
    {
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierOrderCurrrencyId { get; set; }
        [DataMember]
        public string PoVesselCurrency { get; set; }
        [DataMember]
        public string SupplierNotes { get; set; }
        /// <summary>
        /// This flag is nullable, unlike the other flags here, so it can carry an unset state as
        /// well as true or false.
        /// </summary>
        [DataMember]
        public bool? IsHazardousGoods { get; set; }
        [DataMember]
        public string SparePartTypeCode { get; set; }
        [DataMember]
        public string SparePartTypeName { get; set; }
        [DataMember]
        public string ExpectedWorkCountry { get; set; }
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public string SupplierCompanyId { get; set; }
        [DataMember]
        public string FeedbackSupplierOrderId { get; set; }
        /// <summary>
        /// The type is written with a global:: qualifier, so it resolves from the root namespace;
        /// null means no status was sent.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? SupplierOrderStatus { get; set; }
        [DataMember]
        public string ItsId { get; set; }
        [DataMember]
        public string PatIdAuthReason { get; set; }
        [DataMember]
        public string RspAuthReasonDesc { get; set; }
        [DataMember]
        public bool IsBELVITO { get; set; }
        [DataMember]
        public bool IsPreferred { get; set; }
        /// <summary>
        /// The quote, freight and packaging amounts are non-nullable decimals, so absent values
        /// read as 0. The InPoVesselCurrency members hold their own values, and nothing here
        /// derives them from these amounts.
        /// </summary>
        [DataMember]
        public decimal QuoteAmount { get; set; }
        [DataMember]
        public decimal FreightAmount { get; set; }
        [DataMember]
        public decimal PackagingAmount { get; set; }
        [DataMember]
        public decimal QuoteAmountInPoVesselCurrency { get; set; }
        [DataMember]
        public decimal FreightAccrualInPoVesselCurrency { get; set; }
        [DataMember]
        public int ExpectedWorkDays { get; set; }
        [DataMember]
        public bool IsFullResponse { get; set; }
        [DataMember]
        public bool IsFeedbackRequired { get; set; }
        /// <summary>
        /// ItemsNotQuotedCount and TotalItemsCount are plain ints that default to 0. A ratio of
        /// them, for example 2 of 8 items not quoted, needs TotalItemsCount above 0.
        /// </summary>
        [DataMember]
        public int ItemsNotQuotedCount { get; set; }
        [DataMember]
        public int TotalItemsCount { get; set; }
        [DataMember]
        public bool IsProformaRequested { get; set; }
        [DataMember]
        public decimal PackagingAccrualInPoVesselCurrency { get; set; }
    }
}

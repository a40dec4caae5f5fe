/*
 * Summarises one supplier's quote for authorisation: names, currencies, notes, part type, country,
 * flags, amounts and item counts. Amounts appear both as quoted and in the order company's
 * currency, so a receiver gets both figures without a conversion step.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntSupDetailsForQuoteAuthorization
    {
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierOrderCurrrencyId { get; set; }
        [DataMember]
        public string PoCompanyCurrency { get; set; }
        [DataMember]
        public string SupplierNotes { get; set; }
        [DataMember]
        public string SparePartTypeCode { get; set; }
        [DataMember]
        public string SparePartTypeName { get; set; }
        [DataMember]
        public string ExpectedWorkCountry { get; set; }
        [DataMember]
        public string SupplierCompanyId { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public bool IsBELVITO { get; set; }
        [DataMember]
        public bool IsPreferred { get; set; }
        /// <summary>
        /// QuoteAmount and QuoteAmountInPoCompanyCurrency are independent members, and nothing here
        /// checks that one follows from the other by an exchange rate.
        /// </summary>
        [DataMember]
        public decimal QuoteAmount { get; set; }
        [DataMember]
        public decimal QuoteAmountInPoCompanyCurrency { get; set; }
        [DataMember]
        public decimal FreightAccrualInPoCompanyCurrency { get; set; }
        [DataMember]
        public int ExpectedWorkDays { get; set; }
        [DataMember]
        public bool IsFullResponse { get; set; }
        [DataMember]
        public bool? IsHazardousGoods { get; set; }
        /// <summary>
        /// Both counts are plain ints, so TotalItemsCount 10 with ItemsNotQuotedCount 3 gives 10 −
        /// 3 = 7 quoted items by subtraction; no check keeps the second at or below the first.
        /// </summary>
        [DataMember]
        public int ItemsNotQuotedCount { get; set; }
        [DataMember]
        public int TotalItemsCount { get; set; }
        [DataMember]
        public bool IsProformaRequested { get; set; }
        [DataMember]
        public decimal? FreightCost { get; set; }
        [DataMember]
        public decimal? CommitmentCost { get; set; }
    }
}

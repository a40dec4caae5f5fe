/*
 * Carries the figures for changing one order's currency. It holds the order, company, current,
 * base and new currency, and the outstanding goods and freight amounts in each. No conversion
 * happens here, and every amount is supplied by the sender.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class ChangeEntityOrderCurrencyDetail
    {
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public string BaseCurrency { get; set; }
        [DataMember]
        public string NewCurrency { get; set; }
        /// <summary>
        /// Goods and freight amounts each appear three times: in order currency, in base currency
        /// and in the new currency. All are nullable, so a missing figure is null, not zero.
        /// </summary>
        [DataMember]
        public decimal? OutstandingGoodsAmount { get; set; }
        [DataMember]
        public decimal? OutstandingFreightAmount { get; set; }
        [DataMember]
        public decimal? OutstandingGoodsAmountInBaseCurrency { get; set; }
        [DataMember]
        public decimal? OutstandingFreightAmountInBaseCurrency { get; set; }
        [DataMember]
        public decimal? OutstandingGoodsAmountInNewCurrency { get; set; }
        [DataMember]
        public decimal? OutstandingFreightAmountInNewCurrency { get; set; }
        /// <summary>
        /// OrderDate is nullable and may be absent.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; }
    }
}

/*
 * Holds an order's outstanding goods, freight and packaging amounts for a currency change, with
 * the order, base and new currency ids. Each amount appears three times: in order currency, in
 * base currency and in the new currency.
 */
using System;

namespace EvraTo.DataServices.ShipSure.DAL
{
    public class ChangeOrderCurrencyDetail
    {
        public string OrderNumber { get; set; }
        public string AccountingCompanyId { get; set; }
        public string OrderCurrency { get; set; }
        public string BaseCurrency { get; set; }
        public string NewCurrency { get; set; }
        /// <summary>
        /// All amounts are nullable, so a missing conversion shows as null, not 0; for example,
        /// summing goods and freight gives null if either is null.
        /// </summary>
        public decimal? OutstandingGoodsAmount { get; set; }
        public decimal? OutstandingFreightAmount { get; set; }
        public decimal? OutstandingGoodsAmountInBaseCurrency { get; set; }
        public decimal? OutstandingFreightAmountInBaseCurrency { get; set; }
        public decimal? OutstandingGoodsAmountInNewCurrency { get; set; }
        public decimal? OutstandingFreightAmountInNewCurrency { get; set; }
        public DateTime? OrderDate { get; set; }
        public decimal? OutstandingPackagingAmount { get; set; }
        public decimal? OutstandingPackagingAmountInBaseCurrency { get; set; }
        public decimal? OutstandingPackagingAmountInNewCurrency { get; set; }
    }
}

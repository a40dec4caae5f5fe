using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// The exchange rates of a requisition's order lines, by the rates of its accounting company:
    /// a line's unit price is brought into the order currency and offered in every currency the
    /// company has a rate for.
    /// </summary>
    public class OrderLineRateService
    {
        private readonly AccCompanyCurrencyRateHelper _rateHelper;
        private readonly string _orderCurrency;

        /// <summary>
        /// Starts loading the rates of the accounting company; until they are in, a price stays in
        /// the currency it was given in.
        /// </summary>
        public OrderLineRateService(string accountingCompanyId, string orderCurrency)
        {
            _orderCurrency = orderCurrency;
            _rateHelper = new AccCompanyCurrencyRateHelper(accountingCompanyId);
            _rateHelper.GetAccCompanyRatesIfApplicable(accountingCompanyId);
        }

        /// <summary>
        /// Sets the line's unit price in the order currency, converted from its vendor currency
        /// where both rates are known.
        /// </summary>
        public void SetOrderlineExchangeRate(VesselInventoryResponseWrapper orderLine)
        {
            if (orderLine != null)
            {
                string lineCurrency = string.IsNullOrWhiteSpace(orderLine.VendorCurrencyCode) ? _orderCurrency : orderLine.VendorCurrencyCode;
                orderLine.UnitPriceForExchangeRate = _rateHelper.ConvertAmountInToCurrency(lineCurrency, _orderCurrency, DateTime.Today, orderLine.VivUnitPrice) ?? orderLine.VivUnitPrice;
            }
        }

        /// <summary>
        /// The unit price in the order currency first, then in each other currency with a rate.
        /// </summary>
        public IEnumerable<Lookup> FetchRate(decimal? unitPrice)
        {
            if (!unitPrice.HasValue)
            {
                yield break;
            }

            yield return new Lookup { Identifier = _orderCurrency, Description = string.Format("{0:N2} {1}", unitPrice.Value, _orderCurrency) };
            foreach (string currencyId in _rateHelper.CurrencyIds.Where(c => !string.Equals(c, _orderCurrency, StringComparison.OrdinalIgnoreCase)))
            {
                decimal? amount = _rateHelper.ConvertAmountInToCurrency(_orderCurrency, currencyId, DateTime.Today, unitPrice);
                if (amount.HasValue)
                {
                    yield return new Lookup { Identifier = currencyId, Description = string.Format("{0:N2} {1}", amount.Value, currencyId) };
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Helpers
{
    /// <summary>
    /// Converts amounts with the currency rates of one accounting company. The rates come from
    /// <see cref="RateLoader"/> (set by the data-service layer); while a company has no rates the helper
    /// is not applicable and callers use their general rates.
    /// </summary>
    public class AccCompanyCurrencyRateHelper
    {
        private readonly List<AccCompanyCurrencyRate> _rates = new List<AccCompanyCurrencyRate>();

        /// <summary>
        /// Creates the helper for <paramref name="accountingCompanyId"/>.
        /// </summary>
        public AccCompanyCurrencyRateHelper(string accountingCompanyId = null)
        {
            AccountingCompanyId = accountingCompanyId;
        }

        /// <summary>
        /// Gets or sets the call that loads the rates of an accounting company.
        /// </summary>
        public static Func<string, CancellationToken, Task<IEnumerable<AccCompanyCurrencyRate>>> RateLoader { get; set; }

        /// <summary>
        /// Gets the accounting company.
        /// </summary>
        public string AccountingCompanyId { get; private set; }

        /// <summary>
        /// Gets whether the company has rates of its own.
        /// </summary>
        public bool IsAccCompanyRateApplicable
        {
            get
            {
                lock (_rates)
                {
                    return _rates.Count > 0;
                }
            }
        }

        /// <summary>
        /// Gets the currencies the company has rates for.
        /// </summary>
        public List<string> CurrencyIds
        {
            get
            {
                lock (_rates)
                {
                    return _rates.Select(r => r.CurrencyId).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                }
            }
        }

        /// <summary>
        /// Switches to another accounting company; its rates must be loaded again.
        /// </summary>
        public void setAccCompany(string accountingCompanyId)
        {
            AccountingCompanyId = accountingCompanyId;
            Cleanup();
        }

        /// <summary>
        /// Loads the rates of <paramref name="accountingCompanyId"/> (or of the current company).
        /// </summary>
        public async Task GetAccCompanyRatesIfApplicable(string accountingCompanyId, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!string.IsNullOrEmpty(accountingCompanyId))
            {
                AccountingCompanyId = accountingCompanyId;
            }

            Cleanup();
            var loader = RateLoader;
            if (loader == null || string.IsNullOrEmpty(AccountingCompanyId))
            {
                return;
            }

            var rates = await loader(AccountingCompanyId, cancellationToken).ConfigureAwait(false);
            lock (_rates)
            {
                _rates.AddRange((rates ?? Enumerable.Empty<AccCompanyCurrencyRate>()).Where(r => r != null && r.RateToBase > 0));
            }
        }

        /// <summary>
        /// Whether both currencies have a rate on <paramref name="date"/>.
        /// </summary>
        public bool CheckIfRateAvailable(string fromCurrencyId, string toCurrencyId, DateTime date)
        {
            return RateOn(fromCurrencyId, date).HasValue && RateOn(toCurrencyId, date).HasValue;
        }

        /// <summary>
        /// Converts <paramref name="amount"/> from one currency to another with the rates of
        /// <paramref name="date"/>, rounded to <paramref name="decimals"/>; null when a rate is missing.
        /// </summary>
        public decimal? ConvertAmountInToCurrency(string fromCurrencyId, string toCurrencyId, DateTime date, decimal? amount, int decimals = 2)
        {
            if (!amount.HasValue)
            {
                return null;
            }

            if (string.Equals(fromCurrencyId, toCurrencyId, StringComparison.OrdinalIgnoreCase))
            {
                return Math.Round(amount.Value, decimals, MidpointRounding.AwayFromZero);
            }

            var from = RateOn(fromCurrencyId, date);
            var to = RateOn(toCurrencyId, date);
            if (!from.HasValue || !to.HasValue)
            {
                return null;
            }

            return Math.Round(amount.Value * from.Value / to.Value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Converts <paramref name="amount"/>; 0 when a rate is missing.
        /// </summary>
        public decimal ConvertAmountInToCurrency(string fromCurrencyId, string toCurrencyId, DateTime date, decimal amount)
        {
            return ConvertAmountInToCurrency(fromCurrencyId, toCurrencyId, date, amount, 2) ?? 0m;
        }

        /// <summary>
        /// Forgets the loaded rates.
        /// </summary>
        public void Cleanup()
        {
            lock (_rates)
            {
                _rates.Clear();
            }
        }

        private decimal? RateOn(string currencyId, DateTime date)
        {
            if (string.IsNullOrEmpty(currencyId))
            {
                return null;
            }

            lock (_rates)
            {
                return _rates.Where(r => string.Equals(r.CurrencyId, currencyId, StringComparison.OrdinalIgnoreCase) && r.EffectiveDate.Date <= date.Date)
                    .OrderByDescending(r => r.EffectiveDate)
                    .Select(r => (decimal?)r.RateToBase)
                    .FirstOrDefault();
            }
        }
    }
}

using System;

namespace EvraTo.Framework.Common.Helpers
{
    /// <summary>
    /// A rate an accounting company uses from a date: the value of one unit of the currency in the
    /// company's base currency.
    /// </summary>
    public class AccCompanyCurrencyRate
    {
        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        public string CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the date from which the rate applies.
        /// </summary>
        public DateTime EffectiveDate { get; set; }

        /// <summary>
        /// Gets or sets the value of one unit of the currency in the base currency.
        /// </summary>
        public decimal RateToBase { get; set; }
    }
}

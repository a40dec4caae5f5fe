/*
 * Holds one currency's alternative rate as typed text plus its parsed decimal, next to current and
 * transaction-date rates, and each setter raises change notifications through MvvmLight's Set.
 * Assigning ConversionRateString runs the text through GetConvertedValue, which rejects or
 * normalises it, then parses the result into the read-only ConversionRates. The text and the
 * decimal therefore always change together.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Ledger.Model;
using System.Text.RegularExpressions;

namespace EvraTo.Framework.Ledger.Model
{
    public class AlternativeRates : ObservableObject
    {

        private string currencyName;

        public string CurrencyName
        {
            get { return currencyName; }
            set { Set(() => CurrencyName, ref currencyName, value); }
        }

        private string _conversionRateString;
        public string ConversionRateString
        {
            get { return _conversionRateString; }
            set
            {
                // Unparseable text comes back as null, so ConversionRates becomes null instead of
                // decimal.Parse throwing, and the normalised text, not the typed text, is stored.
                value = GetConvertedValue(value);
                if (!string.IsNullOrWhiteSpace(value))
                    _conversionRates = decimal.Parse(value);
                else
                    _conversionRates = default(decimal?);

                // Only ConversionRateString is announced here. ConversionRates changes along with
                // it but raises no notification of its own.
                Set(ref _conversionRateString, value, "ConversionRateString");
            }
        }

        private decimal? _conversionRates;
        /// <summary>
        /// Read-only: the ConversionRateString setter is its only writer.
        /// </summary>
        public decimal? ConversionRates
        {
            get { return _conversionRates; }
        }

        private decimal? _currentRate;

        public decimal? CurrentRate
        {
            get { return _currentRate; }
            set { Set(() => CurrentRate, ref _currentRate, value); }
        }

        private DateTime? _transactionDate;
        public DateTime? TransactionDate
        {
            get { return _transactionDate; }
            set { Set(() => TransactionDate, ref _transactionDate, value); }
        }


        private decimal? _transactionDateRate;
        public decimal? TransactionDateRate
        {
            get { return _transactionDateRate; }
            set { Set(() => TransactionDateRate, ref _transactionDateRate, value); }
        }

        /// <summary>
        /// Returns null for blank or unparseable text. When the pattern finds exactly one number,
        /// text with a dot after the first character is padded with trailing zeros to seven
        /// characters, e.g. "1.5" becomes "1.50000". Whole numbers such as "7" skip both branches
        /// and stay as typed. Text that yields several matches comes back unchanged, e.g.
        /// "12345678" splits into "1234567" and "8".
        /// </summary>
        private string GetConvertedValue(string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                decimal result;
                var converted = decimal.TryParse(value, out result);
                if (!converted)
                    value = null;
                else
                {
                    string pattern = @"\d{1,5}\.{1}\d{1,5}|\d{1,7}";
                    MatchCollection matches = Regex.Matches(value, pattern);
                    if (matches.Count == 1)
                    {
                        if (value.IndexOf(".") > 0)
                        {
                            value = value.PadRight(7, '0');

                        }
                        else if (value.IndexOf(".") == 0)
                        {
                            // A leading dot is rounded to five decimals and rendered with its
                            // zero, e.g. ".123456" gives 12345.6, rounds to 12346, and becomes
                            // "0.12346".
                            value = (Math.Round(double.Parse(value) * 100000) / 100000).ToString().PadRight(7,'0');
                        }

                    }
                }
                return value;
            }
            else return null;
        }
    }
}

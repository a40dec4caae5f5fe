/*
 * Holds one alternative exchange rate read from a bank file line, keyed by currency name.
 */
namespace EvraTo.Framework.Ledger.Model
{
    public class APSBankFileAlternativeExchangeRate
    {
        public string CurrencyName { get; set; }
        public int LineNumber { get; set; }
        public decimal ExchangeRate { get; set; }
    }
}

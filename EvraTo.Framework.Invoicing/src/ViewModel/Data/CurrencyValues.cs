/*
 * Holds paired old and new amounts for the original, USD, euro, base, local and Grp currencies,
 * with no logic linking them.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class CurrencyValues
    {
        /// <summary>
        /// Nullable like all twelve amounts, so null marks a missing value as distinct from zero.
        /// </summary>
        public decimal? OldOriginalAmount { get; set; }

        public decimal? OldUsdAmount { get; set; }

        public decimal? OldEuroAmount { get; set; }

        public decimal? OldBaseAmount { get; set; }

        public decimal? OldLocalAmount { get; set; }

        public decimal? NewOriginalAmount { get; set; }

        public decimal? NewUsdAmount { get; set; }

        public decimal? NewEuroAmount { get; set; }

        public decimal? NewBaseAmount { get; set; }

        public decimal? NewLocalAmount { get; set; }


        public decimal? NewGrpCurrAmount { get; set; }

        public decimal? OldGrpCurrAmount { get; set; }
    }
}

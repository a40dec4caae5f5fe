using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Agents invoice comparing view model
    /// </summary>
    public class AgentsInvoiceComparisonViewModel : BaseViewModel
    {

        /// <summary>
        /// All amounts are nullable, so a missing invoice or advance total shows as blank rather
        /// than as zero.
        /// </summary>
        private decimal? _invoiceAmount;
        /// <summary>
        /// Invoice Amount
        /// </summary>
        public decimal? InvoiceAmount
        {
            get { return _invoiceAmount; }
            set { Set(() => InvoiceAmount, ref _invoiceAmount, value); }
        }

        private decimal? _advanceAmount;
        /// <summary>
        /// Advance Amount
        /// </summary>
        public decimal? AdvanceAmount
        {
            get { return _advanceAmount; }
            set { Set(() => AdvanceAmount, ref _advanceAmount, value); }
        }

        /// <summary>
        /// The balance is assigned from outside and not worked out from the two amounts here, so it
        /// is not updated when they change.
        /// </summary>
        private decimal? _balance;
        /// <summary>
        /// Balance
        /// </summary>
        public decimal? Balance
        {
            get { return _balance; }
            set { Set(() => Balance, ref _balance, value); }
        }

        private string _invoiceCurrency;
        /// <summary>
        /// Gets and Sets invoice currency code
        /// </summary>
        public string InvoiceCurrency
        {
            get { return _invoiceCurrency; }
            set { Set(() => InvoiceCurrency, ref _invoiceCurrency, value); }
        }
    }
}

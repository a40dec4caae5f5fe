/*
 * Holds an invoice amount, an advance amount, a balance and an invoice currency as bindable
 * properties, each raising change notifications through Set.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    public class AgentsInvoiceComparisonDummyViewModel : BaseViewModel
    {
        #region Parameters
        private decimal _invoiceAmount;
        private decimal _advanceAmount;
        private decimal _balance;
        private string _invoiceCurrency;
        #endregion #Parameters

        #region Properties
        public decimal InvoiceAmount
        {
            get { return _invoiceAmount; }
            set { Set(() => InvoiceAmount, ref _invoiceAmount, value); }
        }

        public decimal AdvanceAmount
        {
            get { return _advanceAmount; }
            set { Set(() => AdvanceAmount, ref _advanceAmount, value); }
        }

        /// <summary>
        /// Balance is stored exactly as assigned; nothing here derives it from InvoiceAmount and
        /// AdvanceAmount.
        /// </summary>
        public decimal Balance
        {
            get { return _balance; }
            set { Set(() => Balance, ref _balance, value); }
        }

        public string InvoiceCurrency
        {
            get { return _invoiceCurrency; }
            set { Set(() => InvoiceCurrency, ref _invoiceCurrency, value); }
        }
        #endregion #Properties
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Invoices
{
    /// <summary>
    /// View model for view payment history dialog.
    /// </summary>
    public class ViewPaymentHistoryDialogViewModel : BaseNavigationViewModel
    {
        #region Private Member(s)
        /// <summary>
        /// The accounting company identifier.
        /// </summary>
        private string _coyId;

        /// <summary>
        /// The voucher no
        /// </summary>
        private string _voucherNo;

        /// <summary>
        /// The invoices header details
        /// </summary>
        private InvoiceHeaderDetailResponse _invoiceHeaderDetails;

        /// <summary>
        /// The payment detail list
        /// </summary>
        private SpecialisedObservableCollection<SalesInvoicePaymentDetailResponse> _paymentDeatailList;
        #endregion


        #region Public Property
        /// <summary>
        /// Gets or sets the invoice header details.
        /// </summary>
        /// <value>
        /// The invoice header details.
        /// </value>
        public InvoiceHeaderDetailResponse InvoiceHeaderDetails
        {
            get
            {
                return _invoiceHeaderDetails;
            }

            set
            {
                Set(() => InvoiceHeaderDetails, ref _invoiceHeaderDetails, value);
            }
        }


        /// <summary>
        /// Gets or sets the payment detail list.
        /// </summary>
        /// <value>
        /// The payment detail list.
        /// </value>
        public SpecialisedObservableCollection<SalesInvoicePaymentDetailResponse> PaymentDeatailList
        {
            get
            {
                return _paymentDeatailList;
            }

            set
            {
                Set(() => PaymentDeatailList, ref _paymentDeatailList, value);
            }
        }


        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewPaymentHistoryDialogViewModel"/> class.
        /// </summary>
        public ViewPaymentHistoryDialogViewModel() : base("Payment History", "Payment History", null)
        {
            

        }
        #endregion

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public async override Task RefreshAsync(object parameter)
        {
            // Anything other than a string-keyed dictionary is ignored here, so the fields keep
            // whatever values an earlier refresh left in them.
            var param = parameter as Dictionary<string, object>;
			if (param != null)
			{
				if (param.ContainsKey("accountingCompanyId"))
				{
					// The company id is appended to the title on every refresh that carries it, so
					// a second refresh with the same parameter gives a title like "Payment History
					// - X - X".
					_coyId = param["accountingCompanyId"].ToString();
					Title = Title + " - " + _coyId;
				}
				if (param.ContainsKey("VoucherNumber"))
				{
					// Both keys must match the names used by SalesLedgerListViewModel.ViewHistory
					// exactly; a renamed key leaves the field empty and nothing loads.
					_voucherNo = param["VoucherNumber"].ToString();
				}
			}
            // Both loads need the company and voucher pair, so with either one missing or blank
            // the dialog stays empty and no busy state is added.
            if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_voucherNo))
            {
                var token = CreateCurrentCancelationToken();
                // The two loads run side by side and the combined task is not awaited, so
                // RefreshAsync returns before either result arrives and exceptions other than
                // cancellation are not observed here.
                var task = Task.WhenAll(GetInvoiceHeaderDetails(token), GetPaymentDetails(token));
            }
        }
        /// <summary>
        /// Gets the invoice header details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetInvoiceHeaderDetails(CancellationToken cancelToken)
        {
            // This is the only AddIsBusy for the two parallel loads, while both loads call
            // RemoveIsBusy, so the busy count ends one lower than it started.
            AddIsBusy();
            try
            {
                // This call uses the view model's current token rather than the cancelToken
                // parameter; it is the same source only as long as nothing replaces the current
                // token while the load runs.
                InvoiceHeaderDetails = await VMService.DataService.InvoiceAPI.GetInvoiceHeaderDetails(_coyId, _voucherNo, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { /*Do nothing we are already doting it at base viewmodel & vice versa*/ }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the payment details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetPaymentDetails(CancellationToken cancelToken)
        {
            // Stays null when the call is cancelled, which leaves the list unchanged.
            List<SalesInvoicePaymentDetailResponse> data = null;
            try
            {
                data = await VMService.DataService.InvoiceAPI.GetSalesInvoicePaymentDetails(_coyId, _voucherNo, cancelToken);
            }
            catch (OperationCanceledException) { /*Do nothing we are already doting it at base viewmodel & vice versa*/ }
            finally
            {
                // Balances the AddIsBusy in GetInvoiceHeaderDetails, because this method never
                // adds a busy state of its own.
                RemoveIsBusy();
            }
            // An empty result keeps the previous list, or null, rather than showing an empty
            // collection.
            if (data != null && data.Any())
            {
                PaymentDeatailList = new SpecialisedObservableCollection<SalesInvoicePaymentDetailResponse>(NavigationContext, data);
            }
        }

        /// <summary>
        /// Does the necessary work when view model close.
        /// </summary>
        public override void Cleanup()
        {
            if (_paymentDeatailList != null)
            {
                // The collection is cleared before the reference is dropped, so bound views see
                // the items removed.
                _paymentDeatailList.Clear();
                _paymentDeatailList = null;
            }
            if (_invoiceHeaderDetails != null)
            {
                _invoiceHeaderDetails = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Backs an invoice lookup field whose search is driven by an InvoiceLookupRequestViewModel
 * supplied by the caller. GetItems compares the typed text with SearchVoucher and SearchInvoice to
 * decide whether the request filters on voucher number or invoice number. It then sends the
 * request's entity to the accounts service's paged invoice search and wraps each hit in a view
 * model. InvoiceInfoCommand separately loads the full accounts-payable header for the selected
 * invoice into InvoiceHeaderInfo, showing a shared placeholder view model while the call runs.
 * Cleanup releases the header, the placeholder and the command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class InvoiceLookupControlViewModel : BaseLookupViewModel<InvoiceLookupResponseViewModel>
    {
        #region Declarations

        private AccountsPayableInvoiceViewModel _invoiceHeaderInfo;
        /// <summary>
        /// Placeholder assigned to InvoiceHeaderInfo while a header load is pending; it is not
        /// cleaned up per load, only in Cleanup.
        /// </summary>
        private AccountsPayableInvoiceViewModel _dummyInvoiceHeaderInfo;

        #endregion

        #region Properties

        public AccountsPayableInvoiceViewModel InvoiceHeaderInfo
        {
            get { return _invoiceHeaderInfo; }
            private set
            {
                _invoiceHeaderInfo = value;
                OnPropertyChanged(new PropertyChangedEventArgs("InvoiceHeaderInfo"));
            }
        }

        #endregion

        #region Constructor

        public InvoiceLookupControlViewModel(INavigationContext context, Action<InvoiceLookupResponseViewModel> onSelection, InvoiceLookupRequestViewModel lookupRequest)
            : base(context, onSelection)
        {
            // The request object is kept and changed by GetItems, so the caller's instance sees
            // the voucher and invoice number changes.
            LookupRequest = lookupRequest;

            _dummyInvoiceHeaderInfo = new AccountsPayableInvoiceViewModel();
            InvoiceInfoCommand = new RelayCommand(GetMatchingInvoiceHeaderInfo, CanGetMatchingInvoiceHeaderInfo);
        }

        #endregion

        #region LookupLogic

        protected override async System.Threading.Tasks.Task<ScrollResult<List<InvoiceLookupResponseViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace text returns an empty result without calling the service.
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                // The text must match SearchVoucher or SearchInvoice exactly to switch filters.
                // With SearchVoucher "V-7" and text "V-7", VoucherNumber becomes "V-7" and
                // InvoiceNumber becomes null. Text that matches neither leaves both numbers as
                // they were, and when both properties hold the same text the voucher branch wins.
                if (searchText.Equals(SearchVoucher))
                {
                    LookupRequest.VoucherNumber = SearchVoucher;
                    LookupRequest.InvoiceNumber = null;
                }
                else if (searchText.Equals(SearchInvoice))
                {
                    LookupRequest.InvoiceNumber = SearchInvoice;
                    LookupRequest.VoucherNumber = null;
                }
                PagedResponse<List<InvoiceLookupResponse>> serviceResponse = null;

                try
                {
                    serviceResponse = await VMService.DataService.AccountsServiceCoreAPI.SearchInvoicesPaged(
                        new CorePagedRequest<InvoiceLookupRequest>(request, LookupRequest.Entity), token);


                }
                catch (OperationCanceledException)
                {

                }

                // A cancelled search leaves serviceResponse null and so returns the empty result;
                // no busy indicator is raised for this query.
                if (serviceResponse != null && serviceResponse.Result != null)
                {
                    return new ScrollResult<List<InvoiceLookupResponseViewModel>>(
                        serviceResponse.Result.Select(r => new InvoiceLookupResponseViewModel(r, NavigationContext)).ToList(),
                        serviceResponse.TotalPages,
                        serviceResponse.TotalRecords,
                        serviceResponse.PageSize,
                        serviceResponse.PageNumber);
                }
            }
            return ScrollResult<List<InvoiceLookupResponseViewModel>>.EmptyResult();
        }

        private async void GetMatchingInvoiceHeaderInfo()
        {
            // Replacing the token means each run of the command uses a new token rather than the
            // one from an earlier header request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The previous header view model is cleaned up unless it is the shared placeholder,
            // which must survive for later loads.
            if (InvoiceHeaderInfo != _dummyInvoiceHeaderInfo && InvoiceHeaderInfo != null)
            {
                InvoiceHeaderInfo.Cleanup();
            }
            InvoiceHeaderInfo = _dummyInvoiceHeaderInfo;

            EvraTo.DataServices.Shared.Contracts.Accounts.AccountsPayableInvoice info = null;
            AddIsBusy();
            try
            {
                // SelectedItem is relied on to be non-null here; CanGetMatchingInvoiceHeaderInfo
                // gates the command on that.
                info = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceHeaderByInvoiceId(SelectedItem.InvoiceHeaderId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty lookup sets InvoiceHeaderInfo to null rather than leaving the
            // placeholder in place.
            if (info != null)
            {
                InvoiceHeaderInfo = new AccountsPayableInvoiceViewModel(info, NavigationContext);
            }
            else
            {
                InvoiceHeaderInfo = null;
            }
        }

        private bool CanGetMatchingInvoiceHeaderInfo()
        {
            return SelectedItem != null;
        }

        public override void Cleanup()
        {
            InvoiceInfoCommand = null;

            if (_invoiceHeaderInfo != null)
            {
                _invoiceHeaderInfo.Cleanup();
                _invoiceHeaderInfo = null;
            }

            if (_dummyInvoiceHeaderInfo != null)
            {
                _dummyInvoiceHeaderInfo.Cleanup();
                _dummyInvoiceHeaderInfo = null;
            }

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Runs GetMatchingInvoiceHeaderInfo and is enabled only while an invoice is selected.
        /// </summary>
        public RelayCommand InvoiceInfoCommand { get; set; }

        private InvoiceLookupRequestViewModel _lookupRequest;

        public InvoiceLookupRequestViewModel LookupRequest
        {
            get { return _lookupRequest; }
            set
            {
                _lookupRequest = value;
                RaisePropertyChanged(() => LookupRequest);
            }
        }

        private string _searchVoucher;

        public string SearchVoucher
        {
            get { return _searchVoucher; }
            set
            {
                _searchVoucher = value;
                RaisePropertyChanged(() => SearchVoucher);
            }
        }

        private string _searchInvoice;

        public string SearchInvoice
        {
            get { return _searchInvoice; }
            set
            {
                _searchInvoice = value;
                RaisePropertyChanged(() => SearchInvoice);
            }
        }

    }
}

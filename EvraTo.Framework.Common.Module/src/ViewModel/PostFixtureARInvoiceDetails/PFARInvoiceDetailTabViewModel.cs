/*
 * Loads the line details of one invoice and shows them as wrapped rows. Refresh builds a request
 * from the invoice header's company and voucher plus the payment flag given at construction, and
 * awaits GetData. GetData stores the service result in InvoiceHeaderDetails. Each detail line is
 * then wrapped together with the header's journal type description. SupplierDetailCommand opens
 * supplier maintenance for a supplier id passed from the view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PostFixtureARInvoiceDetails
{
    public class PFARInvoiceDetailTabViewModel : TabItemViewModel<InvoiceHeader>
    {
        #region Private Properties

        /// <summary>
        /// Rebuilt on every Refresh with a non-null header, so it always describes the invoice
        /// loaded last.
        /// </summary>
        private PFARInvDetailRequest _searchRequest;
        /// <summary>
        /// Copied into each request as IsForPayments.
        /// </summary>
        private bool _isForPayment;

        #endregion

        #region Public Properties

        public PFARInvDetailRequest SearchRequest
        {
            get
            {
                return _searchRequest;
            }
            set
            {
                Set(() => SearchRequest, ref _searchRequest, value);
            }
        }

        private SpecialisedObservableCollection<InvoiceHeaderDetailWrapper> _invoiceDetails;

        public SpecialisedObservableCollection<InvoiceHeaderDetailWrapper> InvoiceDetails
        {
            get { return _invoiceDetails; }
            set
            {
                Set(ref _invoiceDetails, value);
            }
        }

        private InvHdrDetails _invoiceHeaderDetails;

        public InvHdrDetails InvoiceHeaderDetails
        {
            get { return _invoiceHeaderDetails; }
            set
            {
                Set(() => InvoiceHeaderDetails, ref _invoiceHeaderDetails, value);
            }
        }
        #endregion

        #region Commands

        private RelayCommand<object> _supplierDetailCommand;
        /// <summary>
        /// No CanExecute delegate is given, so the command is always enabled. ViewSupplierDetail
        /// filters its argument instead.
        /// </summary>
        public RelayCommand<object> SupplierDetailCommand => _supplierDetailCommand ?? (_supplierDetailCommand = new RelayCommand<object>(ViewSupplierDetail));

        #endregion

        #region Constructor

        public PFARInvoiceDetailTabViewModel(INavigationContext context, bool isForPayment) : base(context, commandTitle: "DETAILS",isNotReleaseToken:false)
        {
            _isForPayment = isForPayment;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Method called when model is loaded
        /// </summary>
        public override async void Refresh(InvoiceHeader parameter)
        {
            if (!IsInDesignMode)
            {             

                if (parameter != null)
                {
                    // A new request object is assigned first, so bindings on SearchRequest see the
                    // new invoice before any data arrives.
                    SearchRequest = new PFARInvDetailRequest();
                    SearchRequest.CoyId = parameter.AccountingCompanyID;
                    SearchRequest.Voucher = parameter.VoucherNumber;
                    SearchRequest.IsForPayments = _isForPayment;

                    // GetData catches every exception, so this await does not throw. After a
                    // failed call, InvoiceHeaderDetails still holds the previous invoice's data,
                    // and the rows below are built from it.
                    await GetData(SearchRequest);

                    if (InvoiceHeaderDetails != null)
                    {
                        // When Details is null, InvoiceDetails is left unchanged rather than
                        // cleared.
                        if (InvoiceHeaderDetails.Details != null)
                            InvoiceDetails = new SpecialisedObservableCollection<InvoiceHeaderDetailWrapper>(InvoiceHeaderDetails.Details.
                                Select(invdet => new InvoiceHeaderDetailWrapper(invdet, NavigationContext, InvoiceHeaderDetails.JrnTypeDes)));
                    }

                }
            }

            // Runs on every call, including design mode and a null parameter.
            RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The loaded invoice decides what the commands can do, so they are queried again.
        /// </summary>
        private void RaiseCommandChanges()
        {
            _supplierDetailCommand?.RaiseCanExecuteChanged();
        }
        private void ViewSupplierDetail(object parameter)
        {
            // Only a non-blank string navigates. Any other argument, or null, does nothing.
            if (parameter is string supplierId)
            {
                if (!String.IsNullOrWhiteSpace(supplierId))
                {
                    VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigationNavItem(supplierId);
                }
            }
        }
        /// <summary>
        /// The parameter has the same name as the SearchRequest property and hides it inside this
        /// method. The argument passed in is what is sent.
        /// </summary>
        private async Task GetData(PFARInvDetailRequest SearchRequest)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // A successful call replaces InvoiceHeaderDetails even when the service returns
                // null.
                InvoiceHeaderDetails =  await VMService.DataService.SSFinanceAPI.GetInvHdrDetails(SearchRequest, token);                                    
            }
            catch (OperationCanceledException)
            {
                
            }
            catch (Exception)
            {
                // Other failures also leave InvoiceHeaderDetails as it was.
            }
            finally
            {
                // This runs on every path, so RemoveIsBusy is never skipped.
                RemoveIsBusy();
            }
        }

        #endregion
    
        #region Cleanup

        ///<inheritdoc/>
        public override void Cleanup()
        {
            // The backing fields are cleared directly, so no property change notifications are
            // raised.
            if(_invoiceHeaderDetails!=null)
            {
                _invoiceHeaderDetails = null;
            }

            if (_invoiceDetails != null)
            {
                _invoiceDetails = null;
            }

            if (_searchRequest != null)
            {
                _searchRequest = null;
            }
        }

        #endregion
    }
}

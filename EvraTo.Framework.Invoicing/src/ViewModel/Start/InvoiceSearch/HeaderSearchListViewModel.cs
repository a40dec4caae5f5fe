/*
 * Drives the general invoice search results list, backed by InvoiceSearchCollectionViewModel. The
 * constructor binds an empty collection, and each Refresh cleans up the current one. Refresh then
 * binds a replacement carrying the new search request and loads it, unless a paid-invoice search
 * has no narrowing field. IsInitial starts true and turns false once a Refresh replaces a list.
 * Selecting a row calls OnSelectedInvoiceChanged, ShowInvoiceDetailsCommand opens the invoice
 * dialog for a row, and Cleanup tears the whole view model down.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Linq.Expressions;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class HeaderSearchListViewModel : BaseViewModel
    {
        #region Private Member(s)
        /// <summary>
        /// The _invoice list
        /// </summary>
        private InvoiceSearchCollectionViewModel _invoiceList;

        /// <summary>
        /// The _selected invoice
        /// </summary>
        private BaseScrollItem<InvoiceSearchResponseViewModel> _selectedInvoice;

        /// <summary>
        /// The _show invoice details command
        /// </summary>
        private RelayCommand<object> _showInvoiceDetailsCommand;

        /// <summary>
        /// The _is initial
        /// </summary>
        private bool _isInitial = true;
        #endregion

        #region Public Constructor
        public HeaderSearchListViewModel(INavigationContext context)
            : base(context)
        {
            // Initialise runs before the design-mode branch, so the Refresh there finds an
            // existing list, cleans it up and sets IsInitial to false.
            Initialise();

            // Only in the designer is a fixed sample request loaded through the normal Refresh
            // path; at run time the list stays empty until Refresh is called.
            if (base.IsInDesignMode)
            {
                var searchRequest = new InvoiceSearchRequestViewModel
                {
                    Entity = new InvoiceSearchRequest { },
                    AccountingCompanyId = "3488",
                    OrderNumber = "00630",
                    SupplierReferenceNumber = "01 April to 30 June 2009",
                    VoucherNumber = "090200GL"
                };

                Refresh(searchRequest.Entity);
            }
        }

        #endregion

        #region Public Trigger Properties

        /// <summary>
        /// A plain delegate field, so assigning it with = replaces any earlier subscriber instead
        /// of adding one.
        /// </summary>
        public Action<BaseScrollItem<InvoiceSearchResponseViewModel>> OnSelectedInvoiceChanged;

        public InvoiceSearchCollectionViewModel InvoiceList
        {
            get { return _invoiceList; }
            set { Set(() => InvoiceList, ref _invoiceList, value); }
        }

        public BaseScrollItem<InvoiceSearchResponseViewModel> SelectedInvoice
        {
            get { return _selectedInvoice; }
            set
            {
                // The callback runs only when Set reports that the value changed, and it may
                // receive null.
                if (Set(() => SelectedInvoice, ref _selectedInvoice, value))
                {
                    if (OnSelectedInvoiceChanged != null)
                    {
                        OnSelectedInvoiceChanged(SelectedInvoice);
                    }
                }
            }
        }

        /// <summary>
        /// Set to false by the first Refresh after construction, because the constructor always
        /// creates a list for Refresh to replace; no shown code sets it back to true.
        /// </summary>
        public bool IsInitial
        {
            get { return _isInitial; }
            set { Set(() => IsInitial, ref _isInitial, value); }
        }

        /// <summary>
        /// This will return Group Currency name defined against Entity Class
        /// If not found Default USD will be set.
        /// </summary>
        public string GroupCurrency
        {
            get
            {
                // Falls back to the USD key value when the global settings are absent or their
                // group currency is blank.
                var grpCurrency = EnumsHelper.GetKeyValue(CurrencyConstants.USD);

                if (this.VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.GroupCurrency))
                {
                    grpCurrency = this.VMService.ModuleService.GlobalSettings.GroupCurrency;
                }
                return grpCurrency;
            }
        }        

        /// <summary>
        /// Check if Entity Currency is USD
        /// </summary>
        public bool IsGroupCurrencyUSD
        {
            get
            {
                // True also when no group currency is configured, since the fallback is the same
                // USD value.
                return this.GroupCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.USD);
            }
        }

        #endregion

        #region Public Commands

        /// <summary>
        /// Gets the show invoice details command.
        /// </summary>
        public RelayCommand<object> ShowInvoiceDetailsCommand
        {
            // Built lazily and reused; Cleanup clears the field so a later read creates a new
            // command.
            get { return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<object>(ShowInvoiceDetails)); }
        }

        #endregion

        private void ShowInvoiceDetails(object selectedItem)
        {
            // Both identifiers start null, so an unrecognised parameter, a missing entity layer or
            // a blank value fails the check below and opens nothing.
            string accountingCompanyId = null, voucherNumber = null;
            if (selectedItem is BaseScrollItem<InvoiceSearchResponseViewModel>)
            {
                var confirmationSearchResponse = selectedItem as BaseScrollItem<InvoiceSearchResponseViewModel>;

                if (confirmationSearchResponse != null && confirmationSearchResponse.Entity != null && confirmationSearchResponse.Entity.Entity != null)
                {
                    // The scroll item wraps a view model whose own Entity holds the response data,
                    // hence the two Entity levels.
                    voucherNumber = confirmationSearchResponse.Entity.Entity.VoucherNumber;
                    accountingCompanyId = confirmationSearchResponse.Entity.Entity.AccountingCompanyId;
                }
            }

            if (!string.IsNullOrWhiteSpace(accountingCompanyId) && !string.IsNullOrWhiteSpace(voucherNumber))
            {
                // Only accounting company and voucher number are passed, with fromSearch set; the
                // invoice header id is not used here.
                base.VMService.ModuleNavigationService.Common.InvoiceMainDialogView(
                    this.NavigationContext
                    , accountingCompanyId
                    , voucherNumber
                    ,fromSearch:true
                    );
            }
        }

        #region Private Methods

        private void Initialise()
        {
            InvoiceList = new InvoiceSearchCollectionViewModel();
        }

        public void Refresh(object parameter)
        {
            AddIsBusy();

            if (InvoiceList != null)
            {
                InvoiceList.Cleanup();
                InvoiceList = null;
                // Reached whenever a list already exists, including the one created by Initialise.
                IsInitial = false;
            }

            InvoiceList = new InvoiceSearchCollectionViewModel();
            InvoiceList.SearchRequest = parameter as InvoiceSearchRequest;            

            if (InvoiceList != null)
            {
                // Same paid-invoice guard as the crew list, but order number also counts as a
                // narrowing field: a paid search with only an order number filled in goes on to
                // load.
                if (InvoiceList.SearchRequest.InvoiceStatusCodeId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.INVOICE_PAID) &&
                    string.IsNullOrWhiteSpace(InvoiceList.SearchRequest.VesselId) &&
                    string.IsNullOrWhiteSpace(InvoiceList.SearchRequest.SupplierId) &&
                    string.IsNullOrWhiteSpace(InvoiceList.SearchRequest.SupplierReferenceNumber) &&
                    string.IsNullOrWhiteSpace(InvoiceList.SearchRequest.AccountingCompanyId) && 
                    string.IsNullOrWhiteSpace(InvoiceList.SearchRequest.OrderNumber) &&
                    string.IsNullOrWhiteSpace(InvoiceList.SearchRequest.VoucherNumber))
                {
                    base.VMService.DialogService.Alert("Please select the vessel or supplier to search on \"invoice paid\"");
                }
                else
                {
                    InvoiceList.Refresh();
                }
            }

            RemoveIsBusy();
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (InvoiceList != null)
            {
                InvoiceList.Cleanup();
                InvoiceList = null;
            }

            // Nulling the selection through its setter still calls the assigned callback with
            // null, because OnSelectedInvoiceChanged is cleared only afterwards.
            if (SelectedInvoice != null)
            {
                SelectedInvoice.Cleanup();
                SelectedInvoice = null;
            }

            if (OnSelectedInvoiceChanged != null)
            {
                OnSelectedInvoiceChanged = null;
            }

            _showInvoiceDetailsCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}

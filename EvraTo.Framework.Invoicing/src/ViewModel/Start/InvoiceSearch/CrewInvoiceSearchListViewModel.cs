/*
 * Drives the crew invoice search results list. Refresh swaps the bound result collection for a
 * fresh one that carries the given search request, then loads it. A paid-invoice search with no
 * narrowing field gets an alert instead of a load. Selecting a row calls OnSelectedInvoiceChanged,
 * and ShowInvoiceDetailsCommand opens a detail dialog chosen by the row's source type.
 * GroupCurrency falls back to USD for the view, and Cleanup releases the list, selection, callback
 * and command.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
    using System;
    using System.Linq.Expressions;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Module.ViewModelBase.Accounting.Generated;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class CrewInvoiceSearchListViewModel : BaseViewModel
    {
        #region Private Members

        /// <summary>
        /// The _crew invoice list
        /// </summary>
        private CrewInvoiceSearchCollectionViewModel _crewInvoiceList;

        /// <summary>
        /// The _selected invoice
        /// </summary>
        private BaseScrollItem<CrewInvoiceSearchResponseViewModel> _selectedInvoice;

        /// <summary>
        /// The _show crew invoice details command
        /// </summary>
        private RelayCommand<object> _showInvoiceDetailsCommand;

        #endregion Private Members

        #region Public Constructor

        public CrewInvoiceSearchListViewModel(INavigationContext context) : base(context)
        {
        }

        #endregion Public Constructor

        #region Public Events

        /// <summary>
        /// A plain delegate field, so assigning it with = replaces any earlier subscriber rather
        /// than adding to it.
        /// </summary>
        public Action<BaseScrollItem<CrewInvoiceSearchResponseViewModel>> OnSelectedInvoiceChanged;

        #endregion Public Events

        #region Public Properties

        public CrewInvoiceSearchCollectionViewModel CrewInvoiceList
        {
            get { return _crewInvoiceList; }
            set
            {
                Set(() => CrewInvoiceList, ref _crewInvoiceList, value);
            }
        }

        public BaseScrollItem<CrewInvoiceSearchResponseViewModel> SelectedInvoice
        {
            get { return _selectedInvoice; }
            set
            {
                // Set reports whether the stored value changed, so selecting the same item again
                // does not call the callback; the callback gets the new value, which may be null.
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
        /// This will return Group Currency name defined against Entity Class
        /// If not found Default USD will be set.
        /// </summary>
        public string GroupCurrency
        {
            get
            {
                // Starts from the USD key value and switches to the configured group currency only
                // when every link of the service chain exists and the setting is not blank, so a
                // missing or whitespace setting yields USD.
                var grpCurrency = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
                if (this.VMService != null &&
                    this.VMService.ModuleService != null &&
                    this.VMService.ModuleService.GlobalSettings != null &&
                    !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.GroupCurrency))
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
                // Compares against the same USD key value used as the fallback, so this is also
                // true whenever no group currency is configured.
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
            // Built on first access and reused after that; Cleanup clears the field, so a later
            // read builds a new command.
            get { return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<object>(ShowInvoiceDetails)); }
        }

        #endregion Public Commands

        #region Public Methods

        public void Refresh(object parameter)
        {
            AddIsBusy();

            // The old collection is cleaned up, and the property passes through null, so bindings
            // see the old list removed before the new one arrives.
            if (CrewInvoiceList != null)
            {
                CrewInvoiceList.Cleanup();
                CrewInvoiceList = null;
            }

            CrewInvoiceList = new CrewInvoiceSearchCollectionViewModel();
            CrewInvoiceList.SearchRequest = parameter as InvoiceSearchRequest;

            if (CrewInvoiceList != null)
            {
                // A paid-invoice search needs narrowing: with status equal to the paid key value
                // and vessel, supplier, supplier reference, accounting company and voucher number
                // all blank, the user is alerted and the new list stays unloaded. For example, the
                // same search with a voucher number filled in loads normally, and any other status
                // skips this check.
                if (CrewInvoiceList.SearchRequest.InvoiceStatusCodeId == EnumsHelper.GetKeyValue(InvoiceStatus.INVOICE_PAID) &&
                    string.IsNullOrWhiteSpace(CrewInvoiceList.SearchRequest.VesselId) &&
                    string.IsNullOrWhiteSpace(CrewInvoiceList.SearchRequest.SupplierId) &&
                    string.IsNullOrWhiteSpace(CrewInvoiceList.SearchRequest.SupplierReferenceNumber) &&
                    string.IsNullOrWhiteSpace(CrewInvoiceList.SearchRequest.AccountingCompanyId) &&
                    string.IsNullOrWhiteSpace(CrewInvoiceList.SearchRequest.VoucherNumber))
                {
                    base.VMService.DialogService.Alert("Please select the vessel or supplier to search on \"invoice paid\"");
                }
                else
                {
                    CrewInvoiceList.Refresh();
                }
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Shows the invoice details.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void ShowInvoiceDetails(object selectedItem)
        {
            // Only scroll items of crew search responses are handled; any other parameter, or an
            // item without an entity, makes the command do nothing.
            if (selectedItem is BaseScrollItem<CrewInvoiceSearchResponseViewModel>)
            {
                var confirmationSearchResponse = selectedItem as BaseScrollItem<CrewInvoiceSearchResponseViewModel>;

                if (confirmationSearchResponse != null && confirmationSearchResponse.Entity != null)
                {
                    // Rows whose source type matches the crew payment key open the crew invoice
                    // detail dialog, and every other source type opens the general invoice dialog;
                    // both get the row's accounting company, voucher number and invoice header id.
                    if (confirmationSearchResponse.Entity.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.CrewPayment))
                        {
                            base.VMService.ModuleNavigationService.AccountsPayable.NavigateCrewInvoiceDetailDialogView(
                            this.NavigationContext
                            , confirmationSearchResponse.Entity.AccountingCompanyId
                            , confirmationSearchResponse.Entity.VoucherNumber
                            , confirmationSearchResponse.Entity.InvoiceHeaderId);
                    }
                    else
                    {
                        base.VMService.ModuleNavigationService.Common.InvoiceMainDialogView(
                        this.NavigationContext
                        , confirmationSearchResponse.Entity.AccountingCompanyId
                        , confirmationSearchResponse.Entity.VoucherNumber
                        , confirmationSearchResponse.Entity.InvoiceHeaderId);
                    }
                }
            }
        }

        public override void Cleanup()
        {
            if (CrewInvoiceList != null)
            {
                CrewInvoiceList.Cleanup();
                CrewInvoiceList = null;
            }

            // The selection is nulled through its setter while OnSelectedInvoiceChanged is still
            // assigned, so a subscriber hears of the null selection before the callback is cleared
            // below.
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

        #endregion Public Methods
    }
}

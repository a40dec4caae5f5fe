/*
 * Drives a tab that lists purchase-ledger invoices for the accounting company chosen in a parent
 * menu, or, for the pending-comparator status, a separate invoice-comparator list. Refresh takes
 * the menu item, fetches the company and its payable settings in parallel, builds a search request
 * with defaults and runs the search command. Search discards both result lists and builds
 * whichever one the chosen status needs. Commands bound by the view download documents, open
 * orders, clear grid filters, toggle optional columns and export the active grid to a spreadsheet
 * once all its pages are loaded. A messenger token lets other code re-run Search, and Cleanup
 * unregisters it and releases the held objects.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.IO;
using System.Diagnostics;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated.Invoices
{
    /// <summary>
    /// Tab view model keyed by a UserMenuItemViewModel; busy counting, cancellation-token handling
    /// and the navigation context used to build the child list view models are inherited rather
    /// than defined here.
    /// </summary>
    public class VesPurchaseLedgerConsInvoicesTabViewModel : TabItemViewModel<UserMenuItemViewModel>
    {
        #region DataMembers

        /// <summary>
        /// Payable settings for the current company, set by
        /// GetVesselManagemenetDetailsForSelectedMenu; only its FunctionalCurrency is read in this
        /// class.
        /// </summary>
        AccountsPayableAccountingCompanyPreview _baseParameter;

        /// <summary>
        /// Filter summary rebuilt by SetSubHeaderText just before each export and read once for the
        /// spreadsheet header.
        /// </summary>
        private string _exportSubHeaderText;

        private UserMenuItemViewModel _selectedParentVessel;
        private AccCompanyDetail _accountingCompany;
        private string _accountingCompanyId;
        private string _functionalCurrency;

        private PurchaseLedgerConsSearchRequestViewModel _searchRequest;
        private PurchaseLedgerConsCollectionViewModel _purchaseLedgerInvoiceList;
        private bool _isSelectedVoucherPosted;

        private bool _isInvoiceComparatorSelected;
        private InvoiceComparatorConsCollectionViewModel _invoiceComparatorList;

        private bool _isAdditionalDocVisible;
        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;

        private bool _isAccountVisible;
        private bool _isDescriptionVisible;
        private bool _isPromisedDateVisible;

        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand<PurchaseLedgerConsWrapperViewModel> _downloadInvoiceNonPODocumentCommand;
        private RelayCommand<string> _downloadRemittanceAdviceDocumentCommand;
        private RelayCommand<InvoiceComparatorConsWrapperViewModel> _navigateToOrderCommand;
        private RelayCommand<InvoiceComparatorConsWrapperViewModel> _downloadInvoiceDocumentCommand;

        private RelayCommand<VGridView> _clearComparatorInvFilterCommand;
        private RelayCommand<VGridView> _exportCommand;

        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        #endregion

        #region Getter/Setter
        public UserMenuItemViewModel SelectedParentVessel
        {
            get {
                return _selectedParentVessel;
            }
            set { Set(() => SelectedParentVessel, ref _selectedParentVessel, value); }
        }

        public AccCompanyDetail AccountingCompany
        {
            get { return _accountingCompany; }
            set { Set(() => AccountingCompany, ref _accountingCompany, value); }
        }

        public string AccountingCompanyId {
            get {
                return _accountingCompanyId;
            }
            set {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }

        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        public PurchaseLedgerConsSearchRequestViewModel SearchRequest
        {
            get {
                return _searchRequest;
            }
            set {
                Set(() => SearchRequest, ref _searchRequest, value);
            }
        }

        public PurchaseLedgerConsCollectionViewModel PurchaseLedgerInvoiceList
        {
            get { return _purchaseLedgerInvoiceList; }
            set { Set(() => PurchaseLedgerInvoiceList, ref _purchaseLedgerInvoiceList, value); }
        }

        public bool IsSelectedVoucherPosted
        {
            get {
                return _isSelectedVoucherPosted;
            }
            set {
                Set(() => IsSelectedVoucherPosted, ref _isSelectedVoucherPosted, value);
            }
        }

        public bool IsInvoiceComparatorSelected
        {
            get { return _isInvoiceComparatorSelected; }
            set { Set(() => IsInvoiceComparatorSelected, ref _isInvoiceComparatorSelected, value); }
        }

        public InvoiceComparatorConsCollectionViewModel InvoiceComparatorList
        {
            get { return _invoiceComparatorList; }
            set { Set(() => InvoiceComparatorList, ref _invoiceComparatorList, value); }
        }

        public bool IsAdditionalDocVisible {
            get {
                return _isAdditionalDocVisible;
            }
            set {
                Set(() => IsAdditionalDocVisible, ref _isAdditionalDocVisible, value);
            }
        }

        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper {
            get {
                return _additionalColumnsWrapper;
            }
            set {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        public bool IsAccountVisible {
            get {
                return _isAccountVisible;
            }
            set {
                Set(() => IsAccountVisible, ref _isAccountVisible, value);
            }
        }

        public bool IsDescriptionVisible {
            get {
                return _isDescriptionVisible;
            }
            set {
                Set(() => IsDescriptionVisible, ref _isDescriptionVisible, value);
            }
        }

        public bool IsPromisedDateVisible {
            get {
                return _isPromisedDateVisible;
            }
            set {
                Set(() => IsPromisedDateVisible, ref _isPromisedDateVisible, value);
            }
        }
        #endregion

        #region RelayCommand
        /// <summary>
        /// Relay commands for invoking the button click events of search
        /// </summary>
        public RelayCommand SearchCommand
        {
            // Built on first access with CanSearch as its guard; each new search request is given
            // RaiseCanSearchCommandExecute so that edits to its fields make the button re-check
            // that guard.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        /// <summary>
        /// Relay commands for invoking the button click events of clear
        /// </summary>
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        /// <summary>
        /// Relay commands for invoking the button click events of clear filter
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters)); }
        }

        /// <summary>
        /// Relay commands for invoking the button click events of download non po document
        /// </summary>
        public RelayCommand<PurchaseLedgerConsWrapperViewModel> DownloadInvoiceNonPODocumentCommand
        {
            get { return _downloadInvoiceNonPODocumentCommand ?? (_downloadInvoiceNonPODocumentCommand = new RelayCommand<PurchaseLedgerConsWrapperViewModel>(DownloadInvoiceNonPODocument)); }
        }

        /// <summary>
        /// Relay commands for invoking the button click events of download remittance advice document
        /// </summary>
        public RelayCommand<string> DownloadRemittanceAdviceDocumentCommand {
            get { return _downloadRemittanceAdviceDocumentCommand ?? (_downloadRemittanceAdviceDocumentCommand = new RelayCommand<string>(DownloadRemittanceAdviceDocument)); }
        }

        /// <summary>
        /// Relay commands for invoking the navigation order
        /// </summary>
        public RelayCommand<InvoiceComparatorConsWrapperViewModel> NavigateToOrderCommand
        {
            get { return _navigateToOrderCommand ?? (_navigateToOrderCommand = new RelayCommand<InvoiceComparatorConsWrapperViewModel>(NavigateOrder)); }
        }

        /// <summary>
        /// Relay commands for invoking the button click events of download invoice document
        /// </summary>
        public RelayCommand<InvoiceComparatorConsWrapperViewModel> DownloadInvoiceDocumentCommand {
            get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<InvoiceComparatorConsWrapperViewModel>(DownloadInvoiceDocument)); }
        }

        /// <summary>
        /// Relay commands for invoking the button click events of clear comparator invoice filter
        /// </summary>
        public RelayCommand<VGridView> ClearComparatorInvFilterCommand {
            get { return _clearComparatorInvFilterCommand ?? (_clearComparatorInvFilterCommand = new RelayCommand<VGridView>(ClearComparatorInvFilters)); }
        }

        /// <summary>
        /// Relay commands for invoking the button click events of export
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportInvoiceList)); }
        }

        /// <summary>
        /// Relay commands for invoking the button click events of column check/uncheck
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            // Receives the toggled column wrapper typed as object; SetSelectedColumnsNumber
            // ignores anything that is not a PurchaseLedgerListAdditionalColumnsWrapper.
            get { return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber)); }
        }
        #endregion

        public VesPurchaseLedgerConsInvoicesTabViewModel(INavigationContext context)
            : base(context, ConstantValues.VesPurLedgerConsInvoicesTabViewTitle, false)
        {
            // IsInvoiceComparatorSelected is still false at this point, so this flag starts out
            // equal to the security-key permission; Search recomputes it for each status.
            IsAdditionalDocVisible = !IsInvoiceComparatorSelected && VMService.ModuleService.GetSecurityKey("Ledger", "5DECEE6D-BE88-4EB7-B691-CC138FDAB19C").Permission;

            //Messenger
            Messenger.Default.Register<string>(this, "RefreshVesselPurchaseLedgerToken", RefreshDetails);

            // Only the None and Description values of the enum become column choices, each
            // starting unselected; SetSelectedColumnsNumber keeps the selected count and the
            // column flags in step with these wrappers.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(EnumsHelper.GetValues<PurchaseLedgerListAdditionalColumnsEnum>().Where(x => x == PurchaseLedgerListAdditionalColumnsEnum.None || x == PurchaseLedgerListAdditionalColumnsEnum.Description).Select(x => new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());
        }

        #region Methods
        /// <summary>
        /// Declared async void, so the caller regains control at the first await. When an item is
        /// loaded, base.Refresh runs only after both fetches have finished and the search has
        /// started. When the item is skipped, base.Refresh runs at once.
        /// </summary>
        public override async void Refresh(UserMenuItemViewModel parameter)
        {
            SelectedParentVessel = parameter;

            // A null item, or one whose display text is "Parent Company", loads nothing and leaves
            // the previous request and lists untouched.
            if (SelectedParentVessel != null && SelectedParentVessel.DisplayText != "Parent Company")
            {
                if (SelectedParentVessel != null && !string.IsNullOrWhiteSpace(SelectedParentVessel.Identifier))
                {
                    AccountingCompanyId = SelectedParentVessel.Identifier;

                    // The current token is replaced before loading. The three download handlers
                    // use the same pair of calls, so all of them share the one current token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    // Both fetches run together and each one swallows cancellation. This await can
                    // therefore finish with AccountingCompany and FunctionalCurrency still holding
                    // the previous company's values.
                    await Task.WhenAll(GetAccountingCompanyAsync(AccountingCompanyId, token),
                                                 GetVesselManagemenetDetailsForSelectedMenu(AccountingCompanyId, token));

                    // ChhId is read only when company details came back; otherwise the new request
                    // gets a null chart header id.
                    string chartHeaderId = AccountingCompany != null ? AccountingCompany.ChhId : null;
                    // RaiseCanSearchCommandExecute is passed as a callback so the new request can
                    // make the search command re-check CanSearch.
                    SearchRequest = new PurchaseLedgerConsSearchRequestViewModel(NavigationContext, AccountingCompanyId, chartHeaderId, RaiseCanSearchCommandExecute, true);
                    if (SearchRequest != null)
                    {
                        // Defaults are applied before the command runs, because CanSearch reads
                        // the status and date fields from this request.
                        SearchRequest.SetDefaultParameters();
                    }
                    // Going through the command rather than calling Search directly means the
                    // MvvmLight RelayCommand checks CanSearch first. The parameterless command
                    // ignores the argument.
                    SearchCommand.Execute(true);

                }
            }
            base.Refresh(SelectedParentVessel);
        }
        #region Async Calls
        /// <summary>
        /// Loads company details into AccountingCompany. A cancelled call leaves the property at
        /// its prior value, and the finally block keeps AddIsBusy and RemoveIsBusy paired.
        /// </summary>
        private async Task GetAccountingCompanyAsync(string coyId,
                                                         CancellationToken token)
        {
            AddIsBusy();
            try
            {
                AccountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets data for the selected menu item.
        /// </summary>
        private async Task GetVesselManagemenetDetailsForSelectedMenu(string accountingCompanyId, CancellationToken token)
        {
            // Reset before the call so that a cancelled fetch cannot leave the previous company's
            // settings behind in this field.
            _baseParameter = null;
            AddIsBusy();
            try
            {
                _baseParameter = await VMService.DataService.AccountsServiceCoreAPI.GetAccountsPayableAccCompany(new GetAccountsPayableAccCompanyRequest() { AccountingCompanyId = accountingCompanyId }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // FunctionalCurrency changes only when settings arrived; otherwise it keeps the last
            // company's currency.
            if (_baseParameter != null)
            {
                FunctionalCurrency = _baseParameter.FunctionalCurrency;
                // Set already notifies when the value changes; this extra raise also notifies when
                // the new currency equals the old one.
                RaisePropertyChanged(() => FunctionalCurrency);
            }
        }
        #endregion

        /// <summary>
        /// Passed to each new search request so that its edits re-evaluate whether the search
        /// command may run.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            SearchCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Needs a request with a status plus one of three date cases: from/to visible with both
        /// dates set, as-at visible with a date, or neither date field visible. Example: with
        /// from/to visible, as-at hidden and ToDate null, every case fails and the search button is
        /// disabled.
        /// </summary>
        protected bool CanSearch() {
            return SearchRequest != null &&
                SearchRequest.SelectedClientInvoiceStatus != null &&
                ((SearchRequest.AreFromToDatesVisible && SearchRequest.FromDate != null && SearchRequest.ToDate != null) ||
                (SearchRequest.IsAtDateVisible && SearchRequest.AsAtDate != null) || (!SearchRequest.AreFromToDatesVisible && !SearchRequest.IsAtDateVisible));
        }

        /// <summary>
        /// Builds a fresh list view model and search request for the chosen status and starts its
        /// load. Nothing is built when the request or its Entity is missing.
        /// </summary>
        public void Search()
        {
            // Both lists are discarded first, so stale rows disappear even when the request is
            // incomplete or the account-code check below stops the search.
            CleanupPurchaseLedgerInvoiceList();
            CleanupInvoiceComparatorList();

            if (SearchRequest != null && SearchRequest.Entity != null)
            {
                // Only the pending-comparator status switches the tab to the comparator list;
                // every other status uses the ledger list.
                IsInvoiceComparatorSelected = SearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PendingComparator;

                // True for every status except posted vouchers, paid vouchers and disputed.
                IsSelectedVoucherPosted = SearchRequest.SelectedClientInvoiceStatus != InvoiceStatusViewCategory.PostedVoucher &&
                                                    SearchRequest.SelectedClientInvoiceStatus != InvoiceStatusViewCategory.PaidVouchers &&
                                                        SearchRequest.SelectedClientInvoiceStatus != InvoiceStatusViewCategory.Disputed;

                // Additional documents are offered only outside the comparator view, and only with
                // the same permission the constructor checks.
                IsAdditionalDocVisible = !IsInvoiceComparatorSelected && VMService.ModuleService.GetSecurityKey("Ledger", "5DECEE6D-BE88-4EB7-B691-CC138FDAB19C").Permission;

                // The promised-date column is shown only for the batch-vouchers status.
                IsPromisedDateVisible = SearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.BatchVouchers;

                if (IsInvoiceComparatorSelected)
                {
                    InvoiceComparatorList = new InvoiceComparatorConsCollectionViewModel(NavigationContext);
                    // A selected company with a non-blank CoyId narrows the fetch to that one
                    // company. With no selection, the tab's own company id is sent with
                    // IsFetchSingleCoy false. A blank supplier name is sent as an empty string
                    // here but as null in the ledger request.
                    InvoiceComparatorList.SearchRequest = new InvoiceComparatorConsSearchRequest
                    {
                        AccountingCompanyId = SearchRequest.SelectedAccountingCompanyId != null ? SearchRequest.SelectedAccountingCompanyId.CoyId : AccountingCompanyId,
                        IsFetchSingleCoy = SearchRequest.SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SearchRequest.SelectedAccountingCompanyId.CoyId),
                        SupplierName = !string.IsNullOrWhiteSpace(SearchRequest.Entity.SupplierName) ? SearchRequest.Entity.SupplierName : string.Empty
                    };
                    // Assigning the request before Refresh matters, because Refresh loads using
                    // this request.
                    InvoiceComparatorList.Refresh();
                }
                else
                {
                    // The range check runs only when both account codes are filled in.
                    if (!string.IsNullOrWhiteSpace(SearchRequest.Entity.FromAccountCode) && !string.IsNullOrWhiteSpace(SearchRequest.Entity.ToAccountCode))
                    {
                        // Uses culture-sensitive string comparison, not numeric order. Example:
                        // From "2000" with To "1000" compares as 1, so the user is warned, the To
                        // lookup is cleared and no list is built.
                        if (string.Compare(SearchRequest.Entity.FromAccountCode, SearchRequest.Entity.ToAccountCode) == 1)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "To Account Code should be greater than From Account Code.");
                            SearchRequest.ToAccountLookup.SelectedItem = null;
                            // Returning here leaves both lists cleared and null until the next
                            // search.
                            return;
                        }
                    }

                    PurchaseLedgerInvoiceList = new PurchaseLedgerConsCollectionViewModel(NavigationContext);

                    // A missing date falls back to now. Below, only the date part (midnight) is
                    // kept, and each date is sent only when its field is visible; otherwise null
                    // is sent.
                    DateTime asAtDate = SearchRequest.Entity.AsAtDate ?? DateTime.Now;
                    DateTime fromEffectiveDate = SearchRequest.Entity.FromEffectiveDate ?? DateTime.Now;
                    DateTime toEffectiveDate = SearchRequest.Entity.ToEffectiveDate ?? DateTime.Now;

                    // ToAccountCode is sent only when account codes apply, From is filled and To
                    // is filled. Example: To set with From blank sends neither code.
                    PurchaseLedgerInvoiceList.SearchRequest = new PurchaseLedgerInvConsSearchRequest
                    {
                        AccountingCompanyId = SearchRequest.SelectedAccountingCompanyId != null ? SearchRequest.SelectedAccountingCompanyId.CoyId : AccountingCompanyId,
                        IsFetchSingleCoy = SearchRequest.SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SearchRequest.SelectedAccountingCompanyId.CoyId),
                        StatusCategory = SearchRequest.Entity.StatusCategory,
                        AsAtDate = SearchRequest.IsAtDateVisible ? new DateTime(asAtDate.Year, asAtDate.Month, asAtDate.Day) : null,
                        FromEffectiveDate = SearchRequest.AreFromToDatesVisible ? new DateTime(fromEffectiveDate.Year, fromEffectiveDate.Month, fromEffectiveDate.Day) : null,
                        ToEffectiveDate = SearchRequest.AreFromToDatesVisible ? new DateTime(toEffectiveDate.Year, toEffectiveDate.Month, toEffectiveDate.Day) : null,
                        FromAccountCode = (SearchRequest.IsAccountCodeSearchParameterApplicable && !string.IsNullOrWhiteSpace(SearchRequest.Entity.FromAccountCode)) ? SearchRequest.Entity.FromAccountCode : null,
                        ToAccountCode = (SearchRequest.IsAccountCodeSearchParameterApplicable && !string.IsNullOrWhiteSpace(SearchRequest.Entity.FromAccountCode)) ? (!string.IsNullOrWhiteSpace(SearchRequest.Entity.ToAccountCode) ? SearchRequest.Entity.ToAccountCode : null) : null,
                        SupplierName = !string.IsNullOrWhiteSpace(SearchRequest.Entity.SupplierName) ? SearchRequest.Entity.SupplierName : null
                    };
                    PurchaseLedgerInvoiceList.Refresh();
                }
            }
        }

        /// <summary>
        /// Resets the request to its defaults and searches again directly, so the CanSearch guard
        /// is not consulted. SearchRequest must already have been built by Refresh.
        /// </summary>
        private void Clear()
        {
            SearchRequest.SetDefaultParameters();

            Search();
        }

        /// <summary>
        /// Empties and cleans up the ledger list, then clears the backing field rather than the
        /// property, so no change notification fires until Search assigns a new list.
        /// </summary>
        private void CleanupPurchaseLedgerInvoiceList()
        {
            if (_purchaseLedgerInvoiceList != null)
            {
                _purchaseLedgerInvoiceList.Clear();
                _purchaseLedgerInvoiceList.Cleanup();
                _purchaseLedgerInvoiceList = null;
            }
        }
        /// <summary>
        /// Same teardown for the comparator list, which also has CleanupItems called before its own
        /// Cleanup.
        /// </summary>
        private void CleanupInvoiceComparatorList()
        {
            if (_invoiceComparatorList != null)
            {
                _invoiceComparatorList.Clear();
                _invoiceComparatorList.CleanupItems();
                _invoiceComparatorList.Cleanup();
                _invoiceComparatorList = null;
            }
        }

        /// <summary>
        /// Filter notifications are suspended while every column's filters are cleared, so the grid
        /// reacts once on resume rather than once per column. A null grid is ignored.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Fetches a non-PO invoice file by the row's document id, company and voucher number. Busy
        /// is counted for the whole call and released in finally, including on cancellation. A null
        /// row does nothing.
        /// </summary>
        private async void DownloadInvoiceNonPODocument(PurchaseLedgerConsWrapperViewModel selectedDocument)
        {
            if (selectedDocument != null)
            {
                AddIsBusy();
                try
                {
                    string path = string.Empty;

                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();

                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = selectedDocument.Entity.AccountingCompanyID,
                        InhVoucher = selectedDocument.Entity.VoucherNumber
                    }, null, cancelToken);

                    // A blank path means no file was returned, so nothing is opened.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        // The downloaded file opens in the program Windows has for its type.
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Fetches a remittance-advice file by its document id together with a fixed type id, then
        /// opens it. A null or empty id does nothing.
        /// </summary>
        private async void DownloadRemittanceAdviceDocument(string documentId) {
            if (!string.IsNullOrEmpty(documentId))
            {
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();

                    string path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                    {
                        EttId = documentId,
                        EtxId = "GLAS00000020"
                    }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Opens the purchasing order only when the row has both an order number and a company id;
        /// otherwise the click is ignored.
        /// </summary>
        private void NavigateOrder(InvoiceComparatorConsWrapperViewModel selectedDetails) {
            if (selectedDetails != null && selectedDetails.Entity != null && !string.IsNullOrEmpty(selectedDetails.Entity.OrderNumber) && !string.IsNullOrEmpty(selectedDetails.Entity.CoyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedDetails.Entity.OrderNumber, selectedDetails.Entity.CoyId);
            }
        }
        /// <summary>
        /// Looks up the file by the row's EttId and InvoiceDocumentId, unlike the non-PO download,
        /// which uses company and voucher. A blank path opens nothing.
        /// </summary>
        private async void DownloadInvoiceDocument(InvoiceComparatorConsWrapperViewModel invoiceComparatorDetails) {
            if (invoiceComparatorDetails != null)
            {
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();

                    string path = string.Empty;
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = invoiceComparatorDetails.EttId,
                        IndId = invoiceComparatorDetails.InvoiceDocumentId
                    }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        
        /// <summary>
        /// The same filter reset as ClearFilters, bound separately to the comparator grid.
        /// </summary>
        private void ClearComparatorInvFilters(VGridView dataGrid) {
            if (dataGrid != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Export runs only when the active list exists, is not loading, and either has loaded
        /// every page or holds no rows, so a partly paged list is never written out. Otherwise an
        /// error is shown. Both lists export through one method, using the grid the view passes in.
        /// </summary>
        private async void ExportInvoiceList(VGridView gridView) {
            if (IsInvoiceComparatorSelected)
            {
                if (InvoiceComparatorList != null && !InvoiceComparatorList.IsBusy && (InvoiceComparatorList.IsAllPagesLoaded || !InvoiceComparatorList.Any()))
                {
                    await ExportPurchaseLedgerListAsync(gridView);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Please wait for all data to be loaded for Export.");
                    return;
                }
            }
            else
            {
                if (PurchaseLedgerInvoiceList != null && !PurchaseLedgerInvoiceList.IsBusy && (PurchaseLedgerInvoiceList.IsAllPagesLoaded || !PurchaseLedgerInvoiceList.Any()))
                {
                    await ExportPurchaseLedgerListAsync(gridView);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Please wait for all data to be loaded for Export.");
                    return;
                }
            }
        }

        /// <summary>
        /// Writes the grid to an in-memory xlsx workbook, hands it to the document download
        /// service, then reports success and opens the saved file.
        /// </summary>
        private async Task ExportPurchaseLedgerListAsync(VGridView dataGrid) {
            string fileName = string.Empty;

            // The {0} slot receives null, which string.Format writes as empty, so the name has a
            // double underscore. Slashes and backslashes in the short date become dashes, and the
            // time is appended unpadded: 9:05:07 gives "9-5-7".
            if (IsInvoiceComparatorSelected)
                fileName = string.Format("PurchaseLedger_InvoiceComparator_{0}_{1}", null, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")) + " " + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second;
            else
                fileName = string.Format("PurchaseLedger_{0}_{1}", null, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")) + " " + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second;

            // Subheader Text

            SetSubHeaderText();

            // Header Text
            string header = string.Format("PURCHASE LEDGER  \n {0}", _exportSubHeaderText);

            // GridView Export
            XlsxFormatProvider formatProvider = new XlsxFormatProvider();
            // Held in memory and passed to the download service as the response's ByteStream,
            // which is why the rewind below is needed.
            Stream stream = new MemoryStream();
            // The last argument is false for the comparator grid and true for the ledger grid. The
            // header puts the filter summary on its second line.
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, IsInvoiceComparatorSelected ? false : true);
            formatProvider.Export(workbook, stream);
            // To ensure that the stream is read from the correct position.
            stream.Seek(0, SeekOrigin.Begin);
            // export file name with export extension (it is usually .xlsx and Excel file type)
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // Busy is counted only around the save, and released even when it fails.
            AddIsBusy();

            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }
            // Success is announced and the file opened only when the service returns a path.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data Exported Successfully.");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Builds the export filter summary from the current request, with six spaces between
        /// segments. If there is no request or Entity, the previous summary is kept.
        /// </summary>
        private void SetSubHeaderText() {
            if (SearchRequest != null && SearchRequest.Entity != null)
            {
                if (IsInvoiceComparatorSelected)
                {
                    // The comparator summary shows only the supplier name, because that is the
                    // only filter that search sends.
                    _exportSubHeaderText = "Supplier Name - " + (SearchRequest.Entity.SupplierName) + "      ";
                }
                else
                {
                    _exportSubHeaderText = "Status - " + (SearchRequest.Entity.StatusCategory) + "      ";
                    // Each date segment appears only when its field is visible. A visible but
                    // empty date gives the label with no value. Dates are formatted as two-digit
                    // day, short month name and four-digit year.
                    _exportSubHeaderText += (SearchRequest.IsAtDateVisible ? ("As At Date - " + (SearchRequest.Entity.AsAtDate != null ? SearchRequest.Entity.AsAtDate.Value.Date.ToString("dd MMM yyyy") : "")) + "      " : "");
                    _exportSubHeaderText += (SearchRequest.AreFromToDatesVisible ? ("From Date - " + (SearchRequest.Entity.FromEffectiveDate != null ? SearchRequest.Entity.FromEffectiveDate.Value.Date.ToString("dd MMM yyyy") : "")) + "      " : "");
                    _exportSubHeaderText += (SearchRequest.AreFromToDatesVisible ? ("To Date - " + (SearchRequest.Entity.ToEffectiveDate != null ? SearchRequest.Entity.ToEffectiveDate.Value.Date.ToString("dd MMM yyyy") : "")) + "      " : "");
                    _exportSubHeaderText += ("Supplier Name - " + (SearchRequest.Entity.SupplierName)) + "      ";
                    // The account segment shows the display text of HavingAccountLookup's selected
                    // item, or nothing after the label when no item is selected. Unlike the other
                    // segments, it has no trailing spacer.
                    _exportSubHeaderText += (SearchRequest.IsAccountCodeSearchParameterApplicable ? ("Account Code - " + (SearchRequest.IsAccountCodeSearchParameterApplicable && SearchRequest.HavingAccountLookup != null && SearchRequest.HavingAccountLookup.SelectedItem != null ? SearchRequest.HavingAccountLookup.SelectedItem.ChartAccountDisplay : "")) : "");
                }
            }
        }

        /// <summary>
        /// The messenger payload is ignored; any message on the token re-runs Search with the
        /// current request, bypassing CanSearch.
        /// </summary>
        private void RefreshDetails(string parameter)
        {
            Search();
        }

        /// <summary>
        /// Recounts the selected wrappers on every toggle, then maps the toggled wrapper to its
        /// column-visibility flag. Nothing happens until a search request exists.
        /// </summary>
        public void SetSelectedColumnsNumber(object item)
        {
            var wrapper = item as PurchaseLedgerListAdditionalColumnsWrapper;

            if (SearchRequest != null && AdditionalColumnsWrapper != null && wrapper != null)
            {
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                // An as-cast to the nullable enum yields null for any other type, so the
                // comparison is false instead of throwing.
                if (wrapper.AdditionalColumn as PurchaseLedgerListAdditionalColumnsEnum? == PurchaseLedgerListAdditionalColumnsEnum.Account) {
                    IsAccountVisible = wrapper.IsSelected;
                }
                else if (wrapper.AdditionalColumn as PurchaseLedgerListAdditionalColumnsEnum? == PurchaseLedgerListAdditionalColumnsEnum.Description) {
                    IsDescriptionVisible = wrapper.IsSelected;
                }
            }
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Releases the vessel item, search request and both lists, and drops the company
        /// reference. The lazily built commands are then nulled, so any later access creates new
        /// ones. Finally the messenger registration is removed and the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if(_selectedParentVessel != null)
            {
                _selectedParentVessel.Cleanup();
                _selectedParentVessel = null;
            }
            if (_searchRequest != null) {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            if (_accountingCompany != null) {
                _accountingCompany = null;
            }

            CleanupPurchaseLedgerInvoiceList();
            CleanupInvoiceComparatorList();

            _searchCommand = null;
            _clearCommand = null;

            _clearFilterCommand = null;
            _downloadInvoiceNonPODocumentCommand = null;
            _downloadInvoiceDocumentCommand = null;
            _downloadRemittanceAdviceDocumentCommand = null;
            _navigateToOrderCommand = null;

            _clearComparatorInvFilterCommand = null;

            _exportCommand = null;

            _additionalColumnCheckUncheckedCommand = null;

            // Must match the constructor's registration, token included, so that no later refresh
            // message reaches this view model.
            Messenger.Default.Unregister<string>(this, "RefreshVesselPurchaseLedgerToken", RefreshDetails);

            base.Cleanup();
        }
        #endregion
    }
}

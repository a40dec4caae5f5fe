/*
 * Drives the sales ledger tab: Refresh takes an accounting company ledger, builds a fresh search
 * request view model with default parameters and runs a search. Search copies the user's criteria
 * into the invoice list's own search request, creating that list on first use, and asks the list
 * to refresh. Ticking or unticking an additional column recounts the selections, turns them into
 * fetch flags on the list's request and searches again so the new columns are loaded. A row's
 * invoice document can be downloaded asynchronously and opened. Cleanup tears down the search
 * request, column wrappers, invoice list and cached commands, then the base tab.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Invoices;
using DownloadInvoiceDocument = EvraTo.Contracts.Custom.Accounts.DownloadInvoiceDocument;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger
{
    public class SalesLedgerTabViewModel : TabItemViewModel
    {
        #region Fields

        private string _functionalCurrency;
        private DateTime? _salesLedgerCutoffDate;
        private SalesLedgerSearchRequestViewModel _salesLedgerSearchRequest;
        private SalesLedgerListViewModel _salesLedgerInvoiceList;

        private string _exportFileName;

        /// <summary>
        /// One wrapper per SalesLedgerListAdditionalColumnsEnum value, built in the constructor
        /// with none selected; which wrappers are selected decides which extra columns the invoice
        /// search asks for.
        /// </summary>
        private SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        #endregion Fields

        #region Properties

        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set
            {
                Set(() => FunctionalCurrency, ref _functionalCurrency, value);
            }
        }

        public DateTime? SalesLedgerCutoffDate
        {
            get { return _salesLedgerCutoffDate; }
            set
            {
                Set(() => SalesLedgerCutoffDate, ref _salesLedgerCutoffDate, value);
            }
        }

        public SalesLedgerSearchRequestViewModel SalesLedgerSearchRequest
        {
            get { return _salesLedgerSearchRequest; }
            set
            {
                Set(() => SalesLedgerSearchRequest, ref _salesLedgerSearchRequest, value);
            }
        }

        public SalesLedgerListViewModel SalesLedgerInvoiceList
        {
            get { return _salesLedgerInvoiceList; }
            set
            {
                Set(() => SalesLedgerInvoiceList, ref _salesLedgerInvoiceList, value);
            }
        }

        /// <summary>
        /// Set by Refresh to the company id, the text "_Sales Ledger_" and today's short date.
        /// </summary>
        public string ExportFileName
        {
            get { return _exportFileName; }
            set => Set(() => ExportFileName, ref _exportFileName, value);
        }

        public SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set => Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
        }
        #endregion Properties

        #region Commands

        /// <summary>
        /// Each command is created on first get and cached; CleanupInvoiceList and Cleanup null the
        /// cached fields, so a later get builds a new command.
        /// </summary>
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        private RelayCommand<SalesLedgerDetailsViewModel> _downloadInvoiceDocumentCommand;

        public RelayCommand<SalesLedgerDetailsViewModel> DownloadInvoiceDocumentCommand
        {
            get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<SalesLedgerDetailsViewModel>(DownloadInvoiceDocument)); }
        }

        private RelayCommand _additionalColumnCheckUnchecked;

        /// <summary>
        /// Bound to checking or unchecking an additional column; SetSelectedColumnsNumber recounts
        /// the selections, applies them and searches again.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked =
                            new RelayCommand(SetSelectedColumnsNumber)); }
        }
        #endregion Commands

        #region Constructors

        /// <summary>
        /// At this point SalesLedgerSearchRequest is still null, so SetSelectedColumnsNumber's
        /// guard skips its work until Refresh has created the request.
        /// </summary>
        public SalesLedgerTabViewModel(INavigationContext context)
            : base(context, "SALES LEDGER", false)
        {
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper>(
                EnumsHelper.GetValues<SalesLedgerListAdditionalColumnsEnum>().Select(x => new SalesLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = x
                }).ToList());

            SetSelectedColumnsNumber();
        }

        /// <summary>
        /// Outside design mode this constructor leaves everything unset; in design mode it fills a
        /// sample search request and searches, and since AdditionalColumnsWrapper stays null here,
        /// SetColumnVisibility sets all three fetch flags to false.
        /// </summary>
        public SalesLedgerTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
                SalesLedgerSearchRequest = new SalesLedgerSearchRequestViewModel(Common.Services.Default.NavigationContext.DesignContext(), "tqah", "ch00000001", null);
                SalesLedgerSearchRequest.SelectedClientInvoiceStatus = SalesLedgerSearchRequest.ClientInvoiceStatusList.FirstOrDefault();
                SalesLedgerSearchRequest.Entity.FromEffectiveDate = DateTime.Now;
                SalesLedgerSearchRequest.Entity.ToEffectiveDate = DateTime.Now.AddDays(100);
                SalesLedgerSearchRequest.HavingAccountLookup = new Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel(Common.Services.Default.NavigationContext.DesignContext(),
                    null,
                    "LEDGER");
                Search();
            }
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Needs both the search request and the column wrappers; for example, ticking two of the
        /// three columns sets SelectedItemCount to 2, then the flags are copied and the list is
        /// searched again so it fetches the newly chosen columns.
        /// </summary>
        public void SetSelectedColumnsNumber()
        {
            if (SalesLedgerSearchRequest != null && AdditionalColumnsWrapper != null)
            {
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                SetColumnVisibility();
                Search();
            }
        }

        /// <summary>
        /// Runs only when CanSearch holds and the request validates; the invoice list and its
        /// request are built once, on the first successful search, which is also when the column
        /// flags are first applied.
        /// </summary>
        public void Search()
        {
            if (CanSearch() && SalesLedgerSearchRequest.Validate())
            {
                if (SalesLedgerInvoiceList == null)
                {
                    SalesLedgerInvoiceList = new SalesLedgerListViewModel(NavigationContext);
                    SalesLedgerInvoiceList.SearchRequest = new SalesLedgerInvoiceSearchRequestViewModel(new DataServices.Shared.Contracts.Accounts.SalesLedgerInvoiceSearchRequest(), NavigationContext);
                    SetColumnVisibility();
                }

                // Criteria are copied onto the list's request on every search, so the list always
                // reflects the request's current state rather than what it held when the list was
                // built.
                SalesLedgerInvoiceList.SearchRequest.StatusCategory = SalesLedgerSearchRequest.Entity.StatusCategory;
                SalesLedgerInvoiceList.SearchRequest.AccountingCompanyId = SalesLedgerSearchRequest.Entity.AccountingCompanyId;
                SalesLedgerInvoiceList.SearchRequest.AccountCode = SalesLedgerSearchRequest.Entity.AccountCode;

                // Criteria whose inputs are hidden are sent as null even if the entity still holds
                // a value; for example, with IsAtDateVisible false a stored AsAtDate is not sent.
                SalesLedgerInvoiceList.SearchRequest.AsAtDate = SalesLedgerSearchRequest.IsAtDateVisible ? SalesLedgerSearchRequest.Entity.AsAtDate : null;
                SalesLedgerInvoiceList.SearchRequest.FromEffectiveDate = SalesLedgerSearchRequest.AreFromToDatesVisible ? SalesLedgerSearchRequest.Entity.FromEffectiveDate : null;
                SalesLedgerInvoiceList.SearchRequest.ToEffectiveDate = SalesLedgerSearchRequest.AreFromToDatesVisible ? SalesLedgerSearchRequest.Entity.ToEffectiveDate : null;
                SalesLedgerInvoiceList.SearchRequest.ReceiptCurrencyId = SalesLedgerSearchRequest.IsReceiptCurrencyVisible ? SalesLedgerSearchRequest.Entity.ReceiptCurrencyId : null;
                SalesLedgerInvoiceList.SearchRequest.ReceiptBankAccount = SalesLedgerSearchRequest.IsReceiptBankLookupVisible ? SalesLedgerSearchRequest.Entity.ReceiptBankAccount : null;

                SalesLedgerInvoiceList.Refresh();
            }
        }

        /// <summary>
        /// Searching needs a search request and a chosen client invoice status; with no status
        /// selected nothing is searched.
        /// </summary>
        protected bool CanSearch()
        {
            return SalesLedgerSearchRequest != null
                && SalesLedgerSearchRequest.SelectedClientInvoiceStatus.HasValue;
        }

        /// <summary>
        /// Starts the download and returns at once; the returned task is kept only in a local
        /// variable.
        /// </summary>
        private void DownloadInvoiceDocument(SalesLedgerDetailsViewModel selectedDocument)
        {
            var result = GetInvoiceDocument(selectedDocument);
        }

        /// <summary>
        /// Does nothing when there is no row or the row has no entity; otherwise it raises the busy
        /// state for the length of the call.
        /// </summary>
        private async System.Threading.Tasks.Task GetInvoiceDocument(SalesLedgerDetailsViewModel selectedDocument)
        {
            if (selectedDocument != null && selectedDocument.Entity != null)
            {
                AddIsBusy();

                try
                {
                    // The current cancellation token is released and replaced before the call, and
                    // the new token is handed to the download.
                    ReleaseCurrentCancelationToken();
                    System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();

                    // The request identifies the invoice by the row's accounting company id and
                    // voucher number; the service returns a local path, or empty when there is
                    // nothing to open.
                    var downloadPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new Common.Model.DocumentAPI.DownloadInvoiceDocumentRequest()
                    {
                        CoyId = selectedDocument.Entity.AccountingCompanyId,
                        InhVoucher = selectedDocument.Entity.VoucherNumber
                    }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(downloadPath))
                    {
                        // Process.Start with a file path opens it with the shell's default handler
                        // for that file type.
                        System.Diagnostics.Process.Start(downloadPath);
                    }
                }
                catch (OperationCanceledException)
                {

                }

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Restores the request's default parameters and searches again; with no search request
        /// yet, nothing happens.
        /// </summary>
        private void Clear()
        {
            if (SalesLedgerSearchRequest != null)
            {
                SalesLedgerSearchRequest.SetDefaultParameters();
                // Search takes no argument, so the value passed to Execute does not change the
                // search.
                SearchCommand.Execute(true);
            }
        }

        /// <summary>
        /// Passed to the search request view model in Refresh as its callback to refresh whether
        /// SearchCommand can run.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            SearchCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Empties the current invoice list, if any, without discarding the list itself.
        /// </summary>
        private void Reset()
        {
            if (SalesLedgerInvoiceList != null)
            {
                SalesLedgerInvoiceList.Clear();
            }
        }

        /// <summary>
        /// A null parameter only clears the list; a non-null parameter must be an
        /// AccountingCompanyLedgerViewModel, or the cast throws.
        /// </summary>
        public override void Refresh(object parameter)
        {
            Reset();

            if (parameter != null)
            {
                AccountingCompanyLedgerViewModel accountingCompanyLedger = (AccountingCompanyLedgerViewModel)parameter;


                // With no entity or no company id, the tab keeps its earlier search request and
                // the list stays cleared.
                if (accountingCompanyLedger.Entity != null && accountingCompanyLedger.Entity.AccountingCompanyId != null)
                {
                    // Slashes and backslashes from the short date are turned into hyphens, so the
                    // name holds no path separators whatever the culture's date format.
                    ExportFileName = string.Format("{0}_Sales Ledger_{1}",
                        accountingCompanyLedger.Entity.AccountingCompanyId,
                        DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));

                    // A new search request is built for each refresh, for the given company and
                    // chart header, with RaiseCanSearchCommandExecute as its callback.
                    SalesLedgerSearchRequest = new SalesLedgerSearchRequestViewModel(NavigationContext,
                        accountingCompanyLedger.Entity.AccountingCompanyId,
                        accountingCompanyLedger.ChartHeaderId,
                        RaiseCanSearchCommandExecute);

                    // Defaults are applied first and the account lookup is cleared afterwards, so
                    // the search below runs on default criteria with no account chosen.
                    SalesLedgerSearchRequest.SetDefaultParameters();
                    if (SalesLedgerSearchRequest.HavingAccountLookup != null)
                    {
                        SalesLedgerSearchRequest.HavingAccountLookup.Clear();
                    }

                    ReleaseCurrentCancelationToken();
                    System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
                    SearchCommand.Execute(true);
                }
            }
        }

        private void SetColumnVisibility()
        {
            // Nothing is applied until Search has created the list; Search applies it then.
            if (SalesLedgerInvoiceList == null)
            {
                return;
            }

            // Only the ManagementOffice, Owner and Description entries map to fetch flags; any
            // other enum value is passed over.
            if (AdditionalColumnsWrapper != null && AdditionalColumnsWrapper.Any() && SalesLedgerInvoiceList.SearchRequest != null)
            {
                foreach (var wrapper in AdditionalColumnsWrapper)
                {
                    if (wrapper.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.ManagementOffice)
                    {
                        SalesLedgerInvoiceList.SearchRequest.FetchManagementOffice = wrapper.IsSelected;
                    }
                    else if (wrapper.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.Owner)
                    {
                        SalesLedgerInvoiceList.SearchRequest.FetchOwner = wrapper.IsSelected;
                    }
                    else if (wrapper.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.Description)
                    {
                        SalesLedgerInvoiceList.SearchRequest.FetchDescription = wrapper.IsSelected;
                    }
                }
            }
            else
            {
                // With no wrappers, or with an empty collection, none of the extra columns is
                // fetched.
                SalesLedgerInvoiceList.SearchRequest.FetchManagementOffice = false;
                SalesLedgerInvoiceList.SearchRequest.FetchOwner = false;
                SalesLedgerInvoiceList.SearchRequest.FetchDescription = false;
            }
        }

        /// <summary>
        /// Each part is cleaned up and then its field is nulled; the invoice list and remaining
        /// commands go next, and the base tab is cleaned up last.
        /// </summary>
        public override void Cleanup()
        {
            if(SalesLedgerSearchRequest!=null)
            {
                SalesLedgerSearchRequest.Cleanup();
                SalesLedgerSearchRequest = null;
            }

            if(_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            // Nulling the cached command means a later get of AdditionalColumnCheckUnchecked
            // builds a new one.
            _additionalColumnCheckUnchecked = null;

            CleanupInvoiceList();
            base.Cleanup();
        }

        /// <summary>
        /// The list is emptied, its items cleaned up and then the list itself cleaned up before the
        /// field is dropped; the next Search would build a new list.
        /// </summary>
        private void CleanupInvoiceList()
        {
            if(_salesLedgerInvoiceList!=null)
            {
                _salesLedgerInvoiceList.Clear();
                _salesLedgerInvoiceList.CleanupItems();
                _salesLedgerInvoiceList.Cleanup();
                _salesLedgerInvoiceList = null;
            }

            if(_searchCommand!=null)
            {
                _searchCommand = null;
            }

            if (_clearCommand!= null)
            {
                _clearCommand = null;
            }

            if (_downloadInvoiceDocumentCommand!= null)
            {
                _downloadInvoiceDocumentCommand = null;
            }
        }
        #endregion Methods
    }
}

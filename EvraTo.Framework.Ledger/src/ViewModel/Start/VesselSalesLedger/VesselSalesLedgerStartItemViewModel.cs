/*
 * Backs a vessel sales ledger screen: it holds the search criteria for one accounting company,
 * turns them into an invoice list request, and exports the rows of an attached grid to an Excel
 * workbook. Refresh takes an AccountingCompanyPreviewWrapperViewModel, builds a fresh search
 * request, loads the company's additional info (AccountingCompanyId, VesselName) and then runs a
 * search through Clear. Each Search tears down the previous invoice list and builds a new one,
 * copying only the filters whose inputs are visible plus the column fetch flags set by
 * SetColumnVisibility. A grid attached through the static DataGrid attached property is shared by
 * all instances, and ClearFilters and the export act on it. Export switches the thread culture to
 * the grid's language, builds a workbook with a two-row title, a header row and the data rows,
 * hands the bytes to the document service and opens the resulting path.
 */
#pragma warning disable CS0168
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.VesselQuickLinks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common.Module;
using System.Diagnostics;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using System.Globalization;
using System.IO;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedger
{

    public class VesselSalesLedgerStartItemViewModel : DetailViewModel
    {
        #region Private properties
        /// <summary>
        /// Rows that AddDataRows sizes beyond the item count: the two merged title rows plus the
        /// header row. With 5 items its height loop runs j = 0..7.
        /// </summary>
        private const int MIN_NUMBER_OF_ROWS = 3;
        private bool _isNavigateVesselDetailsVisible;
        private DateTime? _salesLedgerCutOffDate;
        /// <summary>
        /// Filled from the loaded company detail; GetLineDetailsList needs it and the export file
        /// name includes it.
        /// </summary>
        private string _accountingCompanyId;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        private string _vesselName;
        private bool _headerIsVisible;
        private string _headerTitle;
        private string _functionalCurrency;
        private string _chartHeaderId;
        private DateTime? _salesLedgerCutoffDate;
        private VesselSalesLedgerSearchRequestViewModel _salesLedgerSearchRequest;
        private VesselSalesLedgerListViewModel _salesLedgerInvoiceList;
        private string _exportFileName;
        private SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        /// <summary>
        /// Culture that SetCulture replaced on the current thread; RestoreCulture puts it back and
        /// resets this to null, so null means there is nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;
        #endregion

        #region Public properties
        /// <summary>
        /// Set by CheckIfModuleIsAssigned during Initialise.
        /// </summary>
        public bool IsNavigateVesselDetailsVisible
        {
            get { return _isNavigateVesselDetailsVisible; }
            set { Set(() => IsNavigateVesselDetailsVisible,  ref _isNavigateVesselDetailsVisible, value);}
        }
        public DateTime? SalesLedgerCutOffDate
        {
            get { return _salesLedgerCutOffDate; }
            set { Set(() => SalesLedgerCutOffDate, ref _salesLedgerCutOffDate, value); }
        }
        public string AccountingCompanyId 
        { 
            get { return _accountingCompanyId; } 
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); } 
        }
        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get { return _accountingCompanyDetail; }
            set { Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value); }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
        public bool HeaderIsVisible
        {
            get { return _headerIsVisible; }
            set { Set(() => HeaderIsVisible, ref _headerIsVisible, value); }
        }
        public string HeaderTitle
        {
            get { return _headerTitle; }
            set { Set(() => HeaderTitle, ref _headerTitle, value); }
        }
        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        /// <summary>
        /// Assigned directly rather than through Set, so bindings get no change notification when
        /// this value changes.
        /// </summary>
        public string ChartHeaderId
        {
            get { return _chartHeaderId; }
            set
            {
                _chartHeaderId = value;
            }
        }

        public DateTime? SalesLedgerCutoffDate
        {
            get { return _salesLedgerCutoffDate; }
            set { Set(() => SalesLedgerCutoffDate, ref _salesLedgerCutoffDate, value); }
        }

        public VesselSalesLedgerSearchRequestViewModel SalesLedgerSearchRequest
        {
            get { return _salesLedgerSearchRequest; }
            set { Set(() => SalesLedgerSearchRequest, ref _salesLedgerSearchRequest, value); }
        }

        public VesselSalesLedgerListViewModel SalesLedgerInvoiceList
        {
            get { return _salesLedgerInvoiceList; }
            set { Set(() => SalesLedgerInvoiceList, ref _salesLedgerInvoiceList, value); }
        }

        public string ExportFileName
        {
            get { return _exportFileName; }
            set { Set(() => ExportFileName, ref _exportFileName, value); }
        }
        public SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        /// <summary>
        /// Created on the first line-details request and then reused; GetLineDetailsListAsync
        /// empties it before each load rather than replacing it.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> LineDetailsList
        {
            get
            {
                return _lineDetailsList;
            }
            set
            {
                Set(() => LineDetailsList, ref _lineDetailsList, value);
            }
        }

        private bool _isAccountVisible;
        /// <summary>
        /// These four column flags are written by SetColumnVisibility, and Search copies each one
        /// into the matching fetch flag of the invoice request.
        /// </summary>
        public bool IsAccountVisible
        {
            get { return _isAccountVisible; }
            set { Set(() => IsAccountVisible, ref _isAccountVisible, value); }
        }

        private bool _isDescriptionVisible;
        public bool IsDescriptionVisible
        {
            get { return _isDescriptionVisible; }
            set { Set(() => IsDescriptionVisible, ref _isDescriptionVisible, value); }
        }


        private bool _isManagementOfficeVisible;
        public bool IsManagementOfficeVisible
        {
            get { return _isManagementOfficeVisible; }
            set { Set(() => IsManagementOfficeVisible, ref _isManagementOfficeVisible , value); }
        }
        private bool _isOwnerVisible;
        public bool IsOwnerVisible
        {
            get { return _isOwnerVisible; }
            set { Set(() => IsOwnerVisible, ref _isOwnerVisible, value); }
        }

        private VesselQuickLinksViewModel _quickLinks;

        public VesselQuickLinksViewModel QuickLinks
        {
            get { return _quickLinks; }
            set { Set(() => QuickLinks, ref _quickLinks, value); }
        }
        #endregion

        #region Constructor / Destructor


        /// <summary>
        /// Builds one wrapper per SalesLedgerListAdditionalColumnsEnum value, all unselected.
        /// SetSelectedColumnsNumber then returns at once because no search request exists yet.
        /// </summary>
        public VesselSalesLedgerStartItemViewModel(INavigationContext context) : base(context)
        {
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper>(EnumsHelper.GetValues<SalesLedgerListAdditionalColumnsEnum>().Select(x => new SalesLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());
            SetSelectedColumnsNumber();
        }

        /// <summary>
        /// Designer constructor: with a design navigation context it fills a sample request and
        /// runs Search only when IsInDesignMode is true; outside the designer the body builds
        /// nothing.
        /// </summary>
        public VesselSalesLedgerStartItemViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                SalesLedgerSearchRequest = new VesselSalesLedgerSearchRequestViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "tqah", "ch00000001");

                SalesLedgerSearchRequest.SelectedClientInvoiceStatus = SalesLedgerSearchRequest.ClientInvoiceStatusList.FirstOrDefault();
                SalesLedgerSearchRequest.Entity.FromEffectiveDate = DateTime.Now;
                SalesLedgerSearchRequest.Entity.ToEffectiveDate = DateTime.Now.AddDays(100);
                SalesLedgerSearchRequest.HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, "LEDGER");

                Search();
            }
        }

        /// <summary>
        /// A non-null parameter is read as an AccountingCompanyPreviewWrapperViewModel and starts a
        /// new session for that company; a null parameter only re-runs the base refresh. Quick
        /// links are rebuilt on both paths.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var selectedParameter = parameter as AccountingCompanyPreviewWrapperViewModel;

                SalesLedgerSearchRequest = new VesselSalesLedgerSearchRequestViewModel(NavigationContext, selectedParameter.AccountingCompanyId, selectedParameter.ChartHeaderId);
                // Defaults are applied first and the account lookup is then emptied, so the new
                // company's request starts without an account selected.
                SalesLedgerSearchRequest.SetDefaultParameters();

                if (SalesLedgerSearchRequest.HavingAccountLookup != null)
                {
                    SalesLedgerSearchRequest.HavingAccountLookup.Clear();
                }

                // Awaited so AccountingCompanyDetail, AccountingCompanyId and VesselName are
                // loaded before Clear triggers the search and before the base refresh runs.
                await SelectedAccountingCompanyChanged(selectedParameter.AccountingCompanyId);
                Clear();
                base.Refresh(selectedParameter);
            }
            else
            {
                base.Refresh(parameter);
            }

            QuickLinks = new VesselQuickLinksViewModel();
            QuickLinks.Refresh();


        }
        /// <summary>
        /// The module check is awaited before base initialisation, so the vessel navigation flag is
        /// settled first.
        /// </summary>
        public override async void Initialise()
        {
            await CheckIfModuleIsAssigned();
            base.Initialise();
        }


        /// <summary>
        /// Uses the parameter from the last Refresh; if there is none, or it is another type, the
        /// command does nothing.
        /// </summary>
        private void NavigateVessel()
        {
            AccountingCompanyPreviewWrapperViewModel parameter = Parameter as AccountingCompanyPreviewWrapperViewModel;
            if (parameter != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(parameter.VesselId);
            }
        }
        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }


        private RelayCommand<object> _getLineDetailsCommand;
        public RelayCommand<object> GetLineDetailsCommand
        {
            get { return _getLineDetailsCommand ?? (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList)); }
        }
        /// <summary>
        /// Shows the vessel-details link only if the returned list contains a module whose
        /// ModuleName equals "Vessel" (case-sensitive); a null list gives false. A cancellation
        /// ends quietly and leaves the flag as it was, and the busy count is released in finally
        /// either way.
        /// </summary>
        private async Task CheckIfModuleIsAssigned()
        {

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                List<Module> ModuleList = await VMService.ModuleService.GetModules();
                if (ModuleList != null && ModuleList.Any(x => x.ModuleName == "Vessel"))
                {
                    IsNavigateVesselDetailsVisible = true;
                }
                else
                {
                    IsNavigateVesselDetailsVisible = false;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Copies each wrapper's IsSelected into its column flag. When there are no wrappers, or no
        /// invoice list with a request exists yet, every flag is forced to false, so toggles made
        /// before the first search leave all optional columns hidden.
        /// </summary>
        private void SetColumnVisibility()
        {
            if (AdditionalColumnsWrapper != null && AdditionalColumnsWrapper.Any() && SalesLedgerInvoiceList != null && SalesLedgerInvoiceList.SearchRequest != null)
            {
                //set column visibility
                foreach (var additionalColumn in AdditionalColumnsWrapper)
                {
                    if (additionalColumn.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.ManagementOffice)
                    {
                        IsManagementOfficeVisible = additionalColumn.IsSelected;
                    }
                    else if (additionalColumn.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.Owner)
                    {
                        IsOwnerVisible = additionalColumn.IsSelected;
                    }
                    else if (additionalColumn.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.Description)
                    {
                        IsDescriptionVisible = additionalColumn.IsSelected;
                    }
                    else if (additionalColumn.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.Account)
                    {
                        IsAccountVisible = additionalColumn.IsSelected;
                    }
                }
            }
            else
            {
                IsManagementOfficeVisible = false;
                IsOwnerVisible = false;
                IsDescriptionVisible = false;
                IsAccountVisible = false;
            }
            
        }
        /// <summary>
        /// Runs from AdditionalColumnCheckUnchecked after a checkbox toggles. It recounts the
        /// selected wrappers (Owner and Account ticked gives 2), refreshes the column flags, then
        /// searches again so the request is rebuilt with the new fetch flags. Nothing happens while
        /// no search request exists.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (SalesLedgerSearchRequest != null && AdditionalColumnsWrapper != null)
            {
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                SetColumnVisibility();
                Search();
            }

        }



        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        /// <summary>
        /// Runs only when a client invoice status is selected and the request passes Validate.
        /// </summary>
        private void Search()
        {

            if (CanSearch() && SalesLedgerSearchRequest.Validate())
            {
                // CleanupInvoiceList leaves the list field null, so the block below builds a new
                // list view model and request on every search. It also drops the cached search,
                // clear and download commands, which their getters recreate on next access.
                CleanupInvoiceList();

                if (SalesLedgerInvoiceList == null)
                {
                    SalesLedgerInvoiceList = new VesselSalesLedgerListViewModel(NavigationContext);
                    SalesLedgerInvoiceList.SearchRequest = new VesselSalesLedgerInvoiceSearchRequestViewModel(new EvraTo.Contracts.Custom.Accounts.VesselSalesLedgerInvoiceSearchRequest(), NavigationContext);
                }
                // ADD FILTERS TO REQUEST

                SalesLedgerInvoiceList.SearchRequest.StatusCategory = SalesLedgerSearchRequest.Entity.StatusCategory;
                SalesLedgerInvoiceList.SearchRequest.AccountingCompanyId = SalesLedgerSearchRequest.Entity.AccountingCompanyId;
                SalesLedgerInvoiceList.SearchRequest.AccountCode = SalesLedgerSearchRequest.Entity.AccountCode;
                // Optional filters are forwarded only while their input is visible, and null is
                // sent otherwise. For example, with IsAtDateVisible false the AsAtDate stays null
                // even if a date was entered earlier.
                SalesLedgerInvoiceList.SearchRequest.AsAtDate = SalesLedgerSearchRequest.IsAtDateVisible ? SalesLedgerSearchRequest.Entity.AsAtDate : null;
                SalesLedgerInvoiceList.SearchRequest.FromEffectiveDate = SalesLedgerSearchRequest.AreFromToDatesVisible ? SalesLedgerSearchRequest.Entity.FromEffectiveDate : null;
                SalesLedgerInvoiceList.SearchRequest.ToEffectiveDate = SalesLedgerSearchRequest.AreFromToDatesVisible ? SalesLedgerSearchRequest.Entity.ToEffectiveDate : null;
                SalesLedgerInvoiceList.SearchRequest.DestinationCurrencyId = SalesLedgerSearchRequest.IsReceiptCurrencyVisible ? SalesLedgerSearchRequest.Entity.DestinationCurrencyId : null;
                SalesLedgerInvoiceList.SearchRequest.DestinationBankAccount = SalesLedgerSearchRequest.IsReceiptBankLookupVisible ? SalesLedgerSearchRequest.Entity.DestinationBankAccount : null;
                // Fetch flags come from the visibility flags that SetColumnVisibility set before
                // this search.
                SalesLedgerInvoiceList.SearchRequest.IsFetchAccount = IsAccountVisible;
                SalesLedgerInvoiceList.SearchRequest.FetchOwner = IsOwnerVisible;
                SalesLedgerInvoiceList.SearchRequest.FetchDescription = IsDescriptionVisible;
                SalesLedgerInvoiceList.SearchRequest.FetchManagementOffice = IsManagementOfficeVisible;

                SalesLedgerInvoiceList.Refresh();

                // After the list refresh completes, the clear-filter command re-checks
                // CanClearFilters, which depends on the list's IsBusy and IsAllPagesLoaded.
                SalesLedgerInvoiceList.OnRefreshComplete += () =>
                {
                    if (ClearFilterCommand != null)
                    {
                        ClearFilterCommand.RaiseCanExecuteChanged();
                    }
                };
            }
        }

        /// <summary>
        /// Requires a search request with a client invoice status chosen. Because &amp;&amp;
        /// short-circuits, Search calls Validate only after this check passes.
        /// </summary>
        protected bool CanSearch()
        {
            bool can = SalesLedgerSearchRequest != null && SalesLedgerSearchRequest.SelectedClientInvoiceStatus.HasValue;
            return can;
        }


        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }
        
        private RelayCommand<VesselSalesLedgerInvoiceDetailViewModel> _downloadInvoiceDocumentCommand;
        public RelayCommand<VesselSalesLedgerInvoiceDetailViewModel> DownloadInvoiceDocumentCommand
        {
            get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<VesselSalesLedgerInvoiceDetailViewModel>(DownloadInvoiceDocument)); }
        }
        /// <summary>
        /// Starts the download without awaiting it, so the command returns at once; busy state and
        /// cancellation are handled inside GetInvoiceDocument.
        /// </summary>
        private void DownloadInvoiceDocument(VesselSalesLedgerInvoiceDetailViewModel selectedDocument)
        {
            Task _ = GetInvoiceDocument(selectedDocument);
        }

        /// <summary>
        /// Ignores a null row or a row without Entity. The document is requested by the row's
        /// document id, accounting company and voucher number.
        /// </summary>
        private async Task GetInvoiceDocument(VesselSalesLedgerInvoiceDetailViewModel selectedDocument)
        {
            if (selectedDocument != null && selectedDocument.Entity != null)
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
                        CoyId = selectedDocument.Entity.AccountingCompanyId,
                        InhVoucher = selectedDocument.Entity.VoucherNumber
                    }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        // Process.Start with a bare path opens the file with the shell's handler
                        // for its type.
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
        /// Blank company ids are ignored. The finally releases the busy count after the
        /// additional-info lookup finishes or is cancelled.
        /// </summary>
        private async Task SelectedAccountingCompanyChanged(string coyId)
        {
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    AddIsBusy();

                    await GetAccountCompanyAdditionalInfo(coyId, token);

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Cancellation is swallowed here, so entity stays null and the previous
        /// AccountingCompanyDetail, AccountingCompanyId and VesselName are kept. On success the
        /// company id and vessel name are copied out; the export title uses that vessel name.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId, CancellationToken token)
        {
            AccountingCompanyDetail entity = null;

            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException) { }

            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, NavigationContext);


                AccountingCompanyId = AccountingCompanyDetail.AccountingCompanyId;
                VesselName = AccountingCompanyDetail.VesselName;
            }

        }


        /// <summary>
        /// Restores the request's default parameters and re-runs the search through SearchCommand;
        /// the parameterless command does not use the true argument. Without a search request
        /// nothing happens.
        /// </summary>
        private void Clear()
        {
            if (SalesLedgerSearchRequest != null)
            {
                SalesLedgerSearchRequest.SetDefaultParameters();
                SearchCommand.Execute(true);
            }
        }

        private void Reset()
        {
            if (SalesLedgerInvoiceList != null)
            {
                SalesLedgerInvoiceList.Clear();
            }
        }

        /// <summary>
        /// Command handler for a line's voucher. A non-string parameter, a blank voucher or no
        /// loaded company id leaves the current line details untouched.
        /// </summary>
        private async void GetLineDetailsList(object voucher)
        {
            string voucherNumber = voucher as string;
            if (!string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                await GetLineDetailsListAsync(_accountingCompanyId, voucherNumber);
            }

        }

        /// <summary>
        /// Reuses the existing collection, emptied by Cleanup, so a bound view keeps the same
        /// source instance; busy state is raised on the collection itself rather than on the whole
        /// view model.
        /// </summary>
        private async Task GetLineDetailsListAsync(string coyId, string voucherNumber)
        {
            if (LineDetailsList == null)
            {
                LineDetailsList = new SpecialisedObservableCollection<Lookup>();
            }
            else
            {
                LineDetailsList.Cleanup();
            }

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<Lookup> result = null;

            LineDetailsList.AddIsBusy();

            try
            {
                if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(voucherNumber))
                {

                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(coyId, voucherNumber, token);

                }

                // A null or empty result leaves the collection empty.
                if (result != null && result.Any())
                {
                    LineDetailsList.AddRange(result);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                LineDetailsList.RemoveIsBusy();
            }
        }

        #endregion

        #region Export SalesLedger functionality


        private RelayCommand _additionalColumnCheckUnchecked;
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber)); }
        }

        /// <summary>
        /// Static, so every instance shares the grid that was attached last; ClearFilters,
        /// CanClearFilters and the export all read it.
        /// </summary>
        private static VGridView _dataGrid = null;

        /// <summary>
        /// OnDataGridChanged stores the element the property is set on, not the assigned value. The
        /// property must therefore be attached to the VGridView itself; on any other element the
        /// stored grid becomes null.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(VesselSalesLedgerStartItemViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            _dataGrid = obj as VGridView;
        }

        private RelayCommand _clearFilterCommand;
        public RelayCommand ClearFilterCommand
        {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand(ClearFilters, CanClearFilters)); }
        }
        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportSalesLedgerList)); }
        }

        /// <summary>
        /// Enabled only when a grid is attached and the invoice list is idle with every page
        /// loaded.
        /// </summary>
        private bool CanClearFilters()
        {
            return _dataGrid != null && SalesLedgerInvoiceList != null && !SalesLedgerInvoiceList.IsBusy && SalesLedgerInvoiceList.IsAllPagesLoaded;
        }

        /// <summary>
        /// Notifications are suspended while each column's filter is cleared, so the grid is told
        /// once when they resume rather than once per column.
        /// </summary>
        private void ClearFilters()
        {
            if (_dataGrid != null)
            {
                _dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn column in _dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                _dataGrid.FilterDescriptors.ResumeNotifications();
            }

        }

        /// <summary>
        /// Any exception from the export, including one caused by no grid being attached, ends in
        /// an information alert instead of escaping this async void handler.
        /// </summary>
        private async void ExportSalesLedgerList()
        {
            try
            {
                await ExportSalesLedgerListAsync();
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data export failed");
            }
        }

        /// <summary>
        /// Builds the xlsx in memory and passes it to the document service, which returns the path
        /// that is then opened.
        /// </summary>
        private async Task ExportSalesLedgerListAsync()
        {
            SetCulture();
            AddIsBusy();
            string path;
            try
            {
                var formatProvider = new XlsxFormatProvider();
                // Uses the company id plus the current short date and time. Slashes are replaced
                // so the date cannot form path separators, and time parts are not zero-padded, so
                // 9:05:03 gives "9-5-3". The culture set by SetCulture decides the date format.
                string fileName = $"SalesLedger_{_accountingCompanyId}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}";
                Stream stream = new MemoryStream();
                // The workbook is built from the attached grid's columns and items, not read from
                // SalesLedgerInvoiceList directly.
                Workbook workbook = CreateWorkbook(_dataGrid);
                formatProvider.Export(workbook, stream);
                // Rewinds the stream so the document service reads it from the first byte.
                stream.Seek(0, SeekOrigin.Begin);

                ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
                response.ByteStream = stream;
                // The identifier is the file name plus the provider's first supported extension.
                response.Identifier = fileName + formatProvider.SupportedExtensions.First();
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
                // The culture is put back only after the download completes or fails. Until then
                // the UI thread keeps running under the grid's culture.
                RestoreCulture();
            }
            // A null or empty path skips both the success alert and opening the file.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                Process.Start(path);
            }
        }
        /// <summary>
        /// Acts only when the grid respects its localization language. It switches the thread
        /// culture to the specific culture of the grid's Language and remembers the old one. If the
        /// names already match, ignoring case, nothing is changed or remembered, so RestoreCulture
        /// has nothing to undo. _dataGrid must be attached before this runs.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;

                culture = _dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();

            // History is switched off before the bulk writes so they are not recorded as undoable
            // steps.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in DisplayIndex order, so sheet column i
            // corresponds to columns[i] in every helper below.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);

            var rowIndex = 0;
            // rowIndex is the offset AddDataRows adds to each item row: 1 when headers are shown,
            // otherwise 0.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                rowIndex = 1;
            }

            AddDataRows(workbook, worksheet, rowIndex, 0, grid.Items, columns);

            return workbook;
        }
        /// <summary>
        /// Formats whole sheet columns by position: Arial, wrapped text, 8 pt converted to pixels,
        /// and hidden when the grid column is hidden. Left and Right alignments carry over, and any
        /// other TextAlignment becomes centred.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            var themableFontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(themableFontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);

                var textAlignment = columns[i].TextAlignment;

                if (textAlignment == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignment == TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }
        /// <summary>
        /// The group descriptor count is overridden to 0, so headers always start in column 0.
        /// Headers go in row 2, below the two-row title. A TextBlock header contributes its Text,
        /// any other non-null header its ToString, and a null header leaves an empty styled cell.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            numberOfGroupDescriptors = 0; // We don't want grouping 
            int startIndex = numberOfGroupDescriptors;

            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));

            // Registers the style on the workbook under the name that each header cell then
            // applies.
            CellStyle headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Default, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, startIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else if (columns[i].Header != null)
                {
                    worksheet.Cells[2, startIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[2, startIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes the title and the data. Item j lands in sheet row startRowIndex + j + 2, so with
        /// headers shown the first item goes to row 3, just under the header in row 2.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Default, true);
            dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);

            // Merges rows 0 and 1 across every exported column for the title; with 6 columns that
            // is cells (0,0) to (1,5).
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();

            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("SALES LEDGER  -  {0}", VesselName));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            // A solid white fill gives the title area a plain background.
            IFill fill = new PatternFill(PatternType.Solid, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);

            // Row heights are set for items.Count + 3 rows: the header row (j == 2) gets 30 pt and
            // every other row 20 pt. Iterations past the last item only set a height.
            for (int j = 0; j < items.Count + MIN_NUMBER_OF_ROWS; j++)
            {
                if (j == 2)
                {
                    worksheet.Rows[j].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[j].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                if (j >= items.Count)
                {
                    continue;
                }

                for (int i = 0; i < columns.Count; i++)
                {
                    object cellContent = columns[i].GetValueForItem(items[j]);

                    // DateTimes are exported as text of the date part, in the current culture's
                    // short date format.
                    if (cellContent != null && cellContent is DateTime)
                    {
                        cellContent = ((DateTime)cellContent).Date.ToShortDateString();
                    }


                    if (cellContent != null && cellContent is decimal)
                    {
                        cellContent = decimal.Round(Convert.ToDecimal(cellContent), 2);
                    }
                    int rowIndex = startRowIndex + j + 2;

                    int columnIndex = startColumnIndex + i;

                    if (cellContent != null && cellContent is decimal)
                    {
                        double roundedValue = 0; roundedValue = Math.Round(Convert.ToDouble(cellContent.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(roundedValue);
                    }
                    else
                    {
                        // Every other value is written as its string, and null as an empty value.
                        worksheet.Cells[rowIndex, columnIndex].SetValue(cellContent == null ? null : cellContent.ToString());
                    }
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where 1 pt = 4/3 px: 8 pt gives about 10.67 px and
        /// 20 pt about 26.67 px.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }
        #endregion





        /// <summary>
        /// Releases child view models and collections, drops cached commands so their getters
        /// rebuild them, and tears down the invoice list before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SalesLedgerSearchRequest != null)
            {
                SalesLedgerSearchRequest.Cleanup();
                SalesLedgerSearchRequest = null;
            }
            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (_lineDetailsList != null)
            {
                _lineDetailsList.Cleanup();
                _lineDetailsList = null;
            }

            _getLineDetailsCommand = null;
            _additionalColumnCheckUnchecked = null;
            _salesLedgerCutOffDate = null;

           _exportCommand = null;

            CleanupInvoiceList();

            if (_quickLinks != null)
            {
                _quickLinks.Cleanup();
                _quickLinks = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Clears the list and cleans up its items and itself before dropping the reference, then
        /// drops the search, clear and download commands.
        /// </summary>
        private void CleanupInvoiceList()
        {
            if (_salesLedgerInvoiceList != null)
            {
                _salesLedgerInvoiceList.Clear();
                _salesLedgerInvoiceList.CleanupItems();
                _salesLedgerInvoiceList.Cleanup();
                _salesLedgerInvoiceList = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            if (_downloadInvoiceDocumentCommand != null)
            {
                _downloadInvoiceDocumentCommand = null;
            }

        }

    }
}

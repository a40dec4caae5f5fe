/*
 * Drives an agents ledger screen: a menu selection arriving through Refresh resolves an accounting
 * company, loads its details, builds a filter object and searches into a child invoice list view
 * model, and the shown grid can be exported to xlsx. Refresh sets SelectedVessel, whose setter
 * sets SelectedMenu; most menu types then resolve a company id, and ship-company components load
 * company data through SelectedAccountingCompanyChanged before Clear resets filters and calls
 * Search. Search rebuilds the list with a request copied from the filters and stores text that a
 * later export prints. Several loaders release the base class's current cancellation token and
 * create a new one before calling their service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselQuickLinks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AgentsLedger
{
    /// <summary>
    /// Owns its child view models (search filters, invoice list, company detail, additional
    /// columns, quick links) and releases each in Cleanup; the invoice list is rebuilt on every
    /// Search rather than reused.
    /// </summary>
    public class AgentsLedgerStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Stays false; Refresh hands it to the search request view model's constructor.
        /// </summary>
        private readonly bool _isEntity = false;
        /// <summary>
        /// Grid captured by ExportAgentsList; SetCulture and CreateWorkbook read it, so the export
        /// path requires it to be set first.
        /// </summary>
        private VGridView _dataGrid = null;
        /// <summary>
        /// Holds the culture replaced by SetCulture, kept only when the grid's culture differs, so
        /// RestoreCulture knows whether there is anything to put back.
        /// </summary>
        private CultureInfo _cultureToRestore = null;

        /// <summary>
        /// Filter dates and account name captured by Search only to build the export sub-header;
        /// each is null or empty when its filter control is hidden.
        /// </summary>
        private DateTime? _asAtDate = null;
        private DateTime? _fromEffectiveDate = null;
        private DateTime? _toEffectiveDate = null;
        private string _accountName = null;

        /// <summary>
        /// Built by Search and printed under the title by AddDataRows, so an export shows the
        /// filters of the last search, not unsearched edits in the filter panel.
        /// </summary>
        private string _exportSubHeaderText = null;

        private string _welnerenId = null;

        /// <summary>
        /// These three auto-properties raise no notification themselves;
        /// GetVesselManagemenetDetailsForSelectedMenu raises PropertyChanged for them by hand after
        /// assigning.
        /// </summary>
        public string AccountingCompanyStatusDescription { get; set; }
        public DateTime? FinancialYearEndDate { get; set; }
        public DateTime? FinancialYearStartDate { get; set; }
        private string _functionalCurrency = null;
        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        private bool _isSelectedVoucherPosted = false;
        public bool IsSelectedVoucherPosted
        {
            get { return _isSelectedVoucherPosted; }
            set { Set(() => IsSelectedVoucherPosted, ref _isSelectedVoucherPosted, value); }
        }


        private bool _isCreateMemoVisible = false;
        public bool IsCreateMemoVisible
        {
            get { return _isCreateMemoVisible; }
            set { Set(() => IsCreateMemoVisible, ref _isCreateMemoVisible, value); }
        }

        private PurchaseLedgerListViewModel _purchaseLedgerInvoiceList;
        public PurchaseLedgerListViewModel PurchaseLedgerInvoiceList
        {
            get { return _purchaseLedgerInvoiceList; }
            set { Set(() => PurchaseLedgerInvoiceList, ref _purchaseLedgerInvoiceList, value); }
        }


        private UserMenuItem _selectedMenu;
        public UserMenuItem SelectedMenu
        {
            get { return _selectedMenu; }
            // Assigns the backing field directly, so no PropertyChanged is raised for
            // SelectedMenu. Every assignment clears AccountingCompanyId, which Refresh then
            // recomputes. A ship-company component shows the header panel and keeps the current
            // title; any other item with display text becomes the title and hides the panel.
            set
            {
                _selectedMenu = value;
                AccountingCompanyId = null;
                if (value != null && value.DisplayText != null && value.UserMenuItemType == UserMenuItemType.ShipCompanyComponent)
                {
                    HeaderIsVisible = true;
                }
                else if (value != null && value.DisplayText != null)
                {
                    HeaderTitle = value.DisplayText;
                    HeaderIsVisible = false;
                }
                // The SelectedVessel setter assigns its field before setting SelectedMenu, so this
                // check already sees the new vessel item; the node re-selection below is started
                // without being awaited.
                if (SelectedVessel != null)
                {
                    if (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.ShipCompanyComponent)
                    {
                        SetChildItemSelected();
                    }
                }
            }
        }

        //Handles node selection
        private async void SetChildItemSelected()
        {
            // A null menu or blank identifier skips node selection; being async void, the caller
            // cannot await it.
            if (_selectedMenu != null && !string.IsNullOrEmpty(_selectedMenu.Identifier))
            {
                await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier);
            }
        }

        private PurchaseLedgerSearchRequestViewModel _searchRequest;
        public PurchaseLedgerSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        public AgentLedgerDummyInvoiceSearchRequest PurchaseLedgerSearchRequest;


        private VesselFilterItem _myResponsibilityMenuItem;
        private VesselFilterItem _selectedVessel;
        public VesselFilterItem SelectedVessel
        {
            get { return _selectedVessel; }
            // Pushes the item's Entity into SelectedMenu, or null when cleared, so header state
            // and AccountingCompanyId reset on every vessel change.
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
                if (value != null)
                {
                    SelectedMenu = value.Entity;
                }
                else
                {
                    SelectedMenu = null;
                }
            }
        }
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get { return _accountingCompanyDetail; }
            set { Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value); }
        }

        private AccCompanyDetail _accountingCompany;
        public AccCompanyDetail AccountingCompany
        {
            get { return _accountingCompany; }
            set
            {
                Set(() => AccountingCompany, ref _accountingCompany, value);
                // ManagementTypeDescription is derived from this object, so it is announced
                // alongside it.
                RaisePropertyChanged(() => ManagementTypeDescription);
            }
        }

        public string ManagementTypeDescription
        {
            // Reads VmoDesc from the first VesselManagementDetail entry only; returns null when
            // the company, the list, its first entry's office type or the description is missing
            // or empty.
            get
            {
                if (AccountingCompany != null && AccountingCompany.VesselManagementDetail != null &&
                    AccountingCompany.VesselManagementDetail.Any() &&
                    AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType != null &&
                    !string.IsNullOrEmpty(AccountingCompany.VesselManagementDetail.FirstOrDefault()
                        .VesselManagementOfficeType.VmoDesc))
                {
                    return AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType.VmoDesc;
                }
                return null;
            }
        }

        /// <summary>
        /// Accounts-payable header for the current company, reset to null before each fetch;
        /// UpdateValues reads it and needs it non-null.
        /// </summary>
        private AccountsPayableAccountingCompanyPreview _baseParameter;
        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private bool _headerIsVisible;
        public bool HeaderIsVisible
        {
            get { return _headerIsVisible; }
            set { Set(() => HeaderIsVisible, ref _headerIsVisible, value); }
        }

        private string _headerTitle;
        public string HeaderTitle
        {
            get { return _headerTitle; }
            set { Set(() => HeaderTitle, ref _headerTitle, value); }
        }

        private KPI _accountingCompanyManagement;
        public KPI AccountingCompanyManagement
        {
            get { return _accountingCompanyManagement; }
            set
            {
                Set(() => AccountingCompanyManagement, ref _accountingCompanyManagement, value);
            }
        }

        private string _accountingCompanyTitle;
        public string AccountingCompanyTitle
        {
            get { return _accountingCompanyTitle; }
            set { Set(() => AccountingCompanyTitle, ref _accountingCompanyTitle, value); }
        }

        private string _accountingCompanyDisplay;
        public string AccountingCompanyDisplay
        {
            get { return _accountingCompanyDisplay; }
            set { Set(() => AccountingCompanyDisplay, ref _accountingCompanyDisplay, value); }
        }

        private string _statusId;
        public string StatusId
        {
            get { return _statusId; }
            set { Set(() => StatusId, ref _statusId, value); }
        }

        private SpecialisedObservableCollection<AgentLedgerDummyAdditionalViewModel> _additionalColumnsWrapper;
        public SpecialisedObservableCollection<AgentLedgerDummyAdditionalViewModel> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        private bool _isAccountVisible;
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

        private bool _isVoyageVisible;
        public bool IsVoyageVisible
        {
            get { return _isVoyageVisible; }
            set { Set(() => IsVoyageVisible, ref _isVoyageVisible, value); }
        }

        private bool _isPortVisible;
        public bool IsPortVisible
        {
            get { return _isPortVisible; }
            set { Set(() => IsPortVisible, ref _isPortVisible, value); }
        }

        /// <summary>
        /// Taken from AccountingCompany.ChhId during Refresh and passed to the search request; null
        /// when no company is loaded.
        /// </summary>
        private string _chartHeaderId;

        private bool _isDetailVisible=false;
        public bool IsDetailVisible
        {
            get { return _isDetailVisible; }
            set { Set(() => IsDetailVisible, ref _isDetailVisible, value); }
        }

        /// <summary>
        /// Set by Search when the filter entity's status category is LinkedAdvance, and passed to
        /// the invoice list constructor.
        /// </summary>
        private bool _isAgentInvoiceLinkAdvance;

        #region Extras

        private MenuItem _searchActions;
        /// <summary>
        /// Built on first read and cached, so the security permission behind its entries is checked
        /// once per instance.
        /// </summary>
        public MenuItem SearchActions { get { return _searchActions ?? (_searchActions = GetSearchActions()); } }

        private MenuItem _exportActions;
        public MenuItem ExportActions { get { return _exportActions ?? (_exportActions = GetExportActions()); } }

        private VesselQuickLinksViewModel _quickLinks;
        public VesselQuickLinksViewModel QuickLinks
        {
            get { return _quickLinks; }
            set { Set(() => QuickLinks, ref _quickLinks, value); }
        }

        #endregion

        #region Commands

        private RelayCommand<PurchaseLedgerDetailsViewModel> _downloadInvoiceCommand;

        /// <summary>
        /// Commands are created on first access and cached; Cleanup nulls most backing fields, so a
        /// read after cleanup would build new instances.
        /// </summary>
        public RelayCommand<PurchaseLedgerDetailsViewModel> DownloadInvoiceCommand
        {
            get
            {
                return _downloadInvoiceCommand ?? (_downloadInvoiceCommand =
                    new RelayCommand<PurchaseLedgerDetailsViewModel>(DownloadInvoiceNonPODocument));
            }
        }

        private RelayCommand<string> _downloadRemittanceAdviceDocumentCommand;
        public RelayCommand<string> DownloadRemittanceAdviceDocumentCommand
        {
            get
            {
                return _downloadRemittanceAdviceDocumentCommand ?? (_downloadRemittanceAdviceDocumentCommand =
                    new RelayCommand<string>(DownloadRemittanceAdviceDocument));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // CanSearch gates execution; the search request receives
                // RaiseCanSearchCommandExecute as a constructor callback for re-querying it.
                return _searchCommand ?? (_searchCommand =
                    new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand =
                    new RelayCommand(Clear));
            }
        }

        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // SetSelectedColumnsNumber expects the toggled
                // AgentLedgerDummyAdditionalViewModel; any other parameter, or null, does nothing.
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand =
                    new RelayCommand<object>(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand =
                    new RelayCommand<VGridView>(ExportAgentsList));
            }
        }

        #endregion

        public AgentsLedgerStartItemViewModel(INavigationContext context)
            : base(context)
        {
            _isEntity = false;
            // One unselected wrapper entry per AgentLedgerListAdditionalColumnsEnum value, so
            // every optional column starts hidden, matching the Is...Visible flags that start
            // false.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<AgentLedgerDummyAdditionalViewModel>(EnumsHelper.GetValues<AgentLedgerListAdditionalColumnsEnum>().Select(x => new AgentLedgerDummyAdditionalViewModel() { IsSelected = false, AdditionalColumn = x }).ToList());
            // Memo creation visibility comes from a module security permission read once at
            // construction.
            IsCreateMemoVisible = base.VMService.ModuleService.GetSecurityKey("Ledger", "428723DC-7B57-4ACE-87A0-D1B379CD693C").Permission;
        }

        // design
        public AgentsLedgerStartItemViewModel()
            : base(DefaultNavigationContext.DesignContext())
        {

            // Only in the designer: builds a sample filter with the All status and a sample
            // account, then runs Search to fill the preview.
            if (IsInDesignMode)
            {
                SearchRequest = new PurchaseLedgerSearchRequestViewModel(DefaultNavigationContext.DesignContext(), "tqah", "ch00000001", null, true);
                Lookup lookup = new Lookup { Identifier = "S1", Description = "Sample Agency Co." };
                SearchRequest.SelectedAgentInvoiceStatus = AgentInvoiceStatusViewCategory.All;
                SearchRequest.HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(DefaultNavigationContext.DesignContext(), null, "LEDGER") { SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse() { AccountId = "160031ID" }, NavigationContext) };
                Search();
            }
        }

        public async override void Refresh(object parameter)
        {
            // A null parameter keeps the current vessel selection, so Refresh can re-run without a
            // new item; a My Responsibilities item is also remembered separately.
            if (parameter != null)
            {
                SelectedVessel = parameter as VesselFilterItem;
                if (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.MyResponsibilities)
                {
                    _myResponsibilityMenuItem = SelectedVessel;
                }
            }
            if (SelectedVessel != null)
            {
                //no need to check company is empty for these;
                if (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.TheShipCompany ||
                    SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.TheShipComponent ||
                    SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.OwnerVessels ||
                    SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.EntityCompany
                    || (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.DepartmentsAndPersons)
                    )
                {
                    base.Refresh(null);
                }
                else
                {
                    // SelectedMenu's setter has already nulled this; the id is read from the
                    // entity's OtherIdentifiers dictionary only when the key is present, so a
                    // missing key leaves it null.
                    AccountingCompanyId = null;
                    //GetCompanyId
                    if (SelectedVessel.Entity.OtherIdentifiers != null &&
                        SelectedVessel.Entity.OtherIdentifiers.Any()
                        && SelectedVessel.Entity.OtherIdentifiers.ContainsKey("CoyId"))
                    {
                        AccountingCompanyId =
                            (string)SelectedVessel.Entity.OtherIdentifiers["CoyId"];
                    }

                    HeaderTitle = SelectedVessel.Entity.DisplayText;
                    // Falls back to the enum description when the entity has no display text.
                    if (string.IsNullOrWhiteSpace(HeaderTitle))
                    {
                        HeaderTitle =
                            EnumsHelper.GetDescription(SelectedVessel.Entity.UserMenuItemType);
                    }

                    // Only ship-company components load company data here; for other types
                    // AccountingCompany keeps whatever an earlier load left, and the chart header
                    // id below follows it.
                    if (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.ShipCompanyComponent)
                    {
                        await SelectedAccountingCompanyChanged(AccountingCompanyId);
                    }

                    RaisePropertyChanged(() => ManagementTypeDescription);


                    if (AccountingCompany != null)
                    {
                        _chartHeaderId = AccountingCompany.ChhId;
                    }
                    else
                    {
                        _chartHeaderId = null;
                    }

                    // A new filter object is built on each Refresh with the current company, chart
                    // header and selection; defaults are applied and any chosen account cleared so
                    // nothing carries over from the previous node.
                    SearchRequest = new PurchaseLedgerSearchRequestViewModel(base.NavigationContext, AccountingCompanyId, _chartHeaderId,
                        RaiseCanSearchCommandExecute, _isEntity, SelectedVessel.Entity, HeaderIsVisible, true, true);
                    SearchRequest.SetDefaultParameters();
                    if (SearchRequest.HavingAccountLookup != null)
                    {
                        SearchRequest.HavingAccountLookup.Clear();
                    }


                    // Replaces the base's current cancellation token before Clear runs the search
                    // for the new selection.
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken token = base.CreateCurrentCancelationToken();
                    
                    // Clear applies defaults again and runs Search; base.Refresh then receives the
                    // selected item.
                    Clear();
                    base.Refresh(SelectedVessel);
                }
            }

            // Quick links are rebuilt on every Refresh, whatever the menu type and even when no
            // vessel is selected.
            QuickLinks = new VesselQuickLinksViewModel();
            QuickLinks.Refresh();
        }

  
        private void DownloadRemittanceAdviceDocument(string documentId)
        {
            // Starts the download without awaiting; the command returns at once and
            // GetRemittanceAdviceDocument manages the busy indicator.
            var task = GetRemittanceAdviceDocument(documentId);
        }

        private async Task GetRemittanceAdviceDocument(string documentId)
        {
            // An empty id does nothing, not even the busy indicator. The request passes the given
            // id as EttId with a fixed EtxId, and a non-blank returned path is opened with
            // Process.Start.
            if (!string.IsNullOrEmpty(documentId))
            {
                AddIsBusy();
                try
                {
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = base.CreateCurrentCancelationToken();

                    string path = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                    {
                        EttId = documentId,
                        EtxId = "GLAS00000020"

                    }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(path)) { Process.Start(path); }
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();
            }
        }

        private async void DownloadInvoiceNonPODocument(PurchaseLedgerDetailsViewModel selectedDocument)
        {
            // Requests the invoice by the row's document id, accounting company and voucher
            // number; ConfigureAwait(true) resumes on the captured context, so Process.Start and
            // RemoveIsBusy run back on the calling context.
            if (selectedDocument != null)
            {
                AddIsBusy();
                try
                {
                    string path = string.Empty;
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = base.CreateCurrentCancelationToken();
                    path = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument
                    (new DownloadInvoiceDocumentRequest { EttId = selectedDocument.DocumentEttId, CoyId = selectedDocument.AccountingCompanyID, InhVoucher = selectedDocument.VoucherNumber }
                    , null, cancelToken).ConfigureAwait(true);

                    if (!string.IsNullOrWhiteSpace(path)) { Process.Start(path); }
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();
            }
        }

        private async Task SelectedAccountingCompanyChanged(string coyId)
        {
            // With no company id the tree node is selected by the menu identifier and
            // AccountingCompany cleared, which also empties ManagementTypeDescription; nothing is
            // fetched.
            if (string.IsNullOrWhiteSpace(coyId))
            {
                if (_selectedMenu != null && !string.IsNullOrEmpty(_selectedMenu.Identifier))
                {
                    await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier);
                }
                AccountingCompany = null;
                return;
            }


            if (!string.IsNullOrWhiteSpace(coyId))
            {
                try
                {
                    // The two company lookups run concurrently on one token; the accounts-payable
                    // fetch follows and rotates the token itself, so it starts only after both
                    // have finished.
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken token = base.CreateCurrentCancelationToken();
                    AddIsBusy();
                    await Task.WhenAll(GetAccountCompanyAdditionalInfo(coyId, token),
                        GetAccountingCompanyAsync(coyId, token));
                    await GetVesselManagemenetDetailsForSelectedMenu(coyId).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The finally balances AddIsBusy whether the loads finish, are cancelled or
                    // throw.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Recounts checked entries into SelectedItemCount, then maps the toggled column to its
        /// visibility flag and reruns Search so the rebuilt request asks for that field. For
        /// example, checking Port sets IsPortVisible true and the new request carries IsFetchPort =
        /// true. The nullable cast yields null for a value of another type, so no branch runs and
        /// no search happens.
        /// </summary>
        public void SetSelectedColumnsNumber(object item)
        {
            AgentLedgerDummyAdditionalViewModel localItem = null;
            if (item != null)
            {
                localItem = item as AgentLedgerDummyAdditionalViewModel;
            }
            if (AdditionalColumnsWrapper != null && localItem != null)
            {
                AdditionalColumnsWrapper.SelectedItemCount =
                    AdditionalColumnsWrapper.Where(x => x.IsSelected == true).Count();

                if (localItem.AdditionalColumn as AgentLedgerListAdditionalColumnsEnum? == AgentLedgerListAdditionalColumnsEnum.Account)
                {
                    IsAccountVisible = localItem.IsSelected;
                    Search();
                }
                else if (localItem.AdditionalColumn as AgentLedgerListAdditionalColumnsEnum? == AgentLedgerListAdditionalColumnsEnum.Description)
                {
                    IsDescriptionVisible = localItem.IsSelected;
                    Search();
                }
                else if (localItem.AdditionalColumn as AgentLedgerListAdditionalColumnsEnum? == AgentLedgerListAdditionalColumnsEnum.VoyageNo)
                {
                    IsVoyageVisible = localItem.IsSelected;
                    Search();
                }
                else if (localItem.AdditionalColumn as AgentLedgerListAdditionalColumnsEnum? == AgentLedgerListAdditionalColumnsEnum.Port)
                {
                    IsPortVisible = localItem.IsSelected;
                    Search();
                }
            }
        }

        private async Task GetVesselManagemenetDetailsForSelectedMenu(string accountingCompanyId)
        {
            // _baseParameter is reset first, so a cancelled fetch leaves it null and skips the
            // header update instead of showing the previous company's values.
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = base.CreateCurrentCancelationToken();
            _baseParameter = null;
            try
            {
                _baseParameter = await base.VMService.DataService.AccountsServiceCoreAPI.GetAccountsPayableAccCompany(new GetAccountsPayableAccCompanyRequest()
                {
                    AccountingCompanyId = accountingCompanyId
                }, cancelToken);
            }
            catch (OperationCanceledException) { }

            if (_baseParameter != null)
            {
                this.AccountingCompanyStatusDescription = _baseParameter.AccountingCompanyStatusDescription;
                this.FinancialYearStartDate = _baseParameter.FinancialYearStartDate;
                this.FinancialYearEndDate = _baseParameter.FinancialYearEndDate;
                this.FunctionalCurrency = _baseParameter.FunctionalCurrency;
                // The auto-properties above do not notify, so each is announced explicitly;
                // FunctionalCurrency has already notified through its setter.
                RaisePropertyChanged(() => this.FinancialYearStartDate);
                RaisePropertyChanged(() => this.FinancialYearEndDate);
                RaisePropertyChanged(() => this.FunctionalCurrency);
                RaisePropertyChanged(() => this.AccountingCompanyStatusDescription);
                UpdateValues();
            }
        }

        private void UpdateValues()
        {
            // Needs _baseParameter non-null. Status maps to a KPI: Active gives Normal, Strike
            // gives Critical, Bfuo gives Remark, and any other value, including null, gives Info.
            AccountingCompanyManagement = ((_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Active))) ? EvraTo.Framework.Common.Model.KPI.Normal :
                (((_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Strike)))) ? EvraTo.Framework.Common.Model.KPI.Critical :
                (((_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Bfuo)))) ? KPI.Remark :
                EvraTo.Framework.Common.Model.KPI.Info;

            // A multi-vessel company is titled "Multi vessels", otherwise the vessel name. The
            // display joins id and title as "id - title", e.g. id C1 with the multi-vessel flag
            // gives "C1 - Multi vessels", and falls back to the bare id when the id is null or the
            // title empty.
            this.AccountingCompanyTitle = _baseParameter.IsMultiVesselCompany ? "Multi vessels" : _baseParameter.VesselName;
            this.AccountingCompanyDisplay = _baseParameter.AccountingCompanyId == null || string.IsNullOrEmpty(AccountingCompanyTitle) ? _baseParameter.AccountingCompanyId : string.Format("{0} - {1}", _baseParameter.AccountingCompanyId, AccountingCompanyTitle);
            // The status key value is turned into an AccountingCompanyDisplayStatus member name,
            // parsed and shown by its description; an empty key gives an empty string.
            this.StatusId = !string.IsNullOrEmpty(_baseParameter.AccountingCompanyStatusId) ? EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)
                Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), _baseParameter.AccountingCompanyStatusId))) : "";
        }

        private async Task GetAccountCompanyAdditionalInfo(string coyId, CancellationToken token)
        {
            // Replaces AccountingCompanyDetail only when the service returns an entity;
            // cancellation or a null result keeps the previous detail, which Search later reads
            // for the inactive check.
            AccountingCompanyDetail entity = null;

            try
            {
                entity = await base.VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException) { }
            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, base.NavigationContext);
            }
        }

        private async Task GetAccountingCompanyAsync(string coyId, CancellationToken token)
        {
            try
            {
                // The AccountingCompany setter also refreshes ManagementTypeDescription. For a
                // ship-company component with management details, the menu item's Identifier is
                // overwritten with the first detail's VesId and the tree node re-selected with it.
                AccountingCompany = await base.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
                if (_selectedMenu.UserMenuItemType == UserMenuItemType.ShipCompanyComponent && AccountingCompany != null && AccountingCompany.VesselManagementDetail != null && AccountingCompany.VesselManagementDetail.Any())
                {
                    _selectedMenu.Identifier = AccountingCompany.VesselManagementDetail.FirstOrDefault().VesId;
                    _welnerenId = AccountingCompany.VesselManagementDetail.FirstOrDefault().WelnerenId;
                    await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier); //Setting node selectio here after getting vessel Id
                }

            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Requires SearchRequest and its Entity to be non-null. Each run discards the previous
        /// list view model and builds a new one, so nothing from earlier results survives; the
        /// child list fetches through its own Refresh at the end.
        /// </summary>
        public void Search()
        {
            if (base.IsInitialLoad)
            {
                base.IsInitialLoad = false;
            }

            CleanupPurchaseLedgerInvoiceList();

            IsSelectedVoucherPosted = (SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PartiallyPaid
                || SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.ForecastedInvoice)
                ? (SearchRequest.SelectedAgentInvoiceStatus != AgentInvoiceStatusViewCategory.PostedInvoice
                && SearchRequest.SelectedAgentInvoiceStatus != AgentInvoiceStatusViewCategory.PaidInvoice) : true;

            _exportSubHeaderText = "";
            if (SearchRequest != null)
            {
                // The sub-header joins labelled parts, each followed by six spaces and present
                // only when its filter control is visible; dates print as "dd MMM yyyy" and the
                // account code part has no padding. With only the status shown it is "Status -
                // <description>" plus the spaces.
                _exportSubHeaderText = "Status - " + ((SearchRequest != null && SearchRequest.Entity != null) ? EnumsHelper.GetDescription(SearchRequest.Entity.AgentStatusCategory) : "") + "      ";
                _asAtDate = (SearchRequest.IsAtDateVisible && SearchRequest.Entity != null) ? ((SearchRequest.Entity.AsAtDate.HasValue) ? SearchRequest.Entity.AsAtDate : null) : null;
                var asAtDateText = SearchRequest.IsAtDateVisible ? ("As At Date - " + (_asAtDate.HasValue ? _asAtDate.Value.Date.ToString("dd MMM yyyy") : "") + "      ") : "";
                _exportSubHeaderText += asAtDateText;
                _fromEffectiveDate = (SearchRequest.AreFromToDatesVisible && SearchRequest.Entity != null) ? ((SearchRequest.Entity.FromEffectiveDate.HasValue) ? SearchRequest.Entity.FromEffectiveDate : null) : null;
                var fromDateText = SearchRequest.AreFromToDatesVisible ? ("From Date - " + (_fromEffectiveDate.HasValue ? _fromEffectiveDate.Value.Date.ToString("dd MMM yyyy") : "") + "      ") : "";
                _exportSubHeaderText += fromDateText;
                _toEffectiveDate = (SearchRequest.AreFromToDatesVisible && SearchRequest.Entity != null) ? ((SearchRequest.Entity.ToEffectiveDate.HasValue) ? SearchRequest.Entity.ToEffectiveDate : null) : null;
                var toDateText = SearchRequest.AreFromToDatesVisible ? ("To Date - " + (_toEffectiveDate.HasValue ? _toEffectiveDate.Value.Date.ToString("dd MMM yyyy") : "") + "      ") : "";
                _exportSubHeaderText += toDateText;
                _accountName = (SearchRequest.IsAccountCodeSearchParameterApplicable && SearchRequest.HavingAccountLookup != null && SearchRequest.HavingAccountLookup.SelectedItem != null) ? SearchRequest.HavingAccountLookup.SelectedItem.ChartAccountDisplay : "";
                var accountCodeText = SearchRequest.IsAccountCodeSearchParameterApplicable ? ("Account Code - " + _accountName) : "";
                _exportSubHeaderText += accountCodeText;
            }

            // Entity-company flag for the list: a ship-company component counts only when its
            // detail is loaded and not inactive; a hierarchy account component never counts; any
            // other non-null entity always counts.
            bool isEntityCompany = false;
            if (this.SelectedVessel.Entity != null && SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.ShipCompanyComponent)
            {
                if (AccountingCompanyDetail != null)
                {
                    isEntityCompany = !this.AccountingCompanyDetail.IsInactive;
                }
            }
            else if (this.SelectedVessel.Entity != null && SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.HierarchyAccountComponent)
            {
                isEntityCompany = true;
            }

            _isAgentInvoiceLinkAdvance = false;
            if (this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AgentStatusCategory == AgentInvoiceStatusViewCategory.LinkedAdvance)
            {
                _isAgentInvoiceLinkAdvance = true;
            }

            PurchaseLedgerInvoiceList = new PurchaseLedgerListViewModel(base.NavigationContext, VesselEntityType.TheShip, isEntityCompany, _isAgentInvoiceLinkAdvance);
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest = new PurchaseLedgerInvoiceSearchRequest();
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AccountingCompanyId = SearchRequest.Entity.AccountingCompanyId;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.MenuItem = this.SearchRequest.Entity.MenuItem;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AgentStatusCategory = this.SearchRequest.Entity.AgentStatusCategory;
            // Missing dates default to today, and each is cut to midnight so time of day never
            // reaches the request; e.g. an as-at value at 15:42 becomes 00:00 of the same day.
            var sdate = SearchRequest.Entity.AsAtDate ?? DateTime.Now;
            DateTime? asAtDate = new DateTime(sdate.Year, sdate.Month, sdate.Day);
            DateTime? fromEffectiveDate = new DateTime(SearchRequest.Entity.FromEffectiveDate.HasValue ? SearchRequest.Entity.FromEffectiveDate.Value.Date.Year : DateTime.Now.Date.Year, SearchRequest.Entity.FromEffectiveDate.HasValue ? SearchRequest.Entity.FromEffectiveDate.Value.Date.Month : DateTime.Now.Date.Month, SearchRequest.Entity.FromEffectiveDate.HasValue ? SearchRequest.Entity.FromEffectiveDate.Value.Date.Day : DateTime.Now.Date.Day);
            DateTime? toEffectiveDate = new DateTime(SearchRequest.Entity.ToEffectiveDate.HasValue ? SearchRequest.Entity.ToEffectiveDate.Value.Date.Year : DateTime.Now.Date.Year, SearchRequest.Entity.ToEffectiveDate.HasValue ? SearchRequest.Entity.ToEffectiveDate.Value.Date.Month : DateTime.Now.Date.Month, SearchRequest.Entity.ToEffectiveDate.HasValue ? SearchRequest.Entity.ToEffectiveDate.Value.Date.Day : DateTime.Now.Date.Day);
            // Dates and account code are sent only when their filter controls are visible, so a
            // hidden control never filters even if its value is set. The fetch flags mirror the
            // additional column checkboxes.
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AsAtDate = SearchRequest.IsAtDateVisible ? asAtDate : null;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.FromEffectiveDate = SearchRequest.AreFromToDatesVisible ? fromEffectiveDate : null;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.ToEffectiveDate = SearchRequest.AreFromToDatesVisible ? toEffectiveDate : null;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.FromAccountCode = SearchRequest.IsAccountCodeSearchParameterApplicable ? SearchRequest.Entity.FromAccountCode : null;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsFetchAccount = IsAccountVisible;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsForEntityAccountingCompany = false;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsAgentView = true;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsFetchPort = IsPortVisible;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsFetchVoyageNo = IsVoyageVisible;
            PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsFetchInvoiceText = IsDescriptionVisible;


            // Advance-type statuses, PartiallyPaid, ForecastedInvoice and All switch the request
            // to advances; every other status, LinkedAdvance included, leaves it off.
            if (SearchRequest != null && SearchRequest.Entity != null &&
            (SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AppovedDaForeca ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PartiallyPaid ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PostedAdvance ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PaidAdvance ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.DraftAdvance ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.ApprovedAdvance ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.ForecastedInvoice ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.InvoiceAdvance ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PartiallyLinkedAdvance ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PartiallyPaidAdvance ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.All ||
            SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.RejectedAdvance))
            {
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsForAdvances = true;
            }
            else
            {
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsForAdvances = false;
            }
            // The detail area is shown only for the LinkedAdvance status.
            if (SearchRequest != null && SearchRequest.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.LinkedAdvance)
            {
                IsDetailVisible = true;
            }
            else
            {
                IsDetailVisible = false;
            }
            PurchaseLedgerInvoiceList.Refresh();
        }

        protected bool CanSearch()
        {
            // Needs a chosen status plus a complete date filter: both range ends when the range is
            // visible, the as-at date when that is visible, or neither control visible. For
            // example, a visible range with only FromDate set and a hidden as-at date returns
            // false.
            bool searchavailable = SearchRequest != null &&
                                   SearchRequest.SelectedAgentInvoiceStatus.HasValue &&
                                   ((SearchRequest.AreFromToDatesVisible && (SearchRequest.FromDate.HasValue && SearchRequest.ToDate.HasValue)) ||
                                   (SearchRequest.IsAtDateVisible && SearchRequest.AsAtDate.HasValue) ||
                                   (!SearchRequest.AreFromToDatesVisible && !SearchRequest.IsAtDateVisible));
            return searchavailable;

        }
        private void Clear()
        {
            // Resetting defaults is followed at once by a search, so clearing also reloads the
            // list.
            SearchRequest.SetDefaultParameters();
            Search();
        }


        public void RaiseCanSearchCommandExecute()
        {
            // Handed to the search request's constructor so it can re-query CanSearch.
            SearchCommand.RaiseCanExecuteChanged();
        }

        private MenuItem GetSearchActions()
        {
            MenuItem actions = new MenuItem();
            List<MenuItem> menuItems = new List<MenuItem>();

            // Without the permission an empty container is returned, so the menu has no entries
            // rather than being null.
            if (base.VMService.ModuleService.GetSecurityKey("Ledger", "753ABF25-523C-489F-9A3C-630470174A7A").Permission)
                menuItems.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry", new RelayCommand(SearchInvoice)) { DisplaySize = DisplaySize.Small });

            if (menuItems.Any())
                actions.Items.AddRange(menuItems);

            return actions;
        }
        private void SearchInvoice()
        {
            base.VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceSearch();
        }
        private MenuItem GetExportActions()
        {
            MenuItem actions = new MenuItem();
            
            // Same pattern as the search actions: the single entry is added only when the
            // permission is granted.
            if (base.VMService.ModuleService.GetSecurityKey("Ledger", "DA6D8536-43D8-4619-B55C-626C433A6448").Permission)
                actions.Items.Add(new MenuItem("All Offices Export", "All Offices Export", "ExcelExportGeometry", new RelayCommand(AllOfficeExport)) { DisplaySize = DisplaySize.Small });
            return actions;
        }

        private void AllOfficeExport()
        {
            base.VMService.ModuleNavigationService.Ledger.NavigateALAllOfficesExport(base.NavigationContext);
        }

        private async void ExportAgentsList(VGridView grid)
        {
            // Keeps the grid for the export helpers, then reports any export failure as an error
            // alert, since an async void command handler has no caller to receive it.
            _dataGrid = grid;
            try
            {
                await ExportAgentListAsync();
            }
            catch (Exception ex)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
        }

        private async Task ExportAgentListAsync()
        {
            // The culture switch comes first so the file-name date and the exported date and
            // number text use the grid's language.
            SetCulture();

            IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            // Name is "AgentLedger_", the company id, today's short date with slashes turned into
            // dashes, then unpadded hour-minute-second; e.g. 9:05:07 gives "9-5-7". The provider's
            // first supported extension is appended below.
            string fileName = string.Format("AgentLedger_{0}_{1} {2}-{3}-{4}",
                AccountingCompanyId,
                DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            Stream stream = new MemoryStream();

            
            Workbook workbook = CreateWorkbook(_dataGrid);

            formatProvider.Export(workbook, stream);
            // Rewound so the download service reads the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            string path;
            try
            {
                path = await base.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                // Busy indicator and culture are restored whether the download succeeds or throws;
                // success is reported and the file opened only when a path comes back.
                RemoveIsBusy();
                RestoreCulture();
            }

            if (!string.IsNullOrEmpty(path))
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                Process.Start(path);
            }
        }

        private void SetCulture()
        {
            // Changes nothing unless the grid respects its localization language and that
            // culture's name differs, case-insensitively, from the current one; only then is the
            // old culture saved, so RestoreCulture is otherwise a no-op.
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = _dataGrid.Language.GetSpecificCulture();

                if (!String.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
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
                // The saved culture is cleared after restoring so a second call cannot restore it
                // again.
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Undo history is disabled while filling the sheet. Bound columns are taken in display
        /// order, and when there are more than 21 the twenty-second is dropped, one column only. A
        /// title fills rows 0 and 1, headers go in row 2, and data starts at row 3 when headers are
        /// shown, row 2 otherwise.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;


            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            if (columns.Count > 21)
            {
                columns.Remove(columns[21]);
            }
            // Widths and formats are set from the list after the removal, so sheet columns line up
            // index for index with columns.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);


            int numberOfDataStartRows = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                numberOfDataStartRows = 1;
            }

            AddDataRows(workbook, worksheet, numberOfDataStartRows, 0, grid.Items, columns);

            return workbook;
        }

        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            // Every column gets Arial, wrapping and 8pt text (passed as 8 / 0.75, about 10.67). A
            // column headed exactly "ACCOUNT" uses the "@" text format so codes stay as typed.
            // Hidden grid columns stay in the sheet but hidden, and any alignment other than Left
            // or Right becomes Center.
            ThemableFontFamily font = new ThemableFontFamily(new FontFamily("Arial"));

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                worksheet.Columns[columnIndex].SetFontFamily(font);

                if (columns[columnIndex].Header != null && columns[columnIndex].Header.ToString() == "ACCOUNT")
                {
                    worksheet.Columns[columnIndex].SetFormat(new CellValueFormat("@"));
                }
                worksheet.Columns[columnIndex].SetIsWrapped(true);
                worksheet.Columns[columnIndex].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[columnIndex].SetHidden(!columns[columnIndex].IsVisible);

                var alignment = columns[columnIndex].TextAlignment;
                if (alignment == TextAlignment.Left)
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (alignment == TextAlignment.Right)
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The group descriptor count is overwritten with 0, so headers always start at column
            // 0 whatever the grouping. Row 3 gets a 60pt height here, which AddDataRows later sets
            // to 20pt when there is at least one item.
            numberOfGroupDescriptors = 0;
            int columnIndex = numberOfGroupDescriptors;
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            CellStyle rowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            rowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(rowStyle);

            for (int counter = 0; counter < columns.Count; counter++)
            {
                // Header text comes from a TextBlock's Text or the header's ToString; a null
                // header leaves the cell without a value, yet the header style is applied to every
                // cell in row 2.
                if (columns[counter].Header is TextBlock)
                {
                    worksheet.Cells[2, columnIndex + counter].SetValue((columns[counter].Header as TextBlock).Text);
                }
                else
                {
                    if (columns[counter].Header != null)
                    {
                        worksheet.Cells[2, columnIndex + counter].SetValue(columns[counter].Header.ToString());
                    }
                }

                worksheet.Cells[2, columnIndex + counter].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // The title goes first: rows 0 and 1 across all columns merge into one bold 16pt
            // centred cell holding the company id and the sub-header from the last Search.
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, (columns.Count - 1))].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue($"AGENT LEDGER  -  {AccountingCompanyId} \n {_exportSubHeaderText}");
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            IFill prevFill = new PatternFill(PatternType.None, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(prevFill);

            // The loop runs items.Count + 3 times; every pass sets a height (30pt for row 2, 20pt
            // otherwise), but only the first items.Count passes write cells. For 5 items, heights
            // go to rows 0 to 7 and data fills rows 3 to 7 when headers are shown.
            for (int rowIndex = 0; rowIndex < items.Count + 3; rowIndex++)
            {
                if (rowIndex == 2)
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                if (rowIndex >= items.Count)
                {
                    continue;
                }
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    object cellValue = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    // Dates become short date strings in the current culture, which may be the
                    // grid's culture set by SetCulture.
                    if (cellValue != null && cellValue is DateTime)
                    {
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }
                    if (cellValue != null && cellValue is decimal)
                    {
                        cellValue = Decimal.Round((decimal)cellValue, 2);
                    }
                    // Offset by the two title rows plus the header row when present.
                    int rowIndexInSheet = startRowIndex + rowIndex + 2;
                    int columnIndexInSheet = startColumnIndex + columnIndex;

                    if (cellValue != null && cellValue is decimal)
                    {
                        double result = 0;
                        result = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[rowIndexInSheet, columnIndexInSheet].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndexInSheet, columnIndexInSheet].SetValue(result);

                    }
                    else
                    {
                        string replapce = "";
                        worksheet.Cells[rowIndexInSheet, columnIndexInSheet].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), replapce, "", RegexOptions.Compiled) : null);
                    }

                    worksheet.Cells[rowIndexInSheet, columnIndexInSheet].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private static double PointToPixelConverter(double point)
        {
            // Converts points to pixels at 0.75 points per pixel: 20pt gives about 26.67, 30 gives
            // 40, 60 gives 80.
            return (point) / 0.75d;
        }
        #region Cleanup
        public override void Cleanup()
        {
            // Each child view model is cleaned before its reference is dropped, then the invoice
            // list, command fields and quick links, with base.Cleanup last.
            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }

            if (_searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }

            if (_accountingCompanyDetail != null)
            {
                _accountingCompanyDetail.Cleanup();
                _accountingCompanyDetail = null;
            }

            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            CleanupPurchaseLedgerInvoiceList();

            // Nulling command fields makes the lazy getters build new commands if read after
            // cleanup.
            _searchCommand = null;
            _clearCommand = null;
            _exportCommand = null;
            _additionalColumnCheckUncheckedCommand = null;
            _downloadRemittanceAdviceDocumentCommand = null;
            if (_quickLinks != null)
            {
                _quickLinks.Cleanup();
                _quickLinks = null;
            }

            base.Cleanup();
        }

        private void CleanupAgentsLedgerInvoiceList()
        {
            // Clears the list and drops the reference without calling CleanupItems or Cleanup on
            // it, unlike CleanupPurchaseLedgerInvoiceList.
            if (_purchaseLedgerInvoiceList != null)
            {
                _purchaseLedgerInvoiceList.Clear();
                _purchaseLedgerInvoiceList = null;
            }
        }

        private void CleanupPurchaseLedgerInvoiceList()
        {
            // Clears, cleans the items, cleans the list itself, then nulls the backing field
            // directly, so no PropertyChanged fires; bindings see the change only when Search
            // assigns the new list through the property.
            if (_purchaseLedgerInvoiceList != null)
            {
                _purchaseLedgerInvoiceList.Clear();
                _purchaseLedgerInvoiceList.CleanupItems();
                _purchaseLedgerInvoiceList.Cleanup();
                _purchaseLedgerInvoiceList = null;
            }
        }

        #endregion
    }
}

/*
 * Drives the purchase ledger screen for one selected filter item (vessel, office, group or
 * accounting company). It turns the selection into a search request, loads either a purchase
 * ledger invoice list or an invoice comparator list, and supports document downloads, navigation
 * and Excel export. Refresh is the entry point: for items that need the full load it fetches the
 * accounting company's details and status, builds SearchRequest with default values and runs
 * Search. Search reads SearchRequest and the additional-column flags, rebuilds the matching child
 * list and refreshes it; the export and clear-filter commands are re-checked when that list
 * finishes loading. Network loads replace the base class's current cancellation token before each
 * call, and Cleanup releases child view models and the messenger registration.
 */
using EvraTo.Framework.Ledger.ViewModel.Data;
namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Vessel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Data;
    using static Data.Enumerations;
    using Framework.Common.Model.DocumentAPI;
    using Framework.Common.Model.Finance;
    using Framework.Common.Module.Helper.Data;
    using Framework.Common.Module.Patterns.ListDetailView;
    using Framework.Common.Module.ViewModel.Data;
    using Framework.Common.Module.ViewModel.Filters;
    using Framework.Common.Module.ViewModel.Lookups;
    using Framework.Common.Module.ViewModel.VesselQuickLinks;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Services;
    using Framework.Common.Services.Default;
    using Framework.Common.ViewModel;
    using Framework.Common.ViewModel.Menu;
    using Framework.Resource.Controls;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model;
    using AccountingCompanyStatus = EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyStatus;
    using ChartAccountDetailResponse = EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse;
    using DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize;
    using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
    using VGridView = EvraTo.Framework.Resource.Controls.VGridView;

    /// <summary>
    /// Detail view model behind the vessel purchase ledger page. It holds the search parameters,
    /// the two result lists (only one is in use per search, chosen by the status category) and the
    /// accounting company header data shown above them.
    /// </summary>
    public class VesselPurchaseLedgerItemViewModel : DetailViewModel
    {
        #region Private Members

        /// <summary>
        /// Additional company information from GetAccCompanyAdditionalInfo; Search reads its
        /// IsInactive flag to decide whether the ledger list shows the inactive vessel toast.
        /// </summary>
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        /// <summary>
        /// The four optional ledger columns the user can tick; each tick toggles one Is...Visible
        /// flag and re-runs Search.
        /// </summary>
        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        /// <summary>
        /// Line descriptions for one voucher, filled by GetLineDetailsListAsync; the same
        /// collection instance is reused and emptied between lookups.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        private DateTime? _purchaseLedgerCutOffDate;
        private string _functionalCurrency;
        /// <summary>
        /// Chart header id of the loaded accounting company, or null when none is loaded; set in
        /// Refresh and handed to the new SearchRequest.
        /// </summary>
        private string _chartHeaderId;
        private PurchaseLedgerSearchRequestViewModel _searchRequest;
        private bool _isInvoiceComparatorSelected;
        private AccCompanyDetail _accountingCompany;
        private bool _isSelectedVoucherPosted;
        private bool _isAccountVisible;
        private bool _isDescriptionVisible;
        private bool _isManagementOfficeVisible;
        private bool _isApprovedDateVisible;
        private PurchaseLedgerListViewModel _purchaseLedgerInvoiceList;
        /// <summary>
        /// Response of the last GetAccountsPayableAccCompany call. It is reset to null before every
        /// call, so UpdateValues only ever reads a response for the company just requested.
        /// </summary>
        private AccountsPayableAccountingCompanyPreview _baseParameter;
        private InvoiceComparatorListViewModel _invoiceComparatorList;
        private string _exportPurchaseLedgerFileName;
        private string _exportInvoiceComparatorFileName;
        private string _accountingCompanyId;
        private string _headerTitle;
        private KPI _accountingCompanyManagement;
        private string _accountingCompanyTitle;
        private string _accountingCompanyDisplay;
        private string _statusId;
        private VesselFilterItem _selectedVessel;
        private bool _headerIsVisible;
        /// <summary>
        /// Last filter item of type MyTaskResponsibility passed to Refresh.
        /// </summary>
        private VesselFilterItem _myResponsibilityMenuItem;
        private UserMenuItem _selectedMenu;
        private VesselManagementDetailViewModel _showVesselMappedDetails;
        /// <summary>
        /// The three dates of the last ledger search as they appear in the export header; each is
        /// null when its field is hidden on the search panel.
        /// </summary>
        private DateTime? _asAtDate;
        private DateTime? _fromEffectiveDate;
        private DateTime? _toEffectiveDate;
        private string _accountName;
        /// <summary>
        /// Second line of the export header, rebuilt by each Search from the values used for that
        /// search; ExportPurchaseLedgerListAsync reads it, so an export describes the last search
        /// run, not unsubmitted edits.
        /// </summary>
        private string _exportSubHeaderText;
        /// <summary>
        /// Taken from the first vessel management detail of the accounting company in
        /// GetAccountingCompanyAsync.
        /// </summary>
        private string _welnerenId;
        /// <summary>
        /// Menus built on first read of SearchActions and ExportActions and then cached, so the
        /// permission checks behind them run once per instance.
        /// </summary>
        private MenuItem _searchActions;
        private MenuItem _exportActions;
        private bool _isPromisedDateVisible;
        private bool _isAdditionalDocVisible;
        private VesselQuickLinksViewModel _quickLinks;
        private bool _isCrewLedgerView;
        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        private RelayCommand<object> _getLineDetailsCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<PurchaseLedgerDetailsViewModel> _downloadInvoiceNonPODocumentCommand;
        private RelayCommand<InvoiceComparatorDetailViewModel> _downloadInvoiceDocumentCommand;
        private RelayCommand<string> _downloadRemittanceAdviceDocumentCommand;
        private RelayCommand<InvoiceComparatorDetailWrapper> _navigateToOrderCommand;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand<VGridView> _exportCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand<VGridView> _clearComparatorInvFilterCommand;
        /// <summary>
        /// Passed as the entity flag to every PurchaseLedgerSearchRequestViewModel built here; it
        /// is false in all constructors.
        /// </summary>
        private readonly bool _isEntity = false;

        #endregion

        #region Public Properties
        
        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get { return _accountingCompanyDetail; }
            set { this.Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value); }
        }

        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { this.Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        public SpecialisedObservableCollection<Lookup> LineDetailsList
        {
            get { return _lineDetailsList; }
            set
            {
                this.Set(() => LineDetailsList, ref _lineDetailsList, value);
            }
        }

        public DateTime? PurchaseLedgerCutOffDate
        {
            get { return _purchaseLedgerCutOffDate; }
            set { this.Set(() => PurchaseLedgerCutOffDate, ref _purchaseLedgerCutOffDate, value); }
        }

        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { this.Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        public PurchaseLedgerSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }

            set { this.Set(() => SearchRequest, ref _searchRequest, value); }
        }
        
        public bool IsInvoiceComparatorSelected
        {
            get { return _isInvoiceComparatorSelected; }

            set { this.Set(() => IsInvoiceComparatorSelected, ref _isInvoiceComparatorSelected, value); }
        }
        /// <summary>
        /// Full accounting company record loaded by id; its first vessel management detail feeds
        /// ManagementTypeDescription and the child item selection in the filter tree.
        /// </summary>
        public AccCompanyDetail AccountingCompany
        {
            get { return _accountingCompany; }
            set
            {
                this.Set(() => AccountingCompany, ref _accountingCompany, value);
                // ManagementTypeDescription has no field of its own and is computed from
                // AccountingCompany, so it must be announced whenever this value changes.
                RaisePropertyChanged(() => ManagementTypeDescription);
            }
        }

        public bool IsSelectedVoucherPosted
        {
            get { return _isSelectedVoucherPosted; }
            set { this.Set(() => IsSelectedVoucherPosted, ref _isSelectedVoucherPosted, value); }
        }
        
        public bool IsAccountVisible
        {
            get { return _isAccountVisible; }
            set { this.Set(() => IsAccountVisible, ref _isAccountVisible, value); }
        }
        
        public bool IsDescriptionVisible
        {
            get { return _isDescriptionVisible; }
            set { this.Set(() => IsDescriptionVisible, ref _isDescriptionVisible, value); }
        }
        
        public bool IsManagementOfficeVisible
        {
            get { return _isManagementOfficeVisible; }
            set { this.Set(() => IsManagementOfficeVisible, ref _isManagementOfficeVisible, value); }
        }
        public bool IsApprovedDateVisible
        {
            get { return _isApprovedDateVisible; }
            set { this.Set(() => IsApprovedDateVisible, ref _isApprovedDateVisible, value); }
        }
        public PurchaseLedgerListViewModel PurchaseLedgerInvoiceList
        {
            get { return _purchaseLedgerInvoiceList; }
            set
            {
                this.Set(() => PurchaseLedgerInvoiceList, ref _purchaseLedgerInvoiceList, value);
            }
        }

        public InvoiceComparatorListViewModel InvoiceComparatorList
        {
            get { return _invoiceComparatorList; }
            set
            {
                this.Set(() => InvoiceComparatorList, ref _invoiceComparatorList, value);
            }
        }
        
        public string ExportPurchaseLedgerFileName
        {
            get { return _exportPurchaseLedgerFileName; }
            set { this.Set(() => ExportPurchaseLedgerFileName, ref _exportPurchaseLedgerFileName, value); }
        }

        public string ExportInvoiceComparatorFileName
        {
            get { return _exportInvoiceComparatorFileName; }
            set { this.Set(() => ExportInvoiceComparatorFileName, ref _exportInvoiceComparatorFileName, value); }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { this.Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        public string HeaderTitle
        {
            get { return _headerTitle; }
            set { this.Set(() => HeaderTitle, ref _headerTitle, value); }
        }

        public KPI AccountingCompanyManagement
        {
            get { return _accountingCompanyManagement; }
            set { this.Set(() => AccountingCompanyManagement, ref _accountingCompanyManagement, value); }
        }

        public string AccountingCompanyTitle
        {
            get { return _accountingCompanyTitle; }
            set { this.Set(() => AccountingCompanyTitle, ref _accountingCompanyTitle, value); }
        }

        public string AccountingCompanyDisplay
        {
            get { return _accountingCompanyDisplay; }
            set { this.Set(() => AccountingCompanyDisplay, ref _accountingCompanyDisplay, value); }
        }

        public string StatusId
        {
            get { return _statusId; }
            set { this.Set(() => StatusId, ref _statusId, value); }
        }

        /// <summary>
        /// Current filter tree item; its Entity decides which search scope and which load path
        /// Refresh takes.
        /// </summary>
        public VesselFilterItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                this.Set(() => SelectedVessel, ref _selectedVessel, value);
                // Setting the item cascades into SelectedMenu, which clears AccountingCompanyId
                // and updates the header, so callers must read the company id again afterwards.
                if (value != null)
                    SelectedMenu = value.Entity;
                else
                    SelectedMenu = null;
            }
        }

        public bool HeaderIsVisible
        {
            get { return _headerIsVisible; }
            set { this.Set(() => HeaderIsVisible, ref _headerIsVisible, value); }
        }

        public UserMenuItem SelectedMenu
        {
            get { return _selectedMenu; }
            set
            {
                // The field is assigned directly, so no PropertyChanged is raised for SelectedMenu
                // itself.
                _selectedMenu = value;
                // Cleared on every change; Refresh reads the id again from the entity's
                // OtherIdentifiers after setting SelectedVessel.
                AccountingCompanyId = null;
                // An accounting company item shows the company header panel. Any other item with
                // display text puts that text in HeaderTitle and hides the panel. A null item or
                // null text leaves HeaderIsVisible as it was.
                if (value != null && value.DisplayText != null && value.UserMenuItemType == UserMenuItemType.AccountingCompany)
                {
                    HeaderIsVisible = true;
                }
                else if (value != null && value.DisplayText != null)
                {
                    HeaderTitle = value.DisplayText;
                    HeaderIsVisible = false;
                }
                // For an accounting company item, re-selects the child entry stored in the menu's
                // Identifier; SetChildItemSelected is async void, so this setter returns before
                // the selection finishes.
                if (SelectedVessel != null && SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.AccountingCompany)
                    SetChildItemSelected();
               
            }
        }

        public VesselManagementDetailViewModel ShowVesselMappedDetails
        {
            get { return this._showVesselMappedDetails; }
            set { this.Set(() => ShowVesselMappedDetails, ref this._showVesselMappedDetails, value); }
        }

        /// <summary>
        /// Office type description of the first vessel management detail of the company. It returns
        /// null when the company, the detail list, the office type or its text is missing, or when
        /// the text is empty.
        /// </summary>
        public string ManagementTypeDescription
        {
            get
            {
                if (AccountingCompany != null && AccountingCompany.VesselManagementDetail != null && AccountingCompany.VesselManagementDetail.Any() &&
                    AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType != null &&
                    !string.IsNullOrEmpty(AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType.VmoDesc))
                    return AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType.VmoDesc;
                else return null;
            }
        }

        /// <summary>
        /// These three are plain auto-properties without notification;
        /// GetVesselManagemenetDetailsForSelectedMenu raises PropertyChanged for them by hand after
        /// assigning.
        /// </summary>
        public string AccountingCompanyStatusDescription { get; set; }

        public DateTime? FinancialYearEndDate { get; set; }

        public DateTime? FinancialYearStartDate { get; set; }

        public MenuItem SearchActions
        {
            // Built lazily on first read and cached; the menu content depends on permissions read
            // at that moment.
            get { return _searchActions ?? (_searchActions = GetSearchActions()); }
        }

        public MenuItem ExportActions
        {
            // Lazily built and cached like SearchActions; its content depends on IsCrewLedgerView
            // at first read, so that flag must be set before the view binds to this property.
            get { return _exportActions ?? (_exportActions = GetExportActions()); }
        }
        
        public bool IsPromisedDateVisible
        {
            get { return _isPromisedDateVisible; }
            set { this.Set(() => IsPromisedDateVisible, ref _isPromisedDateVisible, value); }
        }
        
        public bool IsAdditionalDocVisible
        {
            get { return _isAdditionalDocVisible; }
            set { this.Set(() => IsAdditionalDocVisible, ref _isAdditionalDocVisible, value); }
        }
        public VesselQuickLinksViewModel QuickLinks
        {
            get { return _quickLinks; }
            set { this.Set(() => QuickLinks, ref _quickLinks, value); }
        }
        public bool IsCrewLedgerView
        {
            get { return _isCrewLedgerView; }
            set { this.Set(() => IsCrewLedgerView, ref _isCrewLedgerView, value); }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is created on first read and then reused. Cleanup nulls most of these
        /// fields, so reads after Cleanup create new instances.
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get { return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber)); }
        }

        public RelayCommand<object> GetLineDetailsCommand
        {
            get { return _getLineDetailsCommand ?? (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList)); }
        }

        public RelayCommand SearchCommand
        {
            // Enabled only while CanSearch holds; SearchRequest is given
            // RaiseCanSearchCommandExecute so that edits to the search fields make this command
            // re-check.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        public RelayCommand<PurchaseLedgerDetailsViewModel> DownloadInvoiceNonPODocumentCommand
        {
            get { return _downloadInvoiceNonPODocumentCommand ?? (_downloadInvoiceNonPODocumentCommand = new RelayCommand<PurchaseLedgerDetailsViewModel>(DownloadInvoiceNonPODocument)); }
        }

        public RelayCommand<InvoiceComparatorDetailViewModel> DownloadInvoiceDocumentCommand
        {
            get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<InvoiceComparatorDetailViewModel>(DownloadInvoiceDocument)); }
        }
        public RelayCommand<string> DownloadRemittanceAdviceDocumentCommand
        {
            get { return _downloadRemittanceAdviceDocumentCommand ?? (_downloadRemittanceAdviceDocumentCommand = new RelayCommand<string>(DownloadRemittanceAdviceDocument)); }
        }

        public RelayCommand<InvoiceComparatorDetailWrapper> NavigateToOrderCommand
        {
            get { return _navigateToOrderCommand ?? (_navigateToOrderCommand = new RelayCommand<InvoiceComparatorDetailWrapper>(NavigateOrder)); }
        }

        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        public RelayCommand<VGridView> ExportCommand
        {
            // CanExport always returns true, so whether the grid data is ready is checked inside
            // ExportPurchaseLedgerList instead.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportPurchaseLedgerList, CanExport)); }
        }

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); }
        }

        public RelayCommand<VGridView> ClearComparatorInvFilterCommand
        {
            get { return _clearComparatorInvFilterCommand ?? (_clearComparatorInvFilterCommand = new RelayCommand<VGridView>(ClearComparatorInvFilters, CanClearComparatorInvFilters)); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the non-crew ledger view. The crew flag stays false, which selects the non-crew
        /// security keys, export menu entry and file names.
        /// </summary>
        public VesselPurchaseLedgerItemViewModel(INavigationContext context)
            : base(context)
        {
            _isEntity = false;
            
            // Offers exactly four optional columns (Account, Description, ManagementOffice,
            // ApprovedDate), all unticked, so the matching visibility flags start false and the
            // first search fetches none of the extra fields.
            this.AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(
                EnumsHelper.GetValues<PurchaseLedgerListAdditionalColumnsEnum>().
                Where(x =>
                    x == PurchaseLedgerListAdditionalColumnsEnum.Account ||
                    x == PurchaseLedgerListAdditionalColumnsEnum.Description ||
                    x == PurchaseLedgerListAdditionalColumnsEnum.ManagementOffice ||
                    x == PurchaseLedgerListAdditionalColumnsEnum.ApprovedDate)
                    .Select(x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());

            // Refresh data of the list
            Messenger.Default.Register<string>(this, "RefreshVesselPurchaseLedgerToken",
                RefreshPromiseDate);
            
            // IsInvoiceComparatorSelected is still false here, so this reduces to the permission
            // behind the non-crew security key; Search recomputes it after each status change.
            this.IsAdditionalDocVisible = !IsInvoiceComparatorSelected && this.VMService.ModuleService.GetSecurityKey("Ledger", "A336B34E-41F4-4DF1-BB7E-33C74CEC2333").Permission;
        }

        // For Designer only
        public VesselPurchaseLedgerItemViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Fills sample search data and a comparator list only when a designer hosts the view,
            // so the layout can be previewed without services.
            if (this.IsInDesignMode)
            {
                SearchRequest = new PurchaseLedgerSearchRequestViewModel(NavigationContext.DesignContext(), "tqah", "ch00000001", null, true, null);

                SearchRequest.SelectedClientInvoiceStatus = InvoiceStatusViewCategory.OpenStatus;
                SearchRequest.HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext.DesignContext(), null, "LEDGER")
                {
                    SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                    {
                        AccountId = "160031ID"
                    }, NavigationContext)
                };
                IsInvoiceComparatorSelected = true;
                InvoiceComparatorList = new InvoiceComparatorListViewModel(NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// Same setup as the first constructor, with the crew flag stored first. That flag later
        /// selects the crew security keys and is passed to SearchRequest, the ledger list, the
        /// export menu and the export file and header names.
        /// </summary>
        public VesselPurchaseLedgerItemViewModel(INavigationContext context, bool isCrewLedgerView)
          : base(context)
        {
            _isEntity = false;
            IsCrewLedgerView = isCrewLedgerView;
            this.AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(
                EnumsHelper.GetValues<PurchaseLedgerListAdditionalColumnsEnum>().
                Where(x =>
                    x == PurchaseLedgerListAdditionalColumnsEnum.Account ||
                    x == PurchaseLedgerListAdditionalColumnsEnum.Description ||
                    x == PurchaseLedgerListAdditionalColumnsEnum.ManagementOffice ||
                    x == PurchaseLedgerListAdditionalColumnsEnum.ApprovedDate)
                    .Select(x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());

            // Refresh data of the list
            Messenger.Default.Register<string>(this, "RefreshVesselPurchaseLedgerToken",
                RefreshPromiseDate);

            // Uses the crew security key, matching the check Search performs when IsCrewLedgerView
            // is true.
            this.IsAdditionalDocVisible = !IsInvoiceComparatorSelected && this.VMService.ModuleService.GetSecurityKey("Ledger", "57FAD8E3-9322-4059-AD4D-A76FB86E4AB6").Permission;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point when the user picks a filter item. It is async void, so callers do not wait
        /// for the company load or the first search, and exceptions other than cancellation are not
        /// returned to them.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Get selected vessel
            if (parameter != null)
            {
                // A parameter that is not a VesselFilterItem yields null here; setting
                // SelectedVessel also resets SelectedMenu and AccountingCompanyId through the
                // setters.
                SelectedVessel = parameter as VesselFilterItem;
                if (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.MyTaskResponsibility)
                {
                    _myResponsibilityMenuItem = SelectedVessel;
                }
            }

            if (SelectedVessel != null)
            {
                // The condition reduces to: items of type Office, VesselCode, VesselGroup,
                // VesselFlag or Vessel only run the base refresh. Every other type, for example
                // AccountingCompany or MyTaskResponsibility, goes through the full load below.
                if (!(SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.Office &&
                      SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.VesselCode &&
                      SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.VesselGroup &&
                      SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.VesselFlag) ||
                     SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    base.Refresh();
                }
                else
                {
                    AccountingCompanyId = null;
                    if (SelectedVessel.Entity.OtherIdentifiers != null && SelectedVessel.Entity.OtherIdentifiers.Any() &&
                        SelectedVessel.Entity.OtherIdentifiers.ContainsKey("CoyId"))
                    {
                        // The company id comes from the "CoyId" entry of OtherIdentifiers; items
                        // without that entry keep AccountingCompanyId null and search by menu item
                        // instead.
                        AccountingCompanyId = (string)SelectedVessel.Entity.OtherIdentifiers["CoyId"];
                    }
                    HeaderTitle = SelectedVessel.Entity.DisplayText;
                    if (string.IsNullOrEmpty(HeaderTitle))
                    {
                        // Falls back to the enum description of the item type when the item has no
                        // display text.
                        HeaderTitle = SelectedVessel.Entity.UserMenuItemType.GetDescription();
                    }

                    if (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.AccountingCompany)
                    {
                        // Only accounting company items load company data. Awaiting it here means
                        // AccountingCompany is already set when _chartHeaderId and SearchRequest
                        // are built just below.
                        await SelectedAccountingCompanyChanged(AccountingCompanyId);
                    }
                    RaisePropertyChanged(() => ManagementTypeDescription);
                    //Show vessel mapped to show company
                    ShowVesselMappedDetails = new VesselManagementDetailViewModel(new VesselManagementDetail(), base.NavigationContext);

                    if (AccountingCompany != null)
                    {
                        this._chartHeaderId = AccountingCompany.ChhId;
                    }
                    else
                    {
                        this._chartHeaderId = null;
                    }
                    //Set the search request parameter
                    this.SearchRequest = new PurchaseLedgerSearchRequestViewModel(this.NavigationContext, AccountingCompanyId, _chartHeaderId, this.RaiseCanSearchCommandExecute, _isEntity, SelectedVessel.Entity, this.HeaderIsVisible, false, false, this.IsCrewLedgerView);
                    this.SearchRequest.SetDefaultParameters();

                    if (SearchRequest.HavingAccountLookup != null)
                        SearchRequest.HavingAccountLookup.Clear();

                    // Replaces the shared token so that loads started for the previously selected
                    // item no longer hold the current one.
                    ReleaseCurrentCancelationToken();

                    CancellationToken token = CreateCurrentCancelationToken();

                    // Defaults are applied again after the account lookup has been cleared, so the
                    // first search starts from a fully reset request.
                    if (SearchRequest != null)
                        SearchRequest.SetDefaultParameters();

                    // Runs the first search with the new defaults. The non-generic RelayCommand's
                    // action takes no argument, so the value true passed here is not used by
                    // Search.
                    SearchCommand.Execute(true);
                    base.Refresh(SelectedVessel);
                }
            }
            // Quick links are rebuilt on every Refresh, for every item type including the ones
            // that only ran the base refresh.
            QuickLinks = new VesselQuickLinksViewModel();
            QuickLinks.Refresh();
        }

        /// <summary>
        /// Loads the header data for an accounting company. An empty or whitespace id skips all
        /// service calls: it re-selects the stored child item if there is one and clears
        /// AccountingCompany, so ManagementTypeDescription and _chartHeaderId fall back to null.
        /// </summary>
        private async Task SelectedAccountingCompanyChanged(string coyId)
        {
            if (string.IsNullOrWhiteSpace(coyId))
            {
                if (_selectedMenu != null && !string.IsNullOrEmpty(_selectedMenu.Identifier))
                {
                    await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier);
                }
                AccountingCompany = null;
                return;
            }

            try
            {
                // Replaces the shared token; a load still running for a previously selected
                // company keeps its own token value.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                AddIsBusy();

                // Additional info and the company record are fetched in parallel with the same
                // token; they write different properties, so their completion order does not
                // matter.
                await Task.WhenAll(
                    GetAccountCompanyAdditionalInfo(coyId, token),
                    GetAccountingCompanyAsync(coyId, token)
                    );
                // Runs after both, so the child item selection done in GetAccountingCompanyAsync
                // has finished; this call replaces the token once more.
                await GetVesselManagemenetDetailsForSelectedMenu(coyId);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Only cancellation is swallowed above; any other exception still passes through
                // here and then up into Refresh.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Get the vessel management details for selected accounting company 
        /// </summary>
        /// <param name="accountingCompanyId">AccountingCompaxny ID</param>
        private async Task GetVesselManagemenetDetailsForSelectedMenu(string accountingCompanyId)
        {
            // Takes a fresh token for this call, independent of the one passed to the parallel
            // loads before it.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            _baseParameter = null;
            try
            {
                _baseParameter =
                    await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountsPayableAccCompany(
                        new GetAccountsPayableAccCompanyRequest { AccountingCompanyId = accountingCompanyId }, cancelToken);
            }
            catch (OperationCanceledException) { }
            // When the call was cancelled or returned nothing, the status, dates and currency keep
            // the values of the previously loaded company.
            if (_baseParameter != null)
            {

                AccountingCompanyStatusDescription = _baseParameter.AccountingCompanyStatusDescription;
                FinancialYearStartDate = _baseParameter.FinancialYearStartDate;
                FinancialYearEndDate = _baseParameter.FinancialYearEndDate;
                FunctionalCurrency = _baseParameter.FunctionalCurrency;
                RaisePropertyChanged(() => FinancialYearStartDate);
                RaisePropertyChanged(() => FinancialYearEndDate);
                RaisePropertyChanged(() => FunctionalCurrency);
                RaisePropertyChanged(() => AccountingCompanyStatusDescription);
                // UpdateValues reads _baseParameter without a null check, so it is only called
                // here, after the check above.
                UpdateValues();
            }
        }

        /// <summary>
        /// Derives the header display values from _baseParameter, which must be non-null.
        /// </summary>
        private void UpdateValues()
        {
            // The status id is compared with the key values of Open, Closed and Hold in that
            // order; any other value, including null, gives InActiveAccounting.
            AccountingCompanyManagement = _baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Open) ?
                                        AccountingCompanyManagement = KPI.OpenAccounting :
                                        (_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Closed) ?
                                        AccountingCompanyManagement = KPI.ClosedAccounting :
                                        (_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Hold) ?
                                        AccountingCompanyManagement = KPI.OnHoldAccounting : AccountingCompanyManagement = KPI.InActiveAccounting));
            // Multi-vessel companies show the fixed text "Multi vessels"; others show their vessel
            // name, which may be null.
            AccountingCompanyTitle = _baseParameter.IsMultiVesselCompany ? "Multi vessels" : _baseParameter.VesselName;
            // With company id C1 and title "Multi vessels" the display is "C1 - Multi vessels";
            // when the id is null or the title empty, only the id is shown.
            AccountingCompanyDisplay = (_baseParameter.AccountingCompanyId != null && !string.IsNullOrEmpty(AccountingCompanyTitle)) ? string.Format("{0} - {1}", _baseParameter.AccountingCompanyId, AccountingCompanyTitle) : _baseParameter.AccountingCompanyId;
            // The status key value is mapped to an AccountingCompanyDisplayStatus item name,
            // parsed, and shown by its description; Enum.Parse throws if the key value maps to no
            // item. An empty status id gives an empty string.
            StatusId = !string.IsNullOrEmpty(_baseParameter.AccountingCompanyStatusId)
                           ? EnumsHelper.GetDescription<AccountingCompanyDisplayStatus>((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), _baseParameter.AccountingCompanyStatusId)))
                           : "";
        }

        /// <summary>
        /// Applies the result only when one came back, so a cancelled call leaves the previous
        /// AccountingCompanyDetail in place.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId, CancellationToken token)
        {
            AccountingCompanyDetail entity = null;
            try
            {
                var detail = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
                entity = detail;
            }
            catch (OperationCanceledException) { }
            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, base.NavigationContext);
            }
        }

        /// <summary>
        /// Loads the full company record and, for an accounting company menu item, points the
        /// filter tree at the company's first managed vessel.
        /// </summary>
        private async Task GetAccountingCompanyAsync(string coyId, CancellationToken token)
        {
            try
            {
                AccountingCompany = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
                // Reads _selectedMenu without a null check, so it relies on SelectedMenu having
                // been set through SelectedVessel before this call.
                if (_selectedMenu.UserMenuItemType == UserMenuItemType.AccountingCompany && AccountingCompany != null && AccountingCompany.VesselManagementDetail != null && AccountingCompany.VesselManagementDetail.Any())
                {

                    // Rewrites the menu item's Identifier with the first detail's vessel id;
                    // SetChildItemSelected and later calls from the SelectedMenu setter select
                    // that vessel as the child entry.
                    _selectedMenu.Identifier = AccountingCompany.VesselManagementDetail.FirstOrDefault().VesId;
                    _welnerenId = AccountingCompany.VesselManagementDetail.FirstOrDefault().WelnerenId;
                    await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier);
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Fire-and-forget helper for the SelectedMenu setter, which cannot await; it does nothing
        /// until the menu item carries an Identifier.
        /// </summary>
        private async void SetChildItemSelected()
        {
            if (_selectedMenu != null && !string.IsNullOrEmpty(_selectedMenu.Identifier))
            {
                await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier);
            }
        }

        /// <summary>
        /// Variant that manages its own busy indicator and token. It releases the current token and
        /// then reads it through GetCurrentCancellationToken instead of creating one.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            AccountingCompanyDetail entity = null;
            try
            {
                var detail = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
                entity = detail;
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, base.NavigationContext);
            }
        }

        /// <summary>
        /// Handler for ticking or unticking an optional column. Items that are not column wrappers,
        /// or arriving before SearchRequest exists, are ignored.
        /// </summary>
        public void SetSelectedColumnsNumber(object item)
        {
            PurchaseLedgerListAdditionalColumnsWrapper wrapper = null;
            if (item != null)
            {
                wrapper = item as PurchaseLedgerListAdditionalColumnsWrapper;
            }

            if (SearchRequest != null && AdditionalColumnsWrapper != null && wrapper != null)
            {
                // Recounts all ticked wrappers instead of adjusting by one; with Account and
                // Description ticked the count is 2, and unticking Description makes it 1.
                AdditionalColumnsWrapper.SelectedItemCount =
                 AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                // Each known column updates its visibility flag and re-runs Search, because Search
                // copies these flags into the ledger request (IsFetchAccount, IsFetchInvoiceText,
                // IsApprovedDate, IsMgmtOffice) and the server only returns those fields when
                // asked.
                if (wrapper.AdditionalColumn as PurchaseLedgerListAdditionalColumnsEnum? == PurchaseLedgerListAdditionalColumnsEnum.Account)
                {
                    IsAccountVisible = wrapper.IsSelected;
                    Search();
                }
                else if (wrapper.AdditionalColumn as PurchaseLedgerListAdditionalColumnsEnum? == PurchaseLedgerListAdditionalColumnsEnum.Description)
                {
                    IsDescriptionVisible = wrapper.IsSelected;
                    Search();
                }
                else if (wrapper.AdditionalColumn as PurchaseLedgerListAdditionalColumnsEnum? == PurchaseLedgerListAdditionalColumnsEnum.ApprovedDate)
                {
                    IsApprovedDateVisible = wrapper.IsSelected;
                    Search();
                }
                else if (wrapper.AdditionalColumn as PurchaseLedgerListAdditionalColumnsEnum? == PurchaseLedgerListAdditionalColumnsEnum.ManagementOffice)
                {
                    IsManagementOfficeVisible = wrapper.IsSelected;
                    Search();
                }
            }
        }

        /// <summary>
        /// Runs one search from the current SearchRequest. The status category picks the mode:
        /// InvoiceStatusForReview loads the invoice comparator list, every other status loads the
        /// purchase ledger list. SearchRequest must be set before this is called.
        /// </summary>
        public void Search()
        {
            // Just for the first time
            if (IsInitialLoad == true)
            {
                IsInitialLoad = false;
            }

            // Both lists are reset first, so the old rows are gone even when the account range
            // check below stops the search early.
            Reset();

            // The review status switches the page to comparator mode; the view shows only one of
            // the two lists.
            IsInvoiceComparatorSelected = SearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.InvoiceStatusForReview;
                       
            // The flag is false only for AsAtDate, PartialAccruals and TotalAccruals; every other
            // status counts as posted vouchers.
            IsSelectedVoucherPosted = !(SearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AsAtDate ||
                                      SearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PartialAccruals ||
                                      SearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.TotalAccruals);

            IsPromisedDateVisible = (SearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.OpenStatus);
            if (IsCrewLedgerView)
            {
                // The extra document column is hidden in comparator mode and otherwise depends on
                // the security key matching the view, crew or non-crew.
                this.IsAdditionalDocVisible = !IsInvoiceComparatorSelected && this.VMService.ModuleService.GetSecurityKey("Ledger", "57FAD8E3-9322-4059-AD4D-A76FB86E4AB6").Permission;
            }
            else
            {
                this.IsAdditionalDocVisible = !IsInvoiceComparatorSelected && this.VMService.ModuleService.GetSecurityKey("Ledger", "A336B34E-41F4-4DF1-BB7E-33C74CEC2333").Permission;
            }
            RaisePropertyChanged(() => IsPromisedDateVisible);

            // If Invoice comparator selected from P&L status ....
            if (IsInvoiceComparatorSelected == true)
            {
                // Example header for comparator mode: "Status - InvoiceStatusForReview
                // Supplier Name - " followed by the supplier, or nothing when none is entered.
                _exportSubHeaderText = "Status - " + (SearchRequest != null && SearchRequest.Entity != null ? SearchRequest.Entity.StatusCategory.ToString() : "") + "      ";
                _exportSubHeaderText += "Supplier Name - " +
                                        (SearchRequest != null && SearchRequest.Entity != null && !string.IsNullOrWhiteSpace(SearchRequest.Entity.SupplierName) ? SearchRequest.Entity.SupplierName : "");

                if (ClearComparatorInvFilterCommand != null)
                {
                    ClearComparatorInvFilterCommand.RaiseCanExecuteChanged();
                }

                // A new comparator list is built on every search instead of reusing the old one.
                InvoiceComparatorList = new InvoiceComparatorListViewModel(base.NavigationContext);

                // The list is scoped by company id when one is known, otherwise by the selected
                // menu item; exactly one of the two is set.
                if (!string.IsNullOrEmpty(AccountingCompanyId))
                {
                    InvoiceComparatorList.AccoutingCompanyId = AccountingCompanyId;
                    InvoiceComparatorList.UserMenuItem = null;
                }
                else
                {
                    InvoiceComparatorList.AccoutingCompanyId = null;
                    InvoiceComparatorList.UserMenuItem = SelectedMenu;
                }
                if (SearchRequest != null && InvoiceComparatorList != null)
                {
                    InvoiceComparatorList.SupplierName = SearchRequest.SupplierName;
                }
                InvoiceComparatorList.Refresh();
                // When loading ends, export and clear-filter commands re-check, since their
                // readiness depends on the list being idle and fully paged.
                InvoiceComparatorList.OnRefreshComplete += () =>
                {
                    if (ExportCommand != null)
                    {
                        ExportCommand.RaiseCanExecuteChanged();
                    }
                    if (ClearComparatorInvFilterCommand != null)
                    {
                        ClearComparatorInvFilterCommand.RaiseCanExecuteChanged();
                    }
            };
            }
            else
            {
                _exportSubHeaderText = "";

                if (SearchRequest != null)
                {
                    // Stops the search when both account codes are filled and the From code sorts
                    // after the To code, for example From "5000" and To "4000"; the To selection
                    // is then cleared and no new list is built.
                    if (SearchRequest.Entity != null && !string.IsNullOrWhiteSpace(SearchRequest.Entity.FromAccountCode) &&
                        !string.IsNullOrWhiteSpace(SearchRequest.Entity.ToAccountCode) &&
                        string.Compare(SearchRequest.Entity.FromAccountCode,SearchRequest.Entity.ToAccountCode) == 1)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning,
                               "To Account Code should be greater than From Account Code.");
                        SearchRequest.ToAccountLookup.SelectedItem = null;
                        return;
                    }

                    // The export header collects "Label - value" pairs joined by six spaces; date
                    // parts appear only when their field is visible and use the "dd MMM yyyy"
                    // format, and the account part only when the account search applies.
                    _exportSubHeaderText = "Status - " + (SearchRequest != null && SearchRequest.Entity != null ? SearchRequest.Entity.StatusCategory.ToString() : "") + "      ";
                    _asAtDate = SearchRequest.IsAtDateVisible && SearchRequest.Entity != null ? SearchRequest.Entity.AsAtDate : null;
                    _exportSubHeaderText += (SearchRequest.IsAtDateVisible ? "As At Date - " + (_asAtDate != null ? _asAtDate.Value.Date.ToString("dd MMM yyyy") : "") + "      " : "");
                    _fromEffectiveDate = SearchRequest.AreFromToDatesVisible && SearchRequest.Entity != null ? SearchRequest.Entity.FromEffectiveDate : null;
                    _exportSubHeaderText += (SearchRequest.AreFromToDatesVisible ? "From Date - " + (_fromEffectiveDate != null ? _fromEffectiveDate.Value.Date.ToString("dd MMM yyyy") : "") + "      " : "");
                    _toEffectiveDate = SearchRequest.AreFromToDatesVisible && SearchRequest.Entity != null ? SearchRequest.Entity.ToEffectiveDate : null;
                    _exportSubHeaderText += (SearchRequest.AreFromToDatesVisible ? "To Date - " + (_toEffectiveDate != null ? _toEffectiveDate.Value.Date.ToString("dd MMM yyyy") : "") + "      " : "");
                    _exportSubHeaderText += "Supplier Name - " +
                                        (SearchRequest != null && SearchRequest.Entity != null ? SearchRequest.Entity.SupplierName : "") + "      ";
                    // The account shown in the header is the display text of the selected "having
                    // account" lookup item, or empty when none is selected.
                    _accountName = SearchRequest.IsAccountCodeSearchParameterApplicable && SearchRequest.HavingAccountLookup != null && SearchRequest.HavingAccountLookup.SelectedItem != null ? SearchRequest.HavingAccountLookup.SelectedItem.ChartAccountDisplay : "";
                    _exportSubHeaderText += SearchRequest.IsAccountCodeSearchParameterApplicable ? "Account Code - " + _accountName : "";
                }

                // The inactive vessel toast is shown for accounting companies only once their
                // detail is loaded and not inactive, for every other item type except MyTaskList,
                // and never when the entity is null.
                bool showInActiveVesselToast = false;
                if (SelectedVessel.Entity != null && SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.AccountingCompany)
                {
                    if (AccountingCompanyDetail != null)
                    {
                        showInActiveVesselToast = !AccountingCompanyDetail.IsInactive;
                    }
                }
                else if (SelectedVessel.Entity != null && SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.MyTaskList)
                {
                    showInActiveVesselToast = true;
                }
                
                if (ClearFilterCommand != null)
                {
                    ClearFilterCommand.RaiseCanExecuteChanged();
                }


                // A new ledger list is built on every search, passing the toast decision and the
                // crew flag.
                PurchaseLedgerInvoiceList = new PurchaseLedgerListViewModel(base.NavigationContext, VesselEntityType.Vessel, showInActiveVesselToast, false, this.IsCrewLedgerView);
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest = new PurchaseLedgerInvoiceSearchRequest();
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AccountingCompanyId = SearchRequest.Entity.AccountingCompanyId;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.MenuItem = SearchRequest.Entity.MenuItem;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.StatusCategory = SearchRequest.Entity.StatusCategory;
                //time should 00
                var asAtDate = SearchRequest.Entity.AsAtDate ?? DateTime.Now;
                // Dates are cut to midnight and a missing date falls back to today; a value of
                // 14:35 on some day becomes 00:00 on that day.
                var asAtDate1 = new DateTime?(new DateTime(asAtDate.Year, asAtDate.Month, asAtDate.Day));

                var FrmEffDt = SearchRequest.Entity.FromEffectiveDate ?? DateTime.Now;
                var FrmEffDt1 = new DateTime?(new DateTime(FrmEffDt.Year, FrmEffDt.Month, FrmEffDt.Day));

                var ToEffDt = SearchRequest.Entity.ToEffectiveDate ?? DateTime.Now;
                var ToEffDt1 = new DateTime?(new DateTime(ToEffDt.Year, ToEffDt.Month, ToEffDt.Day));
                //end:: time should 00
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AsAtDate = SearchRequest.IsAtDateVisible ? asAtDate1 : default(DateTime?);
                // Dates whose fields are hidden are sent as null, whatever values the request
                // entity still holds.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.FromEffectiveDate = SearchRequest.AreFromToDatesVisible ? FrmEffDt1 : default(DateTime?);
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.ToEffectiveDate = SearchRequest.AreFromToDatesVisible ? ToEffDt1 : default(DateTime?);
                // The account codes are sent only when the account search applies, and the To code
                // only when a From code is also present.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.FromAccountCode = SearchRequest.IsAccountCodeSearchParameterApplicable ? SearchRequest.Entity.FromAccountCode : null;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.ToAccountCode = SearchRequest.IsAccountCodeSearchParameterApplicable && !string.IsNullOrWhiteSpace( SearchRequest.Entity.FromAccountCode) ? SearchRequest.Entity.ToAccountCode : null;
                // The optional column flags decide which extra fields the server returns for the
                // ledger rows.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsFetchAccount = IsAccountVisible;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsForEntityAccountingCompany = false;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsFetchInvoiceText = IsDescriptionVisible;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsApprovedDate = IsApprovedDateVisible;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsMgmtOffice = IsManagementOfficeVisible;
                // A blank or missing supplier name is sent as an empty string instead of null.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.SupplierName = !(SearchRequest == null || SearchRequest.Entity == null || string.IsNullOrWhiteSpace(SearchRequest.Entity.SupplierName)) ? SearchRequest.Entity.SupplierName : string.Empty;
                // Context visibility is switched off only when the entity's status category is
                // InvoiceStatusForReview.
                PurchaseLedgerInvoiceList.SetContextVisibilty(SearchRequest.Entity.StatusCategory != InvoiceStatusViewCategory.InvoiceStatusForReview);
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsCrewLedgerView = IsCrewLedgerView;
                PurchaseLedgerInvoiceList.Refresh();
                // As in comparator mode, export and clear-filter commands re-check once the ledger
                // list has finished loading.
                PurchaseLedgerInvoiceList.OnRefreshComplete += () =>
                {
                    if (ExportCommand != null)
                    {
                        ExportCommand.RaiseCanExecuteChanged();
                    }
                    
                    if (ClearFilterCommand != null)
                    {
                        ClearFilterCommand.RaiseCanExecuteChanged();
                    }
                };
            }
        }

        /// <summary>
        /// A search needs a status and a complete date set for the visible date fields: both From
        /// and To when the range is shown, the As At date when that is shown, or nothing when
        /// neither is shown. With the As At field visible and empty, and the range hidden, it
        /// returns false.
        /// </summary>
        protected bool CanSearch()
        {
            return (SearchRequest != null && SearchRequest.SelectedClientInvoiceStatus.HasValue &&
                ((SearchRequest.AreFromToDatesVisible && SearchRequest.FromDate.HasValue  && SearchRequest.ToDate.HasValue) ||
                (SearchRequest.IsAtDateVisible && SearchRequest.AsAtDate.HasValue) ||
                (SearchRequest.AreFromToDatesVisible == false && SearchRequest.IsAtDateVisible == false)));
        }

        /// <summary>
        /// Handler for the "RefreshVesselPurchaseLedgerToken" message registered in the
        /// constructors; the message content is not used and the current search is simply re-run.
        /// </summary>
        private void RefreshPromiseDate(string parameter)
        {
            Search();
        }

        /// <summary>
        /// Loads line descriptions for a voucher number passed by the view. It only acts when
        /// Parameter is an AccountingCompanyPreviewWrapperViewModel whose entity has a company id
        /// and the voucher is a non-blank string.
        /// </summary>
        private async void GetLineDetailsList(object voucher)
        {
            var voucherNumber = voucher as string;

            AccountingCompanyPreviewWrapperViewModel param = Parameter as AccountingCompanyPreviewWrapperViewModel;

            if (param != null)
            {
                // Get account Destil - Line description
                if (!string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(param.Entity.AccountingCompanyId))
                {
                    await GetLineDetailsListAsync(param.Entity.AccountingCompanyId, voucherNumber);
                }
            }
        }

        /// <summary>
        /// Reuses one collection across lookups: created on first use, emptied on later ones, so
        /// the view binding stays on the same instance.
        /// </summary>
        private async Task GetLineDetailsListAsync(string coyId, string voucherNumber)
        {
            List<Lookup> result = null;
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
            // The busy state is set on the collection itself, not on this view model, so only the
            // line details area shows loading.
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

        //Clear the search and set default parameters
        private void Clear()
        {
            // Keeps the same SearchRequest instance and only restores its default values before
            // searching again.
            SearchRequest.SetDefaultParameters();

            Search();
        }

        /// <summary>
        /// Downloads the document of a non-PO ledger row and opens it. A null row does nothing; the
        /// busy indicator covers only the download call.
        /// </summary>
        private async void DownloadInvoiceNonPODocument(PurchaseLedgerDetailsViewModel selectedDocument)
        {
            if (selectedDocument != null)
            {
                AddIsBusy();

                try
                {
                    string path = string.Empty;

                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    // The request identifies the document by the row's entity id, accounting
                    // company and voucher number.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
                        new DownloadInvoiceDocumentRequest
                        {
                            EttId = selectedDocument.DocumentEttId,
                            CoyId = selectedDocument.AccountingCompanyID,
                            InhVoucher = selectedDocument.VoucherNumber
                        }, cancelToken);

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        // The returned local path is passed to Process.Start so the file opens in
                        // its associated application; a blank path means nothing opens.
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

        private void DownloadInvoiceDocument(InvoiceComparatorDetailViewModel invoiceComparatorDetails)
        {
            // The task is kept in a local and not awaited, so the command returns at once while
            // the download runs.
            Task downloadInv = GetInvoiceDocument(invoiceComparatorDetails);
        }

        private void DownloadRemittanceAdviceDocument(string documentId)
        {

            // Started without awaiting, like DownloadInvoiceDocument; a null or empty id makes the
            // task finish without a request.
            Task downloadRemitAddvId = GetRemittanceAdviceDocument(documentId);
        }

        /// <summary>
        /// Get the Invoice comparator Invoice document
        /// </summary>
        /// <param name="invoiceComparatorDetails">selected C/0 row</param>
        private async Task GetInvoiceDocument(InvoiceComparatorDetailViewModel invoiceComparatorDetails)
        {
            // DownloadInvoiceDocumentRequest
            if (invoiceComparatorDetails != null)
            {
                AddIsBusy();

                try
                {
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    string path = string.Empty;

                    // Comparator rows are identified by entity id and invoice document id, not by
                    // voucher number as in the non-PO download.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
                        new DownloadInvoiceDocumentRequest
                        {
                            EttId = invoiceComparatorDetails.EttId,
                            IndId = invoiceComparatorDetails.InvoiceDocumentId
                        }, cancelToken);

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
        /// Get the Invoice comparator Remittance Advice document
        /// </summary>
        /// <param name="documentId">ett Id of the selected row</param>
        private async Task GetRemittanceAdviceDocument(string documentId)
        {
            if (!string.IsNullOrEmpty(documentId))
            {
                // Download ettId .. make the request

                AddIsBusy();

                try
                {
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    // Uses the general document download with the row's id as EttId and a fixed
                    // document type id.
                    string path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest
                    {
                        EttId = documentId,
                        EtxId = "GLAS00000020"              // Remittance Advice
                    }, cancelToken);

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
        /// Callback handed to every SearchRequest, so that changes to the search fields re-evaluate
        /// CanSearch.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            SearchCommand.RaiseCanExecuteChanged();
        }

        private void NavigateOrder(InvoiceComparatorDetailWrapper selectedPurchaseOrderDetails)
        {
            // Navigates only when the row carries both an order number and an accounting company
            // id, which the purchasing module needs to open the order.
            if (selectedPurchaseOrderDetails != null && selectedPurchaseOrderDetails.Entity != null &&
                !string.IsNullOrEmpty(selectedPurchaseOrderDetails.Entity.OrderNumber) &&
                !string.IsNullOrEmpty(selectedPurchaseOrderDetails.Entity.AccountingCompanyId))
            {
                this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedPurchaseOrderDetails.Entity.OrderNumber, selectedPurchaseOrderDetails.Entity.AccountingCompanyId);
            }
        }
        
        private void NavigateVessel()
        {
            // Uses the vessel id from the navigation Parameter; without an
            // AccountingCompanyPreviewWrapperViewModel or vessel id nothing happens.
            var param = Parameter as AccountingCompanyPreviewWrapperViewModel;
            if (param != null && param.VesselId != null)
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(param.VesselId, false, false);
            }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Reset purchase ledger invoice list
        /// </summary>        
        private void Reset()
        {
            // Both lists are reset whatever the current mode, since Search may switch mode and
            // then builds a new list.
            if (PurchaseLedgerInvoiceList != null)
            {
                PurchaseLedgerInvoiceList.Reset();
            }

            if (_invoiceComparatorList != null)
            {
                _invoiceComparatorList.Reset();
            }
        }

        /// <summary>
        /// Gets the search action(s) available for vessels
        /// </summary>
        /// <returns>Menu items for vessels search actions</returns>
        private MenuItem GetSearchActions()
        {
            var menus = new MenuItem();
            var searchMenus = new List<MenuItem>();

            // The "Invoice Search" entry is added only when this security key grants permission;
            // otherwise the returned menu has no items.
            if (this.VMService.ModuleService.GetSecurityKey("Ledger", "753ABF25-523C-489F-9A3C-630470174A7A").Permission)
            {
                searchMenus.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry", new RelayCommand(SearchInvoice)) { DisplaySize = DisplaySize.Small });
            }

            if (searchMenus.Any())
            {
                menus.Items.AddRange(searchMenus);
            }

            return menus;
        }

        private void SearchInvoice()
        {            
            // Opens the invoice search page of the invoicing module.
            this.VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceSearch();
        }

        private MenuItem GetExportActions()
        {
            var menus = new MenuItem();
            // The crew and non-crew views check different security keys for the same "All Offices
            // Export" entry; without permission the menu stays empty.
            if (this.IsCrewLedgerView)
            {
                if (this.VMService.ModuleService.GetSecurityKey("Ledger", "DF5979CA-3E70-403B-999C-44AB4E5FF39B").Permission)
                {
                    menus.Items.Add(new MenuItem("All Offices Export", "All Offices Export", "ExcelExportGeometry", new RelayCommand(AllOfficeExport)) { DisplaySize = DisplaySize.Small });
                }
            }
            else
            {
                if (this.VMService.ModuleService.GetSecurityKey("Ledger", "FC710C32-554A-48F0-B42C-C0EBC0950AA8").Permission)
                {
                    menus.Items.Add(new MenuItem("All Offices Export", "All Offices Export", "ExcelExportGeometry", new RelayCommand(AllOfficeExport)) { DisplaySize = DisplaySize.Small });
                }
            }

            return menus;
         }

        private void AllOfficeExport()
        {
            // Passes the crew flag so the all-offices export page opens in the matching ledger
            // mode.
            base.VMService.ModuleNavigationService.Ledger.NavigatePLAllOfficesExport(base.NavigationContext, IsCrewLedgerView);
        }
        #region Export & Clear filters
        private bool CanClearFilters(VGridView dataGrid)
        {
            // Filters can be cleared only when a grid is given and the ledger list exists, is idle
            // and has loaded all its pages.
            return (dataGrid != null && PurchaseLedgerInvoiceList != null && !PurchaseLedgerInvoiceList.IsBusy && PurchaseLedgerInvoiceList.IsAllPagesLoaded);
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null)
            {
                // Notifications are suspended while every column's filters are cleared, so the
                // grid refilters once on resume instead of once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var filterColumn in dataGrid.Columns)
                {
                    filterColumn.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private bool CanClearComparatorInvFilters(VGridView dataGrid)
        {
            // Same readiness rule as CanClearFilters, applied to the comparator list.
            return (dataGrid != null && InvoiceComparatorList != null && !InvoiceComparatorList.IsBusy && InvoiceComparatorList.IsAllPagesLoaded);
        }

        private void ClearComparatorInvFilters(VGridView dataGrid)
        {
            if (dataGrid != null)
            {
                // Same suspend, clear and resume sequence as ClearFilters, for the comparator
                // grid.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var filterColumn in dataGrid.Columns)
                {
                    filterColumn.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private bool CanExport(VGridView gridView)
        {
            return true;
        }

        /// <summary>
        /// Checks readiness of the list for the current mode: it must exist, be idle and have all
        /// pages loaded, or be empty. Otherwise the user gets an error alert and nothing is
        /// exported.
        /// </summary>
        private async void ExportPurchaseLedgerList(VGridView gridView)
        {

            if (IsInvoiceComparatorSelected == true)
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
        /// Builds an Excel workbook from the grid's contents, hands it to the document download
        /// service and opens the saved file.
        /// </summary>
        private async Task ExportPurchaseLedgerListAsync(VGridView dataGrid)
        {
            string fileName = string.Empty;
            // Hour, minute and second are not zero-padded, so 9:05:07 gives " 9-5-7"; slashes and
            // backslashes in the short date become hyphens so the date can appear in a file name.
            if (IsInvoiceComparatorSelected)
                fileName = string.Format("PurchaseLedger_InvoiceComparator_{0}_{1} {2}-{3}-{4}", AccountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            else
                fileName = string.Format(IsCrewLedgerView?"CrewLedger_{0}_{1} {2}-{3}-{4}":"PurchaseLedger_{0}_{1} {2}-{3}-{4}", AccountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // The header's first line names the ledger type and HeaderTitle; the second is the sub
            // header saved by the last Search.
            var header = string.Format(IsCrewLedgerView ? "CREW LEDGER  -  {0} \n {1}" : "PURCHASE LEDGER  -  {0} \n {1}", HeaderTitle, _exportSubHeaderText);

            Telerik.Windows.Documents.Spreadsheet.FormatProviders.IWorkbookFormatProvider provider =
                new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();

            Stream reportStream = new MemoryStream();
            // The last argument is true only in ledger mode and false for the comparator export.
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, !IsInvoiceComparatorSelected);
            provider.Export(workbook, reportStream);
            // The stream is rewound after writing so the download service reads the workbook from
            // its start.
            reportStream.Seek(0, SeekOrigin.Begin);

            var reportResponse = new ShipSureDocumentDownloadResponse();
            reportResponse.ByteStream = reportStream;
            // The extension comes from the provider's first supported extension, so the name
            // matches the XLSX format written above.
            reportResponse.Identifier = fileName + provider.SupportedExtensions.First();

            // Busy state covers only the download processing; building the workbook above runs
            // without it.
            AddIsBusy();
            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(
                    reportResponse, new ProgressIndicator(),
                    new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }
            // A success message appears and the file opens only when the service returned a path.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Data Exported Successfully.");
                Process.Start(path);
            }
        }
        #endregion Export & Clear filters

        #endregion

        #region Override Methods
        /// <summary>
        /// Releases child view models, drops cached commands and unregisters from the messenger
        /// before the base cleanup. The owned fields are nulled directly, bypassing the setters so
        /// no change notifications or SelectedMenu updates fire.
        /// </summary>
        public override void Cleanup()
        {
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
            if (_lineDetailsList != null)
            {
                _lineDetailsList.Cleanup();
                _lineDetailsList = null;
            }

            // Both result lists are released whichever mode was active.
            CleanupPurchaseLedgerInvoiceList();

            CleanupInvoiceComparatorList();

            // Nulling the command fields means any later read of these command properties creates
            // new command instances.
            _searchCommand = null;
            _clearCommand = null;
            _clearFilterCommand = null;
            _downloadInvoiceNonPODocumentCommand = null;
            _downloadInvoiceDocumentCommand = null;
            _getLineDetailsCommand = null;
            _additionalColumnCheckUncheckedCommand = null;
            _downloadRemittanceAdviceDocumentCommand = null;
            _navigateToOrderCommand = null;
            _navigateVesselCommand = null;
            PurchaseLedgerCutOffDate = null;

            // Matches the registration done in both constructors, so later refresh messages no
            // longer run Search on this instance.
            Messenger.Default.Unregister<string>(this, "RefreshVesselPurchaseLedgerToken", RefreshPromiseDate);
            if (_quickLinks != null)
            {
                _quickLinks.Cleanup();
                _quickLinks = null;
            }
            _clearComparatorInvFilterCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Empties the comparator list, cleans its items, then the list itself, and drops the
        /// reference.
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
        /// Empties and cleans the ledger list and drops the reference; unlike the comparator list,
        /// no separate item cleanup is called.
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
        #endregion
    }
}

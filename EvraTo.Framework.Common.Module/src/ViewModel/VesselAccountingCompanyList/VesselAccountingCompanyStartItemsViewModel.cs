/*
 * Drives a side list of accounting companies that is filtered by a shared filter view model and
 * paged through the accounts service. Refresh first reads its parameter, which may be a vessel
 * detail, a company id string, a dictionary or a pending-activity record, into private fields such
 * as the company to preselect, the voucher number and the payment-batch data, and then calls
 * base.Refresh. GetItems reads those fields while it builds each page. It wraps each preview,
 * picks the selected row, and, when the requested company is not in the page, points the filter's
 * vessel lookup at that company's vessel instead of returning rows. Refresh also builds a Finance
 * report dropdown for the "Vessel Accounts Payable" and "Ledger" titles, gated on whether the
 * user's module list contains AccountMaintenance. Cleanup releases the filter, the menus and the
 * cached command so that the lazy properties rebuild on their next access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
 
namespace EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList
{
    public partial class VesselAccountingCompanyStartItemsViewModel : SideListViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        /// <summary>
        /// Set by Refresh from a dictionary parameter and copied into every wrapper that GetItems
        /// builds. GetItems resets it to false after a load that returns rows, so it affects a
        /// single load.
        /// </summary>
        private bool _isFromElectronicPaymentBatchProcess;
        /// <summary>
        /// Id of the accounting company to preselect, taken from whichever parameter shape Refresh
        /// receives. GetItems clears it only when that company cannot be selected from the loaded
        /// page, after moving the vessel lookup to it.
        /// </summary>
        private string _selectedCoy;
        /// <summary>
        /// Kept from a ManagementVesselDetail parameter (direct or nested in a dictionary), only so
        /// that its AccountingCompanyId can become the company to preselect.
        /// </summary>
        private ManagementVesselDetail _vesselDetails;
        /// <summary>
        /// Voucher number and sign flag from the dictionary's "Invoice" and "IsNegativeAmount"
        /// entries. They are passed to every wrapper's constructor and are never reset here, so
        /// they stay in effect for later loads.
        /// </summary>
        private string _voucherNumber;
        private bool _isNegativeAmount;
        /// <summary>
        /// The whole dictionary given to Refresh when its "IsFromAP" entry is true. It is handed to
        /// the selected wrapper's ParameterFromAP and is not cleared afterwards.
        /// </summary>
        private object _parameterFromAP;
        /// <summary>
        /// Payrun number from a payment-batch dictionary. Like the batch flag, it is copied into
        /// each wrapper and reset to empty after a load that returns rows.
        /// </summary>
        private string _payrunNumber;
        private bool _isManagementype;

        private string _geometry;
        public bool IsManagementype { get { return _isManagementype; } set { Set(() => IsManagementype, ref _isManagementype, value); } }
        public string Geometry { get { return _geometry; } set { Set(() => Geometry, ref _geometry, value); } }
        private VesselAccountingCompanyStartItemsFilterViewModel _sideListFilter;
        public VesselAccountingCompanyStartItemsFilterViewModel SideListFilter { get { return _sideListFilter; } set { Set(() => SideListFilter, ref _sideListFilter, value); } }


        /// <summary>
        /// A side list with no title, as the designer builds it.
        /// </summary>
        public VesselAccountingCompanyStartItemsViewModel(INavigationContext context)
            : base(context, string.Empty)
        {
        }

        /// <summary>
        /// Leaves IsPostFixture null, so Refresh builds the filter through its overload that has no
        /// post-fixture argument.
        /// </summary>
        public VesselAccountingCompanyStartItemsViewModel(INavigationContext context, string title, string geometry, bool isManagementType)
            : base(context, title)
        {
            Geometry = geometry;
            IsManagementype = isManagementType;
        }

        /// <summary>
        /// A non-null isPostFixture makes Refresh pass it to the filter constructor. Refresh also
        /// copies it to the filter and GetItems writes it into the request's menu item on every
        /// load.
        /// </summary>
        public VesselAccountingCompanyStartItemsViewModel(INavigationContext context, string title, string geometry, bool isManagementType, bool? isPostFixture)
            : base(context, title)
        {
            Geometry = geometry;
            IsManagementype = isManagementType;
            IsPostFixture = isPostFixture;
        }
        /// <summary>
        /// Parameterless constructor for the designer. It refreshes with an empty start parameter
        /// only in design mode, so the designer shows a populated list.
        /// </summary>
        public VesselAccountingCompanyStartItemsViewModel()
            : this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
                Refresh(new EntityAccountingCompanyStartParameter());
        }

        private SpecialisedObservableCollection<MenuItem> _actions;
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Built on first access from GetAllActions and cached. Cleanup nulls the field, so the
            // next access builds a new collection.
            get { return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>(GetAllActions())); }
        }

        private SpecialisedObservableCollection<MenuItem> _shortcuts;
        public SpecialisedObservableCollection<MenuItem> Shortcuts
        {
            // Built lazily in the same way as Actions, from GetShortcuts.
            get { return _shortcuts ?? (_shortcuts = new SpecialisedObservableCollection<MenuItem>(GetShortcuts())); }
        }

        private MenuItem _reportActions;
        public MenuItem ReportActions
        {
            get { return _reportActions; }
            set { Set(() => ReportActions, ref _reportActions, value); }
        }

        /// <summary>
        /// Plain field with no change notification. Refresh copies it into the filter each time, so
        /// a change only takes effect on the next Refresh.
        /// </summary>
        public bool IsHideEnteringMgmtNodes = false;

        private bool? _isPostFixture;
        public bool? IsPostFixture { get { return _isPostFixture; } set { Set(() => IsPostFixture, ref _isPostFixture, value); } }

        /// <summary>
        /// Builds one page of wrapped company previews for the base side list. It returns an empty
        /// result when the filter chain is incomplete, when an Overhead menu has no identifier
        /// value, when the service gives no response, or when the requested company is not on the
        /// page.
        /// </summary>
        protected override async Task<ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>> GetItems(PagedRequest request, object parameter,
            CancellationToken token)
        {
            // The selection is cleared first, so that the checks below treat a null SelectedItem
            // as "nothing chosen for this page yet".
            SelectedItem = null;
            if (SideListFilter != null && SideListFilter.Filter != null && SideListFilter.Filter.Filter != null)
            {

                // Without a menu item the request defaults to the AccountMaintenance menu type.
                if (SideListFilter.Filter.Filter.MenuItem == null)
                {
                    SideListFilter.Filter.Filter.MenuItem = new UserMenuItem();
                    SideListFilter.Filter.Filter.MenuItem.UserMenuItemType = UserMenuItemType.AccountMaintenance;
                }
                SideListFilter.Filter.Filter.MenuItem.IsVesselWithPostFixture = _isPostFixture;
                // An Overhead menu item whose first identifier has no value produces an empty page
                // without calling the service.
                if (SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Overhead && SideListFilter.Filter.Filter.MenuItem.OtherIdentifiers.First().Value == null)
                {
                    return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
                }

                // The one search box is sent both as vessel name and as company id, so typed text
                // can match either.
                CorePagedRequest<GetActiveAccCompanyByRolePagedRequest> req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(request,
                    new GetActiveAccCompanyByRolePagedRequest()
                    {
                        MenuItem = SideListFilter.Filter.Filter.MenuItem,
                        SearchRequest = new AccountingCompanySearchRequest() { VesselName = SideListFilter.SearchText,AccountingCompanyId = SideListFilter.SearchText }
                    });

                PagedResponse<List<AccountingCompanyPreview>> pagedAccounts = null;
                // A cancelled call is swallowed and leaves pagedAccounts null. The code then takes
                // the no-response branch below, with no rows and no error.
                try
                {
                    pagedAccounts = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token);
                }
                catch (OperationCanceledException) { }

                if (pagedAccounts != null && pagedAccounts.Result != null)
                {
                    // Each preview is wrapped with the voucher number, the sign flag, the batch
                    // flag and the payrun number as they stood after the last Refresh.
                    List<AccountingCompanyPreviewWrapperViewModel> items = pagedAccounts.Result.Select(x => new AccountingCompanyPreviewWrapperViewModel(x, base.NavigationContext, _voucherNumber, _isNegativeAmount)
                    {
                        IsFromElectronicPaymentBatchProcess = _isFromElectronicPaymentBatchProcess,
                        PayrunNumber = _payrunNumber

                    }).ToList();

                    if (SelectedItem == null && items != null)
                    {
                        // With _selectedCoy "C1" and a page containing C1, that row is selected.
                        // Without a requested company, the first row is selected, and an empty
                        // page leaves nothing selected.
                        if (_selectedCoy != null)
                        {
                            SelectedItem = items.Where(x => x.AccountingCompanyId == _selectedCoy).FirstOrDefault();
                        
                        }

                        else
                            SelectedItem = items.FirstOrDefault();
                    }

                    // The requested company is missing from this page. Its vessel is set on the
                    // filter's lookup, and the request is dropped so the next load does not repeat
                    // this step. This page returns empty instead of showing unmatched rows.
                    if (SelectedItem == null && _selectedCoy != null)
                    {
                        SideListFilter.VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany(_selectedCoy);
                        _selectedCoy = null;
                        // SelectedItem is still null at this point unless it was set while the
                        // vessel lookup was awaited.
                        if (SelectedItem != null)
                        {
                            SelectedItem.ParameterFromAP = _parameterFromAP;
                        }
                        return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
                    }
                    else
                    {
                        // When a row was selected, it receives the AP parameter. The batch flag
                        // and payrun number are reset here, so the next load builds plain
                        // wrappers.
                        if (SelectedItem != null)
                        {
                            SelectedItem.ParameterFromAP = _parameterFromAP;
                        }
                        _isFromElectronicPaymentBatchProcess = false;
                        _payrunNumber = string.Empty;
                    }
                    return new ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>(items, pagedAccounts.TotalPages, pagedAccounts.TotalRecords,
                        pagedAccounts.PageSize, pagedAccounts.PageNumber);
                }
                else
                {
                    // No usable response. A pending company request still moves the vessel lookup
                    // and is cleared. Otherwise the selection is cleared and OnSelectedItemChanged
                    // is raised.
                    if (SelectedItem == null && _selectedCoy != null)
                    {
                        SideListFilter.VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany(_selectedCoy);
                        _selectedCoy = null;

                        if (SelectedItem != null)
                        {
                            SelectedItem.ParameterFromAP = _parameterFromAP;
                        }
                    }
                    else
                    {
                        SelectedItem = null;
                        OnSelectedItemChanged();
                    }
                }
            }
            return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
        }

        /// <summary>
        /// async void override, so callers cannot await the report menus or the base refresh. The
        /// parameter fields are stored before base.Refresh runs so that the following GetItems can
        /// read them.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Any parameter that is not an EntityAccountingCompanyStartParameter, including the
            // company-id and dictionary shapes, gives the filter a fresh default start parameter.
            var data = parameter as EntityAccountingCompanyStartParameter ?? new EntityAccountingCompanyStartParameter();
            if (SideListFilter == null)
            {
                // The filter is created once, on the first Refresh, and reused on later calls. Its
                // callback goes to base.Refresh, so filter changes reload the list without passing
                // through this override's parameter handling.
                if (_isPostFixture.HasValue)
                {
                    SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(NavigationContext, data, p => base.Refresh(p), IsPostFixture);
                }
                else
                {
                    SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(NavigationContext, data, p => base.Refresh(p));
                }
            }
            SideListFilter.IsHideEnteringMgmtNodes = IsHideEnteringMgmtNodes;
            SideListFilter.IsPostFixture = IsPostFixture;

            // Only the matching shape changes the stored fields. A null or unrecognised parameter
            // keeps the company request from any earlier Refresh.
            if (parameter != null)
            {
                if (parameter is ManagementVesselDetail)
                {
                    _vesselDetails = (ManagementVesselDetail)parameter;
                    _selectedCoy = _vesselDetails.AccountingCompanyId;
                }
                else if (parameter is string)
                {
                    _selectedCoy = (string)parameter;
                }
                else if (parameter is Dictionary<string, object>)
                {
                    Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                    if (inputParameter != null)
                    {
                        // When the "IsFromAP" key is present, the other dictionary branches are
                        // skipped even if its value is false. In that case nothing is recorded.
                        var isFromAP = inputParameter.ContainsKey("IsFromAP");
                        if (isFromAP)
                        {
                            if ((bool)inputParameter["IsFromAP"])
                            {
                                _parameterFromAP = parameter;
                                _selectedCoy = (string)inputParameter["CoyId"];
                            }
                        }
                        else if (inputParameter.ContainsKey("IsFromElectronicPaymentBatchProcess"))
                        {
                            // A batch dictionary must also carry "CoyId" and "PayrunNumber"
                            // entries, because the indexer throws KeyNotFoundException for a
                            // missing key.
                            _isFromElectronicPaymentBatchProcess = (bool)inputParameter["IsFromElectronicPaymentBatchProcess"];
                            _selectedCoy = (string)inputParameter["CoyId"];
                            _payrunNumber = (string)inputParameter["PayrunNumber"];
                        }

                        else
                        {
                            // A dictionary with neither marker key must carry "Invoice" and
                            // "IsNegativeAmount". Its "Parameter" entry sets the company only when
                            // that entry is a ManagementVesselDetail.
                            _voucherNumber = (string)inputParameter["Invoice"];
                            _isNegativeAmount = (bool)inputParameter["IsNegativeAmount"];
                            if (inputParameter["Parameter"] is ManagementVesselDetail)
                            {
                                _vesselDetails = (ManagementVesselDetail)inputParameter["Parameter"];
                                _selectedCoy = _vesselDetails.AccountingCompanyId;
                            }
                        }
                    }
                }
                else if (parameter is PendingActivitiesOverviewDetails)
                {
                    PendingActivitiesOverviewDetails res = (PendingActivitiesOverviewDetails)parameter;
                    _selectedCoy = res.CoyId;
                }
            }
            SideListFilter.Refresh(data);
            // The report menu is chosen by exact title text. Any other title leaves ReportActions
            // as it was.
            if (Title == "Vessel Accounts Payable")
            {
                ReportActions = await GetAccPayableReports();
            }
            else if (Title == "Ledger")
            {
                ReportActions = await GetGeneralLedgerReports();
            }
            // Runs after the awaited report menu, so the list reloads only once the menu has been
            // built.
            base.Refresh(parameter);
        }

        private List<MenuItem> GetAllActions()
        {
            return new List<MenuItem>
            {
                new MenuItem() { Command = ViewPurchaseLedgerCommand, Label = "View Purchase Ledger", Icon="LedgerGeometry",DisplaySize = DisplaySize.Small },

            };

        }

        private RelayCommand _viewPurchaseLedgerCommand;
        public RelayCommand ViewPurchaseLedgerCommand
        {
            get
            {
                // Created once and cached. CanGetPurchaseLedger is evaluated whenever the
                // command's availability is checked.
                return _viewPurchaseLedgerCommand ?? (_viewPurchaseLedgerCommand = new RelayCommand(GetPurchaseLedger, CanGetPurchaseLedger));
            }
        }
        /// <summary>
        /// The purchase ledger opens while the list is not loading.
        /// </summary>
        private bool CanGetPurchaseLedger()
        {
            return !IsBusy;
        }

        private void GetPurchaseLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenVesselPurchaseLedger();
        }

        /// <summary>
        /// Finds the vessel for a company id so that the filter's vessel lookup can be pointed at
        /// it. It uses the lookup's current "in management" setting and wraps the first vessel
        /// returned. An empty list wraps a null vessel, and a cancelled call returns null.
        /// </summary>
        private async Task<BaseScrollItem<VesselLookupWrapper>> GetVesselFromAccoutingCompany(string accoutingCompanyId)
        {
            var vesselFilter = new ManagementVesselFilter()
            {
                AccountingCompanyId = accoutingCompanyId,
                IsVesselsCurrentlyInManagement = SideListFilter.VesselLookup.IsVesselsCurrentlyInManagement,
            };

            // A fresh cancellation token is created for this lookup and passed to the vessel
            // service.
            var token = CreateCurrentCancelationToken();

            // The busy count is raised for the service call and lowered again after it returns or
            // is cancelled.
            AddIsBusy();
            List<ManagementVesselDetail> items = null;
            try
            {
                items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
            if (items != null)
            {
                return new BaseScrollItem<VesselLookupWrapper>
                {
                    Entity = new VesselLookupWrapper(items.FirstOrDefault())
                };

            }
            return null;

        }

        private List<MenuItem> GetShortcuts()
        {
            return new List<MenuItem>
            {
                new MenuItem() { Command = new RelayCommand(NavigateToOverview), Label = "Period End Overview", Icon="PeriodEndOverviewGeometry" , DisplaySize = DisplaySize.Small },

            };
        }

        private void NavigateToOverview()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigatePeriodEndProcessOverviewStartView(NavigationContext);
        }

        /// <summary>
        /// Returns a menu with no items when the user lacks the AccountMaintenance module.
        /// Otherwise the menu holds one Finance dropdown with four payable reports in label order.
        /// </summary>
        private async Task<MenuItem> GetAccPayableReports()
        {
            MenuItem reports = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            bool isMaintenanceModuleAccess = await IsUserHasModuleAccess();
            if (isMaintenanceModuleAccess)
            {
                items = new List<MenuItem>
            {
                new MenuItem() { Command = new RelayCommand(NavigateOutstandingInvoices), Label = "Outstanding Invoices", },
                new MenuItem() { Command = new RelayCommand(NavigateGroupInvoicesPaid), Label = "Group Invoices Paid" },
                new MenuItem() { Command = new RelayCommand(NavigateCreditorAnalysis), Label = "Creditor Analysis" },
                new MenuItem() { Command = new RelayCommand(NavigateInvoiceReconciliation), Label = "Invoice Reconciliation" },
            }.OrderBy(x => x.Label).ToList();

                // The dropdown is added only inside the access check, so users without the module
                // get no Finance button on this screen.
                reports.Items.Add(new MenuItemDropDownButton("Finance", "ReportGeometry", items.ToArray())
                { DisplaySize = DisplaySize.Small });
            }
            return reports;
        }

        private void NavigateInvoiceReconciliation()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateInvoiceReconciliationReportView(NavigationContext);
        }

        private void NavigateCreditorAnalysis()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateCreditorAnalysisReportView(NavigationContext);
        }

        private void NavigateGroupInvoicesPaid()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateGroupPaidInvoicesReportView(NavigationContext);
        }

        private void NavigateOutstandingInvoices()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateOutStandingInvoiceReportDialogView(NavigationContext, null);

        }

        /// <summary>
        /// True only when the module list is non-null and contains a module named
        /// "AccountMaintenance". A cancellation yields false, and the finally block lowers the busy
        /// count even if the call fails.
        /// </summary>
        private async Task<bool> IsUserHasModuleAccess()
        {
            bool _hasMaintenanceRights = false;
            // The current token is released before a new one is created for this check.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                var moduleList = await VMService.ModuleService.GetModules();
                _hasMaintenanceRights = moduleList != null && moduleList.Any(x => x.ModuleName == "AccountMaintenance");
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return _hasMaintenanceRights;
        }

        /// <summary>
        /// Builds the Ledger Finance dropdown. Users with AccountMaintenance get seventeen entries,
        /// and "NRS General Ledger" is added in every case. The entries are sorted by label before
        /// the dropdown is created.
        /// </summary>
        private async Task<MenuItem> GetGeneralLedgerReports()
        {
            MenuItem reports = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            bool isMaintenanceModuleAccess = await IsUserHasModuleAccess();
            // Two pairs of labels share a handler. "General Ledger" and "General Ledger BC1" both
            // open the BC1 view, and "Running Cost" and "Running Cost Report CyvoFen" both open
            // the running cost navigation view.
            if (isMaintenanceModuleAccess)
                items = new List<MenuItem>
                {
                    new MenuItem() { Command = new RelayCommand(NavigateGLAuditList), Label = "General Ledger Audit List" },
                    new MenuItem() { Command = new RelayCommand(NavigateProfitAndLoss), Label = "Profit & Loss" },
                    new MenuItem() { Command = new RelayCommand(NavigateBalanceSheet), Label = "Balance Sheet" },
                    new MenuItem() { Command = new RelayCommand(NavigateGeneralLedgerBC1), Label = "General Ledger BC1" },
                    new MenuItem() { Command = new RelayCommand(NavigateGeneralLedgerText), Label = "General Ledger Text" },
                    new MenuItem() { Command = new RelayCommand(NavigateRunningCost), Label = "Running Cost" },
                    new MenuItem() { Command = new RelayCommand(NavigateTrialBalance), Label = "Trial Balance" },
                    new MenuItem() { Command = new RelayCommand(NavigateClientAccountLedger), Label = "Client Accounts Ledger" },
                    new MenuItem() { Command = new RelayCommand(NavigateGeneralLedgerBC1), Label = "General Ledger" },
                    new MenuItem() { Command = new RelayCommand(NavigateExpenditureStatement), Label = "Expenditure Statement" },
                    new MenuItem() { Command = new RelayCommand(NavigateOpenTransation), Label = "Open Transaction" },
                    new MenuItem() { Command = new RelayCommand(NavigateClientTrialBalance), Label = "Client Trial Balance" },
                    new MenuItem() { Command = new RelayCommand(NavigateAuxiliaryCodeAnalysis), Label = "Auxiliary Code Analysis" },
                    new MenuItem() { Command = new RelayCommand(NavigateRunningCostFleet), Label = "Running Cost Fleet" },
                    new MenuItem() { Command = new RelayCommand(NavigateGLAnalysis), Label = "General Ledger Analysis" },
                    new MenuItem() { Command = new RelayCommand(NavigateFundingPosition), Label = "Funding Position" },
                    new MenuItem() { Command = new RelayCommand(NavigateRunningCost), Label = "Running Cost Report CyvoFen" },
                };
            // Added outside the access check, so a user without the module still sees a dropdown
            // holding only this entry.
            items.Add(new MenuItem() { Command = new RelayCommand(NavigateNRSGeneralLedger), Label = "NRS General Ledger" });
            // The sort runs over the full list, so the NRS entry falls into label order instead of
            // staying last.
            reports.Items.Add(new MenuItemDropDownButton("Finance", "ReportGeometry",items.OrderBy(x => x.Label).ToArray())
            { DisplaySize = DisplaySize.Small });
            return reports;
        }

        private void NavigateFundingPosition()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateFundingPositionReportView(NavigationContext);
        }

        private void NavigateGLAnalysis()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateGLAnalysisReportView(NavigationContext);
        }

        private void NavigateRunningCostFleet()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateRunningCostFleetReportView(NavigationContext);
        }

        private void NavigateAuxiliaryCodeAnalysis()
        {

            // Opens a dialog view, unlike most of its neighbours, which open report views.
            VMService.ModuleNavigationService.AccountMaintenance.NavigateAuxiliaryCodeAnalysisDialogView(NavigationContext);
        }

        private void NavigateClientTrialBalance()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateClientTrialBalanceReportView(NavigationContext);
        }

        private void NavigateOpenTransation()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateGeneralLedgerOpenTransactionDialogView(NavigationContext);
        }

        private void NavigateExpenditureStatement()
        {
            // Passes null as the second argument, so the dialog opens without that input.
            VMService.ModuleNavigationService.AccountMaintenance.NavigateExpenditureStatementDialogView(NavigationContext, null);
        }

        private void NavigateClientAccountLedger()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateClientAccountLegderReportView(NavigationContext);

        }

        private void NavigateTrialBalance()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateTrialBalanceDialogView(NavigationContext);
        }

        private void NavigateRunningCost()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateRunningCostReportNavigationView(NavigationContext);
        }

        private void NavigateRunningCostNS()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateRunningCostReportNSNavigationView(NavigationContext);
        }

        private void NavigateGeneralLedgerText()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateGeneralLedgerTextReportView(NavigationContext);
        }

        private void NavigateNRSGeneralLedger()
        {
            VMService.ModuleNavigationService.Ledger.NRSGeneralLedgerReportView(NavigationContext);
        }

        private void NavigateGeneralLedgerBC1()
        {
            // Both extra arguments are null, so the view opens without the two extra inputs.
            VMService.ModuleNavigationService.AccountMaintenance.VesselGeneralLedgerReportNavigationView(NavigationContext, null, null);
        }

        private void NavigateBalanceSheet()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateBalanceSheetReportView(NavigationContext);
        }

        private void NavigateProfitAndLoss()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateProfitAndLossReportView(NavigationContext);
        }

        private void NavigateGLAuditList()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateGLAuditListReportView(NavigationContext);
        }

        /// <summary>
        /// Releases owned children through their backing fields, so no property-change
        /// notifications are raised. Actions and Shortcuts rebuild on their next access, but
        /// SideListFilter stays null until the next Refresh recreates it.
        /// </summary>
        public override void Cleanup()
        {
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_vesselDetails != null)
            {
                _vesselDetails = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            if (_shortcuts != null)
            {
                _shortcuts.Cleanup();
                _shortcuts = null;
            }

            if (_reportActions != null)
            {
                _reportActions.Cleanup();
                _reportActions = null;
            }

            // Dropping the cached command makes ViewPurchaseLedgerCommand create a new one on its
            // next access.
            _viewPurchaseLedgerCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// The setter raises a change notification, but Refresh and GetItems write the backing
        /// field directly, so those changes are not announced.
        /// </summary>
        public bool IsFromElectronicPaymentBatchProcess
        {
            get { return _isFromElectronicPaymentBatchProcess; }
            set
            {
                _isFromElectronicPaymentBatchProcess = value;
                RaisePropertyChanged(() => IsFromElectronicPaymentBatchProcess);
            }
        }

        /// <summary>
        /// Same pattern as the batch flag. GetItems resets the field to empty without raising
        /// PayrunNumber.
        /// </summary>
        public string PayrunNumber
        {
            get { return _payrunNumber; }
            set
            {
                _payrunNumber = value;
                RaisePropertyChanged(() => PayrunNumber);
            }
        }
    }
}

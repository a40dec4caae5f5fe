/*
 * Drives the detail pane of the purchase ledger consolidated start screen for the
 * UserMenuItemViewModel selected in the side list. Refresh first loads the user's modules to
 * choose the navigation actions. For a selection with an identifier, it then runs three loads
 * concurrently under one cancellation token: the accounting company, its payables settings
 * (financial year dates and functional currency) and its company hierarchy. The invoices and
 * grouped tabs are refreshed with the selection afterwards. No selection, or the "Parent Company"
 * entry, clears the header instead, and cancelled loads are swallowed rather than reported.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using CommonServiceLocator;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.Framework.Common.DataServices;
    using EvraTo.Framework.Common.DataServices.CoreApiServices;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.VesAccComConsolidatedList;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated.Grouped;
    using EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated.Invoices;

    // Implements the VesPurchaseLedgerConsStartItemViewModel.
    public class VesPurchaseLedgerConsStartItemViewModel : DetailViewModel<UserMenuItemViewModel>
    {
        /// <summary>
        /// Holds the payables settings returned for the current company. It is nulled before each
        /// fetch, so a cancelled fetch shows up as null.
        /// </summary>
        private AccountsPayableAccountingCompanyPreview _baseParameter;
        private UserMenuItemViewModel _selectedParentVessel;
        private Contracts.Custom.Accounts.AccCompanyDetail _accountingCompany;
        private string _accountingCompanyId;
        private DateTime? _financialYearEndDate;
        private DateTime? _financialYearStartDate;
        private string _functionalCurrency;
        private bool _headerIsVisible;
        /// <summary>
        /// Hierarchy entries loaded by ShowCoyDetails. The collection is created on first use and
        /// afterwards reset rather than replaced.
        /// </summary>
        private SpecialisedObservableCollection<AccCompanyHierarchyResponse> _parentChildCoyList;
        private bool _isChildCoy;
        private SpecialisedObservableCollection<MenuItem> _actions;

        /// <summary>
        /// Filled by the module load in Refresh and read by CheckIfModuleIsAssigned. Until that
        /// load completes it is null, and that yields no actions.
        /// </summary>
        private List<Module> _moduleList;
        /// <summary>
        /// Both commands are created on first access and then cached. Cleanup nulls them, so a
        /// later access builds fresh ones.
        /// </summary>
        private RelayCommand _viewLedgerConsolidatedCommand;
        private RelayCommand _viewSalesLedgerConsolidatedCommand;
        public UserMenuItemViewModel SelectedParentVessel
        {
            get
            {
                return _selectedParentVessel;
            }

            set
            {
                Set(() => SelectedParentVessel, ref _selectedParentVessel, value);
            }
        }

        /// <summary>Gets or sets the Accounting Company of the Data Context.</summary>
        public Contracts.Custom.Accounts.AccCompanyDetail AccountingCompany
        {
            get
            {
                return _accountingCompany;
            }

            set
            {
                Set(() => AccountingCompany, ref _accountingCompany, value);
                // ManagementTypeDescription is derived from AccountingCompany, so its bindings
                // must re-read whenever the company changes, including when it is cleared to null.
                RaisePropertyChanged(() => this.ManagementTypeDescription);
            }
        }

        /// <summary>Gets or sets the Accounting Company Id of the Data Context.</summary>
        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }

            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }

        /// <summary>Gets the Management Type Description.</summary>
        public string ManagementTypeDescription
        {
            get
            {
                // Only the first VesselManagementDetail entry is read, and null is returned if the
                // company, list, office type or description is missing or empty. For example, with
                // two entries where the first has an empty VmoDesc, the result is null even if the
                // second has a description.
                if (AccountingCompany != null && AccountingCompany.VesselManagementDetail != null
               && AccountingCompany.VesselManagementDetail.Any()
               && AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType != null
               && !string.IsNullOrEmpty(AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType.VmoDesc))
                {
                    return AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType.VmoDesc;
                }
                return null;
            }
        }

        /// <summary>Gets or sets the Financial Year End Date.</summary>
        public DateTime? FinancialYearEndDate
        {
            get
            {
                return _financialYearEndDate;
            }

            set
            {
                Set(() => FinancialYearEndDate, ref _financialYearEndDate, value);
            }
        }

        /// <summary>Gets or sets the Financial Year Start Date.</summary>
        public DateTime? FinancialYearStartDate
        {
            get
            {
                return _financialYearStartDate;
            }

            set
            {
                Set(() => FinancialYearStartDate, ref _financialYearStartDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the Currency Description.
        /// </summary>
        public string FunctionalCurrency
        {
            get
            {
                return _functionalCurrency;
            }

            set
            {
                Set(() => FunctionalCurrency, ref _functionalCurrency, value);
            }
        }

        /// <summary>Gets or sets if the header should be displayed or not.</summary>
        public bool HeaderIsVisible
        {
            get
            {
                return _headerIsVisible;
            }

            set
            {
                Set(() => HeaderIsVisible, ref _headerIsVisible, value);
            }
        }

        /// <summary>Gets or sets the parent child company hiearachy list.</summary>
        public SpecialisedObservableCollection<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get
            {
                return _parentChildCoyList;
            }

            set
            {
                Set(() => ParentChildCoyList, ref _parentChildCoyList, value);
            }
        }

        /// <summary>Gets or sets the boolean that indicated if the selected Coy is a Parent or child.</summary>
        public bool IsChildCoy
        {
            get
            {
                return _isChildCoy;
            }

            set
            {
                Set(() => IsChildCoy, ref _isChildCoy, value);
            }
        }

        /// <summary>Gets or sets the actions.</summary>
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get
            {
                return _actions;
            }

            set
            {
                Set(() => Actions, ref _actions, value);
            }
        }

        /// <summary>
        /// Gets the command that will be called when the user wants to open the General Ledger Consolidated.
        /// </summary>
        public RelayCommand ViewLedgerConsolidatedCommand
        {
            get
            {
                return _viewLedgerConsolidatedCommand
                       ?? (_viewLedgerConsolidatedCommand = new RelayCommand(
                                                           NavigateToLedger,
                                                           CanNavigateToLedger));
            }
        }

        public RelayCommand ViewSalesLedgerConsolidatedCommand
        {
            get
            {
                return _viewSalesLedgerConsolidatedCommand
                       ?? (_viewSalesLedgerConsolidatedCommand = new RelayCommand(
                                                           NavigateToSalesLedger,
                                                           CanNavigateToSalesLedger));
            }
        }

        public VesPurchaseLedgerConsStartItemViewModel(INavigationContext context)
           : base(context)
        {
        }

        protected override INavigationChildCollection InitialiseItems()
        {
            // The tabs are passed in this order, invoices then grouped, and both share this view
            // model's navigation context.
            return new TabCollectionViewModel(
                this.NavigationContext,
                new VesPurchaseLedgerConsInvoicesTabViewModel(this.NavigationContext),
                new VesPurchaseLedgerConsGroupedTabViewModel(this.NavigationContext)
            );
        }

        /// <summary>Refresh the Vessel Selection.</summary>
        public override async void Refresh(object parameter)
        {
            // Modules load first so that Actions reflect the user's modules before any company
            // data arrives. A cancelled load keeps the previous Actions, and the busy count is
            // decremented on every path.
            try
            {
                this.AddIsBusy();
                _moduleList = await this.VMService.ModuleService.GetModules();
                Actions = GetAllActions();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A parameter of any other type becomes null here and falls into the clearing branch
            // below.
            this.SelectedParentVessel = parameter as UserMenuItemViewModel;
            // The "Parent Company" entry, matched exactly by display text, is treated like no
            // selection: the header is cleared and the tabs refresh with null.
            if (this.SelectedParentVessel != null && this.SelectedParentVessel.DisplayText != "Parent Company")
            {
                // If the identifier is null or whitespace, nothing further happens, and the
                // header, company data and tabs keep their previous state.
                if (this.SelectedParentVessel != null && !string.IsNullOrWhiteSpace(this.SelectedParentVessel.Identifier))
                {
                    HeaderIsVisible = true;

                    this.AccountingCompanyId = this.SelectedParentVessel.Identifier;

                    // The old token is released and a new one created before the loads start, so
                    // all three calls below share the same token.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();

                    // The three loads run concurrently, and each one updates only its own
                    // properties. The tabs are refreshed only after all three have finished,
                    // whether they completed or were cancelled.
                    await Task.WhenAll(
                        this.GetAccountingCompanyAsync(this.AccountingCompanyId, token),
                        this.GetVesselManagemenetDetailsForSelectedMenu(this.AccountingCompanyId, token),
                        this.ShowCoyDetails(this.AccountingCompanyId, token));
                    base.Refresh(this.SelectedParentVessel);
                }
            }
            else
            {
                this.ClearDetails();
                base.Refresh(null);
            }
        }

        /// <summary>
        /// Loads the company record into AccountingCompany, whose setter also notifies
        /// ManagementTypeDescription. On cancellation the previous company stays in place.
        /// </summary>
        private async Task GetAccountingCompanyAsync(string coyId, CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                this.AccountingCompany = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(
                    coyId,
                    token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches the payables settings and copies the financial year dates and functional
        /// currency onto bindable properties. Because _baseParameter is nulled first, a cancelled
        /// call skips the copy and the previous company's dates and currency remain on screen.
        /// </summary>
        private async Task GetVesselManagemenetDetailsForSelectedMenu(string accountingCompanyId, CancellationToken token)
        {
            // API to get the selected Management details
            _baseParameter = null;

            this.AddIsBusy();
            try
            {
                _baseParameter = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountsPayableAccCompany(
                    new GetAccountsPayableAccCompanyRequest()
                    {
                        AccountingCompanyId = accountingCompanyId
                    },
                    token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (_baseParameter != null)
            {
                FinancialYearStartDate = _baseParameter.FinancialYearStartDate;
                FinancialYearEndDate = _baseParameter.FinancialYearEndDate;
                FunctionalCurrency = _baseParameter.FunctionalCurrency;

                // These notifications fire even when the assigned values equal the old ones, so
                // bindings re-read them after every successful load.
                this.RaisePropertyChanged(() => FinancialYearStartDate);
                this.RaisePropertyChanged(() => FinancialYearEndDate);
                this.RaisePropertyChanged(() => FunctionalCurrency);
            }
        }

        /// <summary>
        /// Empties the header fields and hides the header. AccountingCompanyId, ParentChildCoyList
        /// and IsChildCoy are left as they are.
        /// </summary>
        private void ClearDetails()
        {
            this.SelectedParentVessel = null;
            this.AccountingCompany = null;
            this.FinancialYearStartDate = null;
            this.FinancialYearEndDate = null;
            this.FunctionalCurrency = null;
            this.HeaderIsVisible = false;
        }

        /// <summary>
        /// Method, for showing all the details which are visible on the screen
        /// </summary>
        /// <param name="coyId">Company Id</param>
        /// <param name="token">Cancellation Token.</param>
        public async Task ShowCoyDetails(string coyId, CancellationToken token)
        {
            // An existing collection is reused so that views bound to it keep the same instance,
            // and Reset empties it before the new load.
            if (this.ParentChildCoyList != null)
            {
                this.ParentChildCoyList.Reset();
            }
            else
            {
                this.ParentChildCoyList =
                    new SpecialisedObservableCollection<AccCompanyHierarchyResponse>(this.NavigationContext);
            }

            // Starts as an empty list so that a cancelled request falls through to IsChildCoy
            // being false.
            var response = new List<AccCompanyHierarchyResponse>();

            // Busy state here is tracked on the collection itself rather than on this view model.
            this.ParentChildCoyList.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.SSFinanceAPI.GetAccCompanyHierarchyDetail(coyId, false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.ParentChildCoyList.RemoveIsBusy();
            }

            // Any returned entry marks the company as a child and fills the list. A null or empty
            // response marks it as not a child and leaves the list empty.
            if (response != null && response.Any())
            {
                IsChildCoy = true;
                this.ParentChildCoyList.AddRange(response);
            }
            else
            {
                IsChildCoy = false;
            }
        }

        /// <summary>
        /// Builds a new collection on each call. It holds both consolidated ledger actions when the
        /// user has the "Ledger" module and is empty otherwise, for example before any modules have
        /// loaded.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> GetAllActions()
        {
            var actions = new SpecialisedObservableCollection<MenuItem>();
            if (this.CheckIfModuleIsAssigned("Ledger"))
            {
                actions.Add(new MenuItem
                {
                    Command = ViewLedgerConsolidatedCommand,
                    Label = "General Ledger Consolidated",
                    ToolTip = "General Ledger Consolidated",
                    DisplaySize = DisplaySize.Large,
                    Icon = "LedgerGeometry",
                });
                actions.Add(new MenuItem
                {
                    Command = ViewSalesLedgerConsolidatedCommand,
                    Label = "Sales Ledger Consolidated",
                    ToolTip = "Sales Ledger Consolidated",
                    DisplaySize = DisplaySize.Large,
                    Icon = "LedgerGeometry"
                });
            }

            return actions;
        }

        private bool CheckIfModuleIsAssigned(string ModuleName)
        {
            var result = false;
            //check the selected vessel has ledger module privilage
            if (ModuleName != null && this._moduleList != null)
            {
                // Matches ModuleName exactly and case-sensitively. A null name or a missing module
                // list gives false.
                result = this._moduleList.Any(x => x.ModuleName == ModuleName);
            }

            return result;
        }

        /// <summary>
        /// Always returns true, so the command is never disabled.
        /// </summary>
        private bool CanNavigateToLedger()
        {
            return true;
        }

        /// <summary>
        /// Method to Navigate to the General Ledger Module.
        /// </summary>
        private void NavigateToLedger()
        {
            // Opens the general ledger consolidated view in this view model's navigation context,
            // and no company id is passed along.
            this.VMService.ModuleNavigationService.Ledger.OpenVesselGeneralLedgerConsolidated(this.NavigationContext);
        }

        private bool CanNavigateToSalesLedger()
        {
            // Always returns true, so the sales ledger command is never disabled.
            return true;
        }

        /// <summary>
        /// Method to Navigate to the Sales Ledger Module.
        /// </summary>
        private void NavigateToSalesLedger()
        {
            // Opens the sales ledger consolidated view in the same navigation context, again
            // without a company id.
            this.VMService.ModuleNavigationService.Ledger.OpenVesselSalesLedgerConsolidated(this.NavigationContext);
        }

        /// <summary>
        /// performs application-specified tasks associated with freeing, releasing, or resetting managed resources.
        /// </summary>
        public override void Cleanup()
        {
            // Fields are cleared directly rather than through the properties, so cleanup raises no
            // change notifications. The selected menu item and the actions get their own Cleanup,
            // and the hierarchy list is reset before it is dropped.
            if (this._selectedParentVessel != null)
            {
                this._selectedParentVessel.Cleanup();
                this._selectedParentVessel = null;
            }

            if (this._accountingCompany != null)
            {
                this._accountingCompany = null;
            }

            if (this._parentChildCoyList != null)
            {
                this._parentChildCoyList.Reset();
                this._parentChildCoyList = null;
            }

            if (this._actions != null)
            {
                this._actions.Cleanup();
                this._actions = null;
            }

            _viewLedgerConsolidatedCommand = null;
            _viewSalesLedgerConsolidatedCommand = null;

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}

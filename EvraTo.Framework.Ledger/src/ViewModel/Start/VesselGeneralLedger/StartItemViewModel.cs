/*
 * Drives the start screen of a vessel general ledger. Refresh takes an accounting company preview
 * wrapper and loads the company's additional info and details. It then counts prepayments and
 * vouchers by status, and decides whether ledger actions are allowed and from which date. The
 * resulting LedgerViewModel goes to the base Refresh; the messenger handlers and the vessel
 * command later read Parameter as that type. The account balance, transaction and recent
 * transaction tabs are built in InitialiseItems and kept in fields, and the code switches between
 * them. A dictionary from the AP module triggers a separate account balance load whose completion
 * callback fills the transaction tab.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedger
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModel.VesselQuickLinks;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Ledger.Model;
    using EvraTo.Framework.Ledger.ViewModel.Data;
    using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;
    using EvraTo.Framework.Ledger.ViewModel.Start.RecentTransaction;
    using EvraTo.Framework.Ledger.ViewModel.Start.Transaction;
    using EvraTo.Framework.Resource.Main.Properties;

    public sealed class StartItemViewModel : DetailViewModel
    {
        #region Fields
        /// <summary>
        /// The account number, description and optional posted date are taken from the AP
        /// dictionary in Refresh. SetSelectedAccountBalance reads them once the balance preview has
        /// loaded.
        /// </summary>
        private string _accountToSearch;
        private string _accountDescriptionToSearch;
        /// <summary>
        /// Balance preview built only for an AP search. SetSelectedAccountBalance reads its rows
        /// and date range, then cleans it up and unhooks it.
        /// </summary>
        private AccountBalancePreviewViewModel _transactionAccount;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        private DateTime? _postedDateToSearch;
        private RecentTransactionViewModel _recentTransactionTabVM;
        private AccountBalanceTabViewModel _accountBalanceTabVM;
        private TransactionTabViewModel _transactionTabVM;
        private VesselQuickLinksViewModel _quickLinks;
        private RelayCommand _navigateVesselCommand;
        #endregion Fields

        #region ViewModel Property

        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get
            {
                return _accountingCompanyDetail;
            }
            set
            {
                Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value);
            }
        }

        public VesselQuickLinksViewModel QuickLinks
        {
            get
            {
                return _quickLinks;
            }
            set
            {
                Set(() => QuickLinks, ref _quickLinks, value);
            }
        }
        #endregion

        #region Commands
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }
        #endregion

        #region Constructors

        public StartItemViewModel(INavigationContext context)
            : base(context)
        {
           // Both registrations act on whatever LedgerViewModel is current in Parameter. Cleanup
           // removes them, so a cleaned-up instance gets no further messages.
           Messenger.Default.Register<bool>(this, "Refresh", GetEntGLVoucherCount);
            Messenger.Default.Register<string>(this, "GenerateVesselPrepaymentVoucherToken", OnGenerateVoucher);
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and refreshes with a
        /// LedgerViewModel, which is not a preview wrapper, so Refresh takes the base.Refresh(null)
        /// path.
        /// </summary>
        public StartItemViewModel() : base(NavigationContext.DesignContext())
        {
            Refresh(new LedgerViewModel(new LedgerCustomEntity(), NavigationContext));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Any parameter other than a wrapper with a non-null Entity gives an empty base refresh. A
        /// wrapper goes through a fixed order: additional info, company details, counts, action
        /// allowance, tab cleanup, base refresh, then the optional AP search. Cancellation anywhere
        /// ends the method quietly. Other exceptions escape this async void method.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            try
            {
                if (parameter is AccountingCompanyPreviewWrapperViewModel data && data.Entity != null)
                {
                    await GetAccountCompanyAdditionalInfo(data.AccountingCompanyId);

                    // Inactive status comes from the additional info just loaded, and is false
                    // when none has been loaded.
                    data.Entity.IsInactive = AccountingCompanyDetail != null ? AccountingCompanyDetail.IsInactive : false;
                    var ledgerData = new LedgerViewModel(new LedgerCustomEntity() { AccCompPreview = data.Entity }, NavigationContext,true);
                    // Actions start disallowed with a fixed early allowance date. Only the
                    // management start check below turns them on and moves the date.
                    ledgerData.ActionAllowanceDate = DateTime.Parse("1990-01-01");
                    ledgerData.IsActionsAllowed = false;

                    ReleaseCurrentCancelationToken();
                    // One new token is shared by the detail load and both count loads below.
                    var cancelToken = CreateCurrentCancelationToken();

                    AddIsBusy(); 
                    try
                    {
                        // If this load is cancelled, the details stay null. The voucher count then
                        // skips its work, and the management check fails and shows the alert.
                        ledgerData.Entity.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(data.AccountingCompanyId, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {    // do nothing
                    }
                    // Both counts run at once on the same token. Each handles its own
                    // cancellation, so WhenAll completes normally when they are cancelled.
                    await Task.WhenAll(GetPrepaymentsCount(ledgerData, cancelToken), GetVoucherCountByGLStatus(ledgerData, cancelToken));
                    RemoveIsBusy();

                    // SPW-1630
                    if (ledgerData.Entity.AccoutingCompanyDetails != null && ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail != null && ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any(item => ((item.WelnerenManageStart.HasValue && item.WelnerenManageStart.Value <= DateTime.Now) || (item.WelnerenPurchStart.HasValue && item.WelnerenPurchStart.Value <= DateTime.Now))))
                    {
                        // At least one vessel management entry has a manage or purchase start
                        // already reached. The allowance date is then taken, in order, from the
                        // ledger cutoff, the earliest manage start, or the earliest purchase
                        // start. If none applies, the early date remains.
                        ledgerData.IsActionsAllowed = true;
                        if (ledgerData.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate != null)
                        {
                            // The cutoff adds one more day than the branches below. For example, a
                            // cutoff on the 10th with a threshold of 5 days gives the 16th.
                            ledgerData.ActionAllowanceDate = ledgerData.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.AddDays(VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays + 1);
                        }
                        else if (ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart) <= DateTime.Now)
                        {
                            // Min over nullable dates ignores nulls. When every manage start is
                            // null it returns null, the comparison is false, and the purchase
                            // start branch is tried next.
                            ledgerData.ActionAllowanceDate = ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart).Value.AddDays(VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays);
                        }
                        else if (ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenPurchStart) <= DateTime.Now)
                        {
                            ledgerData.ActionAllowanceDate = ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenPurchStart).Value.AddDays(VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays);
                            
                        }
                    }
                    else
                    {
                        // Reached when details are missing or no entry has a start on or before
                        // now. Actions then stay disallowed.
                        VMService.DialogService.Alert(EvraTo.Framework.Ledger.Model.Messages.ManagementStartDateGreaterThanToday);
                    }
                    // ---------------

                    // To Cleanup AccountBalance in TransactionTab during Vessel changed 
                    if (_transactionTabVM != null)
                    {
                        if (_transactionTabVM.AccountBalanceParameter != null)
                        {
                            _transactionTabVM.AccountBalanceParameter.Cleanup();
                            _transactionTabVM.AccountBalanceParameter = null;
                        }
                        // The transaction tab may still hold the previous vessel's balance from an
                        // AP search or a tab change, so it is dropped before the base refresh
                        // loads the new ledger.
                        _transactionTabVM.IsResultReset = false;
                    }

                    //Base.Refresh refreshes the list and transaction list
                    base.Refresh(ledgerData);

                    //Dictionary of parameters from AP
                    Dictionary<string, object> paramAP = null;

                    //2nd code path for the parameter from AP module
                    if (data.ParameterFromAP != null)
                    {
                        paramAP = data.ParameterFromAP as Dictionary<string, object>;
                        // The dictionary must hold the keys IsFromAP (a bool), AccountNumber and
                        // Description, or the indexer or cast throws. PostedDate is optional and
                        // must be a DateTime when present.
                        if ((bool)paramAP["IsFromAP"])
                        {
                            _accountToSearch = paramAP["AccountNumber"] as string;
                            _accountDescriptionToSearch = paramAP["Description"] as string;
                            _postedDateToSearch = paramAP.ContainsKey("PostedDate") ? (DateTime?)paramAP["PostedDate"] : null;
                            // set Is Busy to true since we are filtering due to accounting code for the OnRefreshComplete code block
                            AddIsBusy();
                            // This needs the company details loaded, with the financial year start
                            // and end set, because both are read through Value.
                            _transactionAccount = new AccountBalancePreviewViewModel(
                                ledgerData.Entity.AccoutingCompanyDetails.CoyId,
                                ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value,
                                ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value,
                                ledgerData.Entity.AccoutingCompanyDetails.CoyCurr,
                                NavigationContext,
                                VesselEntityType.AccountingCompany,
                                (DateTime)ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearStart,false);
                            _transactionAccount.AutoPage = true;
                            // The callback is attached before Refresh so completion reaches it. It
                            // also ends the busy state added just above.
                            _transactionAccount.OnRefreshComplete = SetSelectedAccountBalance;
                            _transactionAccount.Refresh();
                            // The transaction tab is shown and selected at once. Its list is
                            // filled only later, when SetSelectedAccountBalance runs.
                            _accountBalanceTabVM.IsSelected = false;
                            _transactionTabVM.IsVisible = true;
                            _transactionTabVM.IsSelected = true;
                        }
                    }
                    else if (_accountBalanceTabVM != null && _transactionTabVM != null && _transactionTabVM.IsSelected)
                    {
                        // Without an AP search, a view left on the transaction tab returns to the
                        // account balance tab for the new vessel.
                        _accountBalanceTabVM.IsSelected = true;
                        _transactionTabVM.IsSelected = false;
                    }

                    if (data != null && data.ParameterFromAP != null)
                    {
                        // Clearing the parameter stops a later refresh with the same wrapper from
                        // repeating the AP search.
                        data.ParameterFromAP = null;
                    }
                }
                else
                {
                    base.Refresh(null);
                }

                // Quick links are rebuilt on every refresh, including the empty path.
                QuickLinks = new VesselQuickLinksViewModel();
                QuickLinks.Refresh();
            }
            catch (OperationCanceledException)
            {
                // This balances the busy state when cancellation escapes the awaits above.
                RemoveIsBusy();
                // do nothing
            }
        }

        /// <summary>
        /// The string from the message is not read. The count is redone for the ledger held in
        /// Parameter.
        /// </summary>
        private void OnGenerateVoucher(string accountingCompanyId)
        {
            if (Parameter != null && Parameter is LedgerViewModel ledgerData)
            {
                var token = GetCurrentCancellationToken();
                // The task is not awaited, and cancellation is handled inside it.
                var self = GetPrepaymentsCount(ledgerData, token);
            }
        }

        private async Task GetPrepaymentsCount(LedgerViewModel ledgerData, System.Threading.CancellationToken cancelToken)
        {
            // Without an accounting company id on the preview, the count is left as it was.
            if (ledgerData != null && ledgerData.Entity != null && ledgerData.Entity.AccCompPreview != null && !string.IsNullOrWhiteSpace(ledgerData.Entity.AccCompPreview.AccountingCompanyId))
            {
                try
                {
                    ledgerData.PrepaymentsCount = await VMService.DataService.AccountsServiceCoreAPI.GetEntityPrepaymentsCount(ledgerData.Entity.AccCompPreview.AccountingCompanyId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
            }
        }

        /// <summary>
        /// Runs when the AP balance preview finishes loading. It picks the row for the searched
        /// account, or builds a blank one holding only the account id and description. It then sets
        /// the date range and financial year, refreshes the transaction list, and releases the
        /// preview and the busy state.
        /// </summary>
        private void SetSelectedAccountBalance()
        {
            if (_transactionTabVM.TransactionListControl.TransactionList != null) // to clear transaction list before search
            {
                _transactionTabVM.TransactionListControl.TransactionList = null;
            }
            // Rows are matched on AccountID by exact string equality. The first match wins.
            _transactionTabVM.AccountBalanceParameter = _transactionAccount.Where(x => x.AccountID == _accountToSearch).FirstOrDefault();
            if (_transactionTabVM.AccountBalanceParameter == null)
            {
                _transactionTabVM.AccountBalanceParameter = new AccountBalanceViewModelWrapper(new AccountBalanceDetail(), NavigationContext, null, default(VesselEntityType), null, null, new DateTime(), new DateTime(), null);
                _transactionTabVM.AccountBalanceParameter.AccountID = _accountToSearch;
                _transactionTabVM.AccountBalanceParameter.Description = _accountDescriptionToSearch;
            }
            // The preview's range is the default, and the posted date handling below may replace
            // it.
            _transactionTabVM.AccountBalanceParameter.FromDate = _transactionAccount.FromDate.Value;
            _transactionTabVM.AccountBalanceParameter.ToDate = _transactionAccount.ToDate.Value;

            if (this.Parameter != null)
            {
                // With a posted date, the chosen year is the one containing that date. Otherwise
                // it is the one covering the whole From to To range. It is null when no year
                // matches or Parameter is not a LedgerViewModel.
                _transactionTabVM.AccountBalanceParameter.SelectedFinancialYear = _postedDateToSearch.HasValue ? ((this.Parameter as LedgerViewModel)?.Entity.AccoutingCompanyDetails.AccountingFinancialYears.Where(x => x.AfyStartDate <= _postedDateToSearch.Value && x.AfyEndDate >= _postedDateToSearch.Value).FirstOrDefault()) : ((this.Parameter as LedgerViewModel)?.Entity.AccoutingCompanyDetails.AccountingFinancialYears.Where(x => x.AfyStartDate <= _transactionTabVM.AccountBalanceParameter.FromDate && x.AfyEndDate >= _transactionTabVM.AccountBalanceParameter.ToDate).FirstOrDefault());
            }
            // override the from and to date filter in the transaction tab 
            if (_postedDateToSearch.HasValue)
            {
                if (_transactionTabVM.AccountBalanceParameter.SelectedFinancialYear == null)
                {
                    if (_postedDateToSearch.Value < _transactionAccount.FromDate.Value)
                    {
                        // With no matching financial year and a posted date before the range, the
                        // range is moved back by whole years, keeping the start month and day. For
                        // example, FromDate 1 Apr 2023 and a posted date in Jun 2021 give 1 Apr 2021
                        // to 31 Mar 2022; one in Feb 2021 gives 1 Apr 2020 to 31 Mar 2021.
                        var yearisDifferenceBy = _transactionAccount.FromDate.Value.Year - _postedDateToSearch.Value.Year;
                        _transactionTabVM.AccountBalanceParameter.FromDate = new DateTime(_transactionAccount.FromDate.Value.Year - yearisDifferenceBy, _transactionAccount.FromDate.Value.Month, _transactionAccount.FromDate.Value.Day);
                        if (_transactionTabVM.AccountBalanceParameter.FromDate > _postedDateToSearch.Value)
                        {
                            _transactionTabVM.AccountBalanceParameter.FromDate = _transactionTabVM.AccountBalanceParameter.FromDate.AddYears(-1);
                        }
                        _transactionTabVM.AccountBalanceParameter.ToDate = _transactionTabVM.AccountBalanceParameter.FromDate.AddMonths(12).AddDays(-1);
                    }
                    if (_postedDateToSearch.Value > _transactionAccount.ToDate.Value)
                    {
                        // A posted date after the range starts the year on the preview's start
                        // month and day last reached on or before the posted date. The range then
                        // runs for 12 months less one day.
                        _transactionTabVM.AccountBalanceParameter.FromDate = new DateTime(_postedDateToSearch.Value.Year, _transactionAccount.FromDate.Value.Month, _transactionAccount.FromDate.Value.Day);
                        // For example, with a start on the 1st of month 4 and a posted date in
                        // month 2 of year Y, the start is first set in year Y. It lies after the
                        // posted date, so it moves to Y-1, and the range ends on the last day of
                        // month 3 of year Y.
                        if (_transactionTabVM.AccountBalanceParameter.FromDate > _postedDateToSearch.Value)
                        {
                            _transactionTabVM.AccountBalanceParameter.FromDate = _transactionTabVM.AccountBalanceParameter.FromDate.AddYears(-1);
                        }
                        _transactionTabVM.AccountBalanceParameter.ToDate = _transactionTabVM.AccountBalanceParameter.FromDate.AddMonths(12).AddDays(-1);
                    }
                }
                else if (_transactionTabVM.AccountBalanceParameter.SelectedFinancialYear != null)
                {
                    // A financial year containing the posted date replaces any computed range with
                    // that year's own bounds.
                    _transactionTabVM.AccountBalanceParameter.FromDate = _transactionTabVM.AccountBalanceParameter.SelectedFinancialYear.AfyStartDate;
                    _transactionTabVM.AccountBalanceParameter.ToDate = _transactionTabVM.AccountBalanceParameter.SelectedFinancialYear.AfyEndDate;
                }
            }
            // These flags and RefreshList are set only after the parameter and dates are final, so
            // the list loads with the chosen range.
            _transactionTabVM.IsNavigatedFromAccountBalance = true;
            _transactionTabVM.AccountBalanceParameter.isTransactionTabVisible = true;
            _transactionTabVM.RefreshList();

            // The preview is needed only for this one lookup. It is cleaned up and unhooked so
            // later refreshes of it cannot run this again. RemoveIsBusy pairs with the AddIsBusy
            // in Refresh.
            _transactionAccount.Cleanup();
            _transactionAccount.OnRefreshComplete -= SetSelectedAccountBalance;
            RemoveIsBusy();
        }

        /// <summary>
        /// When the call is cancelled or returns null, AccountingCompanyDetail keeps its earlier
        /// value. Refresh reads that value next for the inactive flag.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // The finally block always removes the busy state, even when the call is cancelled.
            AddIsBusy();
            EvraTo.Contracts.Custom.Accounts.AccountingCompanyDetail entity = null;
            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException)
            {    // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, NavigationContext);
            }
        }

        /// <summary>
        /// Handles the account balance tab's selection. The parameter is always stored, even when
        /// null, but the tabs switch and the list refreshes only when the account asks for the
        /// transaction tab.
        /// </summary>
        private void ChangeTabNavigation(AccountBalanceViewModelWrapper account)
        {
            _transactionTabVM.AccountBalanceParameter = account;
            if (account != null && account.isTransactionTabVisible)
            {
                _accountBalanceTabVM.IsSelected = false;
                _transactionTabVM.IsNavigatedFromAccountBalance = true;
                _transactionTabVM.RefreshList();
                _transactionTabVM.IsSelected = true;
            }
        }

        /// <summary>
        /// The tab fields are set here and read by Refresh and the callbacks, so they are null
        /// until the items are built. The order of the arguments gives the tab order. Cleanup
        /// removes the handler attached here.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            _accountBalanceTabVM = new AccountBalanceTabViewModel(NavigationContext, VesselEntityType.AccountingCompany) { IsVisible = true };
            _accountBalanceTabVM.SelectedAccountBalanceChanged += ChangeTabNavigation;
            _transactionTabVM = new TransactionTabViewModel(NavigationContext, AccountingCompanyType.VGL);
            _recentTransactionTabVM = new RecentTransactionViewModel(NavigationContext, AccountingCompanyType.VGL);

            return new TabCollectionViewModel(NavigationContext, _accountBalanceTabVM, _transactionTabVM, _recentTransactionTabVM);
        }

        private void NavigateVessel()
        {
            // Navigation happens only once a ledger with a vessel id has been loaded.
            if (Parameter is LedgerViewModel data && data.VesselId != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(data.VesselId);
            }
        }

        private void GetEntGLVoucherCount(bool refresh)
        {
            // Runs only for a true message and only once a ledger is loaded.
            if (Parameter != null && Parameter is LedgerViewModel ledgerData && refresh)
            {
                var token = GetCurrentCancellationToken();
                var self = GetVoucherCountByGLStatus(ledgerData, token);
            }
        }

        /// <summary>
        /// Counts vouchers awaiting approval, rejected and in draft, from a start date worked out
        /// here. The start date is the earliest reached manage start, else the earliest reached
        /// purchase start, else January 1 of the current year. The day after the cutoff replaces it
        /// when later.
        /// </summary>
        private async System.Threading.Tasks.Task GetVoucherCountByGLStatus(LedgerViewModel ledgerData, System.Threading.CancellationToken cancelToken)
        {
            if (ledgerData != null && ledgerData.Entity != null && ledgerData.Entity.AccoutingCompanyDetails != null && !string.IsNullOrWhiteSpace(ledgerData.Entity.AccoutingCompanyDetails.CoyId))
            {  
                var accoutingCompanyDetails = ledgerData.Entity.AccoutingCompanyDetails;
                DateTime? finYearStartDate = new DateTime(DateTime.Now.Year, 1, 1);
                if (accoutingCompanyDetails.VesselManagementDetail != null && accoutingCompanyDetails.VesselManagementDetail.Any())
                {
                    if (accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenManageStart) <= DateTime.Today)
                    {
                        finYearStartDate = accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenManageStart);
                    }
                    else if (accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenPurchStart) <= DateTime.Today)
                    {
                        finYearStartDate = accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenPurchStart);
                    }
                }
                var result = finYearStartDate ?? DateTime.Now.AddMonths(-18).Date;
                // For example, a cutoff on the 10th of March gives the 11th of March. That beats a
                // January 1 start and is used, while an earlier cutoff leaves the start date as it
                // is.
                DateTime fromDate = ledgerData.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate != null ? (ledgerData.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.AddDays(1) > result ? ledgerData.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.AddDays(1) : result) : result;
                GLVoucherCountDetail response = null;
                    
                try
                {
                    response = await VMService.DataService.AccountsServiceCoreAPI.GetGLVoucherCountByStatus(ledgerData.Entity.AccoutingCompanyDetails.CoyId,fromDate,AccountingCompanyType.VGL, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                // A cancelled or empty response leaves the previous counts in place.
                if (response != null)
                {
                    ledgerData.AwaitingApprovalCount = response.AwaitingApprovalCount;
                    ledgerData.RejectedVoucherCount = response.RejectedCount;
                    ledgerData.DraftVoucherCount = response.DraftCount;
                }
            }
        }

        /// <summary>
        /// Handlers are detached before each child is cleaned, so no event reaches this view model
        /// during teardown. Fields are nulled, messenger registrations removed, and the base
        /// cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountBalanceTabVM != null)
            {
                _accountBalanceTabVM.SelectedAccountBalanceChanged -= ChangeTabNavigation;
                _accountBalanceTabVM.Cleanup();
                _accountBalanceTabVM = null;
            }
            if (_transactionTabVM != null)
            {
                _transactionTabVM.Cleanup();
                _transactionTabVM = null;
            }
            if (_recentTransactionTabVM != null)
            {
                _recentTransactionTabVM.Cleanup();
                _recentTransactionTabVM = null;
            }
            if (_accountingCompanyDetail != null)
            {
                _accountingCompanyDetail.Cleanup();
                _accountingCompanyDetail = null;
            }
            if (_transactionAccount != null)
            {
                // Unhooked and cleaned up here, so a refresh still running does not call back
                // into this view model.
                _transactionAccount.OnRefreshComplete -= SetSelectedAccountBalance;
                _transactionAccount.Cleanup();
                _transactionAccount = null;
            }
            // The command is created lazily again on its next access.
            _navigateVesselCommand = null;

            Messenger.Default.Unregister<bool>(this, "Refresh", GetEntGLVoucherCount);
            Messenger.Default.Unregister<string>(this, "GenerateVesselPrepaymentVoucherToken", OnGenerateVoucher);

            if (_quickLinks != null)
            {
                _quickLinks.Cleanup();
                _quickLinks = null;
            }

            base.Cleanup();
        }
        #endregion Methods
    }
}

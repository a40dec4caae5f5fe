/*
 * Drives the detail pane for one accounting company of entity type: it turns the selected company
 * preview into a ledger model, fills it with company details and voucher counts, and hosts account
 * balance, transaction and recent transaction tabs. Refresh loads the company details, prepayment
 * count and bank file access together, then loads voucher counts, which need those details, and
 * derives the date from which actions are allowed. When the preview carries a request keyed
 * IsFromAP, Refresh starts an account balance preview whose completion callback,
 * SetSelectedAccountBalance, picks the requested account and period and opens the transaction tab;
 * the search fields carry the request between the two. Two messenger tokens let other views ask
 * for counts to be reloaded, and Cleanup undoes these registrations and releases the tabs and
 * previews.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;
using EvraTo.Framework.Ledger.ViewModel.Start.RecentTransaction;
using EvraTo.Framework.Ledger.ViewModel.Start.Transaction;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntityGeneralLedger
{
    public class EntityLedgerStartItemViewModel : DetailViewModel
    {

        #region Properties

        /// <summary>
        /// The searched account number, description and optional posted date are stored here by
        /// Refresh and read later by SetSelectedAccountBalance, once the preview has finished
        /// loading.
        /// </summary>
        private DateTime? _postedDateToSearch;
        private RecentTransactionViewModel _recentTransactionTabVM;
        private AccountBalanceTabViewModel _accountBalanceTabVM;
        private EntityTransactionTabViewModel _transactionTabVM;
        /// <summary>
        /// Balance preview created only for a search request; its completion callback is
        /// SetSelectedAccountBalance, which unhooks it and cleans it up.
        /// </summary>
        private AccountBalancePreviewViewModel _transactionAccount;
        private string _accountToSearch;
        private string _accountDescriptionToSearch;
        private AccountingCompanyPreviewWrapperViewModel _accountingCompanyPreview;
        /// <summary>
        /// Assigned on every Refresh, including null when the parameter is not a wrapper; Cleanup
        /// cleans it up and clears the field.
        /// </summary>
        public AccountingCompanyPreviewWrapperViewModel AccountingCompanyPreview
        {
            get => _accountingCompanyPreview;
            set => Set(() => AccountingCompanyPreview, ref _accountingCompanyPreview, value);
        }
        #endregion

        #region Initialisation
        public EntityLedgerStartItemViewModel(INavigationContext context)
            : base(context)
        {
            // Both handlers act on the ledger already held in Parameter and reuse the cancellation
            // token of the latest Refresh instead of creating their own.
            Messenger.Default.Register<string>(this, "GenerateEntityPrepaymentVoucherToken", OnGenerateVoucher);
            Messenger.Default.Register<bool>(this, "RefreshEntity", GetEntGLVoucherCount);
        }

        /// <summary>
        /// Design-time constructor with a design navigation context and an empty ledger.
        /// </summary>
        public EntityLedgerStartItemViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            Refresh(new LedgerViewModel(new LedgerCustomEntity(), base.NavigationContext));
        }

        #endregion

        #region Method

        private void OnGenerateVoucher(string accountingCompanyId)
        {
            // Runs only once a ledger is held; the count request is not awaited, so the handler
            // returns before PrepaymentsCount changes.
            if (Parameter != null && Parameter is LedgerViewModel)
            {
                CancellationToken cancelToken = GetCurrentCancellationToken();
                _ = GetPrepaymentsCount((LedgerViewModel)Parameter, cancelToken);
            }
        }

        private void GetEntGLVoucherCount(bool refresh)
        {
            // A false message does nothing.
            if (Parameter != null && Parameter is LedgerViewModel && refresh)
            {
                CancellationToken cancelToken = GetCurrentCancellationToken();
                _ = GetVoucherCountByGLStatus((LedgerViewModel)Parameter, cancelToken);
            }
        }
        /// <summary>
        /// As async void it cannot be awaited, so callers see its progress only through the busy
        /// state and the properties it sets. Cancellation of any awaited load ends the method
        /// quietly, and the finally block calls RemoveIsBusy on every path, the else branch
        /// included.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            try
            {
                // The as-cast gives null for any other parameter type, which takes the else
                // branch.
                AccountingCompanyPreviewWrapperViewModel data = parameter as AccountingCompanyPreviewWrapperViewModel;
                AccountingCompanyPreview = data;
                if (data != null && data.Entity != null)
                {
                    LedgerViewModel ledgerData = new LedgerViewModel(new LedgerCustomEntity { AccCompPreview = data.Entity }, NavigationContext, false);
                    // Fallback date, kept when the company has neither a cutoff date nor a
                    // financial year start.
                    ledgerData.ActionAllowanceDate = DateTime.Parse("1990-01-01");
                    // The token is replaced before any load starts, so all four loads below share
                    // this call's token, and the message handlers pick it up through
                    // GetCurrentCancellationToken.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    AddIsBusy();
                    // These three loads write to separate properties of the ledger and run
                    // concurrently.
                    await Task.WhenAll(
                        GetAccountingCompanyByIdAsync(ledgerData, cancelToken),
                        GetPrepaymentsCount(ledgerData, cancelToken),
                        ValidateUserForBankFile(ledgerData, cancelToken));

                    // Awaited after the others because it needs AccoutingCompanyDetails, which
                    // GetAccountingCompanyByIdAsync fills; if that load was cancelled, the details
                    // are not assigned and this call does nothing.
                    await GetVoucherCountByGLStatus(ledgerData, cancelToken);

                    ledgerData.IsActionsAllowed = true;
                    // The cutoff date wins over the financial year start: with a threshold of 5
                    // days, a cutoff of 31 Mar gives 6 Apr (threshold plus one day), while with no
                    // cutoff a year start of 1 Jan gives 6 Jan.
                    if (ledgerData.Entity.AccoutingCompanyDetails != null && (ledgerData.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate != null || ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearStart != null))
                    {
                        DateTime actionAllowanceDate = ledgerData.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate == null ?
                            ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearStart == null ? ledgerData.ActionAllowanceDate :
                            ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.AddDays(VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays) :
                            ledgerData.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.AddDays(VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays + 1);
                        ledgerData.ActionAllowanceDate = actionAllowanceDate;
                    }
                    // A parameter left on the transaction tab from an earlier company is cleaned
                    // up, and the tab's list control is pointed at the new ledger before the base
                    // refresh.
                    if (_transactionTabVM != null)
                    {
                        if (_transactionTabVM.AccountBalanceParameter != null)
                        {
                            _transactionTabVM.AccountBalanceParameter.Cleanup();
                            _transactionTabVM.AccountBalanceParameter = null;
                            _transactionTabVM.TransactionListControl.LedgerParameterForAuxTransaction = ledgerData;
                            _transactionTabVM.TransactionListControl.SetParameters();
                        }
                        _transactionTabVM.IsResultReset = false;
                    }
                    // The base refresh receives the ledger only after details, counts and the
                    // allowance date are in place.
                    base.Refresh(ledgerData);
                    Dictionary<string, object> paramAP = null;
                    if (data.ParameterFromAP != null)
                    {
                        paramAP = data.ParameterFromAP as Dictionary<string, object>;
                        // The dictionary must contain IsFromAP as a bool and, when it is true,
                        // AccountNumber and Description; PostedDate is optional. A missing
                        // required key throws here.
                        if ((bool)paramAP["IsFromAP"])
                        {
                            _accountToSearch = paramAP["AccountNumber"] as string;
                            _accountDescriptionToSearch = paramAP["Description"] as string;
                            _postedDateToSearch = !paramAP.ContainsKey("PostedDate") ? null : (DateTime?)paramAP["PostedDate"];
                            // Second busy count, for the preview load; it is removed at the end of
                            // SetSelectedAccountBalance, not by this method's finally block.
                            AddIsBusy();
                            // The preview spans the company's financial year from CoyFinYearStart
                            // to CoyFinYearEnd, so both must have values.
                            _transactionAccount = new AccountBalancePreviewViewModel(ledgerData.Entity.AccoutingCompanyDetails.CoyId, ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value,
                            ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value, ledgerData.Entity.AccoutingCompanyDetails.CoyCurr, NavigationContext, VesselEntityType.Entity,
                            ledgerData.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value, false);
                            _transactionAccount.AutoPage = true;
                            // The callback is attached before Refresh starts the load, so it is in
                            // place when the load finishes.
                            _transactionAccount.OnRefreshComplete = SetSelectedAccountBalance;
                            _transactionAccount.Refresh();
                            // The tabs switch at once; the transaction list is filled later, when
                            // the callback has set the account and period.
                            _accountBalanceTabVM.IsSelected = false;
                            _transactionTabVM.IsVisible = true;
                            _transactionTabVM.IsSelected = true;
                        }
                    }
                    else if (_accountBalanceTabVM != null && _transactionTabVM != null && _transactionTabVM.IsSelected)
                    {
                        _accountBalanceTabVM.IsSelected = true;
                        _transactionTabVM.IsSelected = false;
                    }
                    // Clearing the request means a later Refresh with the same wrapper does not
                    // repeat the search.
                    if (data != null && data.ParameterFromAP != null)
                    {
                        data.ParameterFromAP = null;
                    }
                }
                else
                {
                    base.Refresh(data);
                }
            }
            catch (OperationCanceledException) { }
            finally
            { RemoveIsBusy(); }
        }

        /// <summary>
        /// Stores the full company record on the ledger; a cancelled call leaves
        /// AccoutingCompanyDetails unassigned, which later steps check for.
        /// </summary>
        private async Task GetAccountingCompanyByIdAsync(LedgerViewModel ledgerData, CancellationToken cancelToken)
        {
            if (ledgerData != null && ledgerData.Entity != null)
            {
                try { ledgerData.Entity.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(ledgerData.Entity.AccCompPreview.AccountingCompanyId, cancelToken); }
                catch (OperationCanceledException) { }
            }
        }
        /// <summary>
        /// Stores whether the bank file check passes for the current user; the call does not take
        /// the company.
        /// </summary>
        public async Task ValidateUserForBankFile(LedgerViewModel ledgerData, CancellationToken cancelToken)
        {
            if (ledgerData != null && ledgerData.Entity != null)
            {
                try { ledgerData.Entity.IsAPSBankFileUserValid =await VMService.DataService.SSFinanceAPI.CheckBankFileAvailableforUser(cancelToken); }
                catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// Skipped when there is no company id; shared by Refresh and the prepayment voucher
        /// message.
        /// </summary>
        private async Task GetPrepaymentsCount(LedgerViewModel ledgerData, CancellationToken cancelToken)
        {
            if (ledgerData != null && ledgerData.Entity != null && ledgerData.Entity.AccCompPreview != null && !string.IsNullOrWhiteSpace(ledgerData.Entity.AccCompPreview.AccountingCompanyId))
            {
                try { ledgerData.PrepaymentsCount = await VMService.DataService.AccountsServiceCoreAPI.GetEntityPrepaymentsCount(ledgerData.Entity.AccCompPreview.AccountingCompanyId, cancelToken); }
                catch (OperationCanceledException) { }
            }
        }
        /// <summary>
        /// Loads awaiting approval, rejected and draft voucher counts from a lower date bound
        /// computed here. Counts are written only when a response arrives, so a cancelled call
        /// keeps whatever counts the ledger already holds.
        /// </summary>
        private async Task GetVoucherCountByGLStatus(LedgerViewModel ledgerData, CancellationToken cancelToken)
        {
            if (ledgerData != null && ledgerData.Entity != null && ledgerData.Entity.AccoutingCompanyDetails != null && !string.IsNullOrWhiteSpace(ledgerData.Entity.AccoutingCompanyDetails.CoyId))
            {
                AccCompanyDetail accCompanyDetail = ledgerData.Entity.AccoutingCompanyDetails;
                // Default lower bound is 1 Jan of the current year.
                DateTime? finYearStartDate = new DateTime?(new DateTime(DateTime.Now.Year, 1, 1));
                // With vessel management details, the earliest management start is used if it is
                // not in the future; otherwise the earliest purchase start under the same
                // condition; otherwise the default stays.
                if (accCompanyDetail.VesselManagementDetail != null && accCompanyDetail.VesselManagementDetail.Any())
                {
                    if (accCompanyDetail.VesselManagementDetail.Min((AccountVesselManagementDetail item) => item.WelnerenManageStart) <= DateTime.Today)
                        finYearStartDate = accCompanyDetail.VesselManagementDetail.Min((AccountVesselManagementDetail item) => item.WelnerenManageStart);
                    else
                    {
                        if (accCompanyDetail.VesselManagementDetail.Min((AccountVesselManagementDetail item) => item.WelnerenPurchStart) <= DateTime.Today)
                            finYearStartDate = accCompanyDetail.VesselManagementDetail.Min((AccountVesselManagementDetail item) => item.WelnerenPurchStart);
                    }
                }
                // The bound is the later of 18 months ago and the date above. For example, on 15
                // Jun with no vessel details, 18 months back is 15 Dec two years earlier, so 1 Jan
                // of this year is used; with an earliest management start of 1 Mar last year, that
                // date is used instead.
                DateTime result = DateTime.Now.AddMonths(-18).Date;
                DateTime value = result >= finYearStartDate.Value ? result : finYearStartDate.Value;
                GLVoucherCountDetail glVoucherCountDetailResponse = null;
                try { glVoucherCountDetailResponse = await VMService.DataService.AccountsServiceCoreAPI.GetGLVoucherCountByStatus(ledgerData.Entity.AccoutingCompanyDetails.CoyId, value, AccountingCompanyType.Entity, cancelToken); }
                catch (OperationCanceledException) { }
                if (glVoucherCountDetailResponse != null)
                {
                    ledgerData.AwaitingApprovalCount = glVoucherCountDetailResponse.AwaitingApprovalCount;
                    ledgerData.RejectedVoucherCount = glVoucherCountDetailResponse.RejectedCount;
                    ledgerData.DraftVoucherCount = glVoucherCountDetailResponse.DraftCount;
                }
            }

        }
       
        private void SetSelectedAccountBalance()
        {
            // The old list is dropped so rows from an earlier account are not kept when
            // RefreshList runs.
            if (_transactionTabVM.TransactionListControl.TransactionList != null)
            {
                _transactionTabVM.TransactionListControl.TransactionList = null;
            }
            // An account missing from the loaded preview gets a placeholder wrapper built from an
            // empty detail that carries only the searched number and description.
            _transactionTabVM.AccountBalanceParameter = _transactionAccount.Where(x => x.AccountID == _accountToSearch).FirstOrDefault();
            if (_transactionTabVM.AccountBalanceParameter == null)
            {
                _transactionTabVM.AccountBalanceParameter = new AccountBalanceViewModelWrapper(new AccountBalanceDetail() { }, base.NavigationContext, null, VesselEntityType.Vessel, null, null,
                default(DateTime), default(DateTime), null);
                _transactionTabVM.AccountBalanceParameter.AccountID = _accountToSearch;
                _transactionTabVM.AccountBalanceParameter.Description = _accountDescriptionToSearch;
            }
            // The range starts as the whole span the preview loaded; the preview's FromDate and
            // ToDate must have values.
            _transactionTabVM.AccountBalanceParameter.FromDate = _transactionAccount.FromDate.Value;
            _transactionTabVM.AccountBalanceParameter.ToDate = _transactionAccount.ToDate.Value;
            // With a posted date, the financial year containing that date is chosen; without one,
            // the year that covers the whole loaded range. Either lookup may find none.
            _transactionTabVM.AccountBalanceParameter.SelectedFinancialYear = _postedDateToSearch.HasValue ?
                (((Parameter as LedgerViewModel).Entity.AccoutingCompanyDetails.AccountingFinancialYears.Where(x => x.AfyStartDate <= _postedDateToSearch.Value && x.AfyEndDate >= _postedDateToSearch.Value))).FirstOrDefault() :
                (Parameter as LedgerViewModel).Entity.AccoutingCompanyDetails.AccountingFinancialYears.Where(x => x.AfyStartDate <= _transactionTabVM.AccountBalanceParameter.FromDate && x.AfyEndDate >= _transactionTabVM.AccountBalanceParameter.ToDate).FirstOrDefault();

            // Without a posted date, the loaded range is kept even when no year matched.
            if (_postedDateToSearch.HasValue)
            {
                if (_transactionTabVM.AccountBalanceParameter.SelectedFinancialYear == null)
                {
                    // No year contains the posted date, so the loaded period is shifted whole
                    // years to the last start on or before the posted date, keeping its month and
                    // day, and is 12 months long. For example, FromDate 1 Apr 2024 with a posted
                    // date in Jun 2021 gives 1 Apr 2021 to 1 Apr 2022; one in Feb 2021 gives
                    // 1 Apr 2020 to 1 Apr 2021.
                    if (_postedDateToSearch.Value < _transactionAccount.FromDate.Value)
                    {
                        int diff = _transactionAccount.FromDate.Value.Year - _postedDateToSearch.Value.Year;
                        _transactionTabVM.AccountBalanceParameter.FromDate = new DateTime(_transactionAccount.FromDate.Value.Year - diff, _transactionAccount.FromDate.Value.Month, _transactionAccount.FromDate.Value.Day);
                        if (_transactionTabVM.AccountBalanceParameter.FromDate > _postedDateToSearch.Value)
                        {
                            _transactionTabVM.AccountBalanceParameter.FromDate = _transactionTabVM.AccountBalanceParameter.FromDate.AddYears(-1);
                        }
                        _transactionTabVM.AccountBalanceParameter.ToDate = _transactionTabVM.AccountBalanceParameter.FromDate.AddMonths(12);
                    }
                    // The same rule applies to a posted date after the range: with FromDate 1 Apr
                    // 2024 and a posted date of 10 Feb 2026, 1 Apr 2026 is too late, so the range
                    // becomes 1 Apr 2025 to 1 Apr 2026. A posted date inside the range with no
                    // matching year leaves the range unchanged.
                    if (_postedDateToSearch.Value > _transactionAccount.ToDate.Value)
                    {
                        _transactionTabVM.AccountBalanceParameter.FromDate = new DateTime(_postedDateToSearch.Value.Year, _transactionAccount.FromDate.Value.Month, _transactionAccount.FromDate.Value.Day);
                        if (_transactionTabVM.AccountBalanceParameter.FromDate > _postedDateToSearch.Value)
                        {
                            _transactionTabVM.AccountBalanceParameter.FromDate = _transactionTabVM.AccountBalanceParameter.FromDate.AddYears(-1);
                        }
                        _transactionTabVM.AccountBalanceParameter.ToDate = _transactionTabVM.AccountBalanceParameter.FromDate.AddMonths(12);
                    }
                }
                else
                {
                    // A matching year replaces the range with that year's own start and end.
                    _transactionTabVM.AccountBalanceParameter.FromDate = _transactionTabVM.AccountBalanceParameter.SelectedFinancialYear.AfyStartDate;
                    _transactionTabVM.AccountBalanceParameter.ToDate = _transactionTabVM.AccountBalanceParameter.SelectedFinancialYear.AfyEndDate;
                }
            }

            // These flags and the forced list refresh are the same steps ChangeTabNavigation takes
            // when an account is picked on the balance tab.
            _transactionTabVM.AccountBalanceParameter.isTransactionTabVisible = true;
            _transactionTabVM.IsNavigatedFromAccountBalance = true;
            _transactionTabVM.RefreshList(true);
            // The callback is unhooked and the preview cleaned up so it runs once per search;
            // RemoveIsBusy balances the AddIsBusy made when the search started.
            _transactionAccount.OnRefreshComplete -= SetSelectedAccountBalance;
            _transactionAccount.Cleanup();
            RemoveIsBusy();
        }
        /// <summary>
        /// Handler for the balance tab's selection event. The selected account, even null, always
        /// becomes the transaction tab's parameter, but the tab switches only when the account is
        /// flagged for it; the list is refreshed before the tab is selected.
        /// </summary>
        private void ChangeTabNavigation(AccountBalanceViewModelWrapper account)
        {
            _transactionTabVM.AccountBalanceParameter = account;
            if (account != null && account.isTransactionTabVisible)
            {
                _accountBalanceTabVM.IsSelected = false;
                _transactionTabVM.IsNavigatedFromAccountBalance = true;
                _transactionTabVM.RefreshList(true);
                _transactionTabVM.IsSelected = true;
            }
        }
        #endregion

        #region Overides

        /// <summary>
        /// Tabs appear in the array order. Refresh's search path and SetSelectedAccountBalance use
        /// _accountBalanceTabVM and _transactionTabVM without null checks, so they rely on these
        /// being created here first.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            _accountBalanceTabVM = new AccountBalanceTabViewModel(NavigationContext, VesselEntityType.Vessel) { IsVisible = true };
            // Unsubscribed in Cleanup before the tab itself is cleaned up.
            _accountBalanceTabVM.SelectedAccountBalanceChanged += ChangeTabNavigation;
            _transactionTabVM = new EntityTransactionTabViewModel(NavigationContext);
            _recentTransactionTabVM = new RecentTransactionViewModel(NavigationContext, AccountingCompanyType.Entity);

            return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
            {
                _accountBalanceTabVM,
                _transactionTabVM,
                _recentTransactionTabVM
            });
        }

        /// <summary>
        /// Unregisters the two messenger handlers with the same tokens the constructor used, then
        /// releases each tab, the search preview and the company preview before the base state. The
        /// null checks let this member cleanup run even if InitialiseItems never created the tabs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "GenerateEntityPrepaymentVoucherToken", OnGenerateVoucher);
            Messenger.Default.Unregister<bool>(this, "RefreshEntity", GetEntGLVoucherCount);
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
            // The preview is unhooked and cleaned up here as well, in case its load is still
            // running.
            if (_transactionAccount != null)
            {
                _transactionAccount.OnRefreshComplete -= SetSelectedAccountBalance;
                _transactionAccount.Cleanup();
                _transactionAccount = null;
            }
            if (_accountingCompanyPreview != null)
            {
                _accountingCompanyPreview.Cleanup();
                _accountingCompanyPreview = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Drives the detail pane for one accounting company in a consolidated vessel general ledger
 * screen. Refresh first loads the module list and rebuilds the action menu. When the parameter is
 * a company preview wrapper, it then loads the company data in parallel and builds a
 * LedgerConsolidatedViewModel from the results. It fills in the prepayment and voucher counts on
 * that object and hands it to the base refresh in place of the wrapper. Four tabs share this
 * instance, and choosing a balance in the account balance tab sends it to the transactions tab and
 * switches to that tab. Messenger subscriptions made in the constructor let other screens ask for
 * recounts, and Cleanup removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalanceConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Start.CostCenterTransactions;
using EvraTo.Framework.Ledger.ViewModel.Start.RecentTransactionConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Start.TransactionConsolidated;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedgerConsolidated
{
    /// <summary>
    /// After a wrapper Refresh, the base refresh receives ledgerData, which is the type
    /// OnGenerateVoucher looks for in Parameter.
    /// </summary>
    public class VesLedgerConsolidatedStartItemViewModel : DetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Fields

        private AccountBalanceConsolidatedTabViewModel _accountBalanceTabVM;
        private TransactionConsolidatedTabViewModel _transactionTabVM;
        private CostCenterTransactionsTabViewModel _costTransactionTabVM;
        private RecentTransactionConsolidatedTabViewModel _recentTransactionConsolidatedTabVM;
        
        /// <summary>
        /// Company record from GetAccountingCompanyById. SetLedgerViewModel copies it into the
        /// ledger entity, and GetVoucherCount reads its id, vessel start dates and cutoff date. It
        /// stays null until a load completes, and a cancelled load keeps the previous value.
        /// </summary>
        private AccCompanyDetail _acccompanyEntity;
        /// <summary>
        /// A new object is built on every Refresh that receives a wrapper. Counts and the actions
        /// flag are written onto it, not onto the wrapper.
        /// </summary>
        private LedgerConsolidatedViewModel ledgerData;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        private SpecialisedObservableCollection<MenuItem> _actions;

        /// <summary>
        /// Stays null until the first Refresh loads it, and while null CheckIfModuleIsAssigned
        /// returns false, so no ledger actions are offered.
        /// </summary>
        private List<Module> _moduleList;

        private RelayCommand _navigateVesselCommand;
        private RelayCommand _viewPurchaseLedgerConsolidatedCommand;
        private RelayCommand _viewSalesLedgerConsolidatedCommand;
        #endregion

        #region Properties

        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get { return _accountingCompanyDetail; }
            set { Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value); }
        }

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get { return _actions; }
            set { Set(() => Actions, ref _actions, value); }
        }

        public RelayCommand NavigateVesselCommand
        {
            // Created on first read and reused until Cleanup clears the field.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        public RelayCommand ViewPurchaseLedgerConsolidatedCommand
        {
            get
            {
                return _viewPurchaseLedgerConsolidatedCommand ?? (_viewPurchaseLedgerConsolidatedCommand = new RelayCommand(NavigateToPurchaseLedger, CanNavigateToPurchaseLedger));
            }
        }

        public RelayCommand ViewSalesLedgerConsolidatedCommand
        {
            get
            {
                return _viewSalesLedgerConsolidatedCommand ?? (_viewSalesLedgerConsolidatedCommand = new RelayCommand(NavigateToSalesLedger, CanNavigateToSalesLedger));
            }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// MvvmLight delivers a message to a handler only when the payload type and token string
        /// both match. A string payload with the prepayment token triggers a prepayment recount,
        /// and a bool payload with "Refresh" triggers a voucher recount.
        /// </summary>
        public VesLedgerConsolidatedStartItemViewModel(INavigationContext context) : base(context)
        {
            Messenger.Default.Register<string>(this, "GenerateConsolidatedPrepaymentVoucherToken", OnGenerateVoucher);
            Messenger.Default.Register<bool>(this, "Refresh", GetGLVoucherCount);
        }

        #endregion

        #region Events

        /// <summary>
        /// The module list and Actions menu are rebuilt before the parameter is checked, so the
        /// menu is refreshed even when the parameter is not a company wrapper.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            try
            {
                AddIsBusy();

                _moduleList = await VMService.ModuleService.GetModules();
                Actions = GetAllActions();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Any other parameter skips all company loading and is passed straight to the base
            // refresh.
            if (parameter is AccountingCompanyPreviewWrapperViewModel refParamter)
            {
                var token = GetCurrentCancellationToken();

                // The three loads run concurrently under one token. SetLedgerViewModel has to wait
                // for all of them because it copies _acccompanyEntity, which
                // GetAccountingCompanyDetailsAsync sets.
                await Task.WhenAll(
                    GetAccountCompanyAdditionalInfo(refParamter.AccountingCompanyId, token),
                    GetAccountingCompanyDetailsAsync(refParamter.AccountingCompanyId, token),
                    refParamter.ShowCoyDetails(refParamter.AccountingCompanyId, token));

                SetLedgerViewModel(refParamter);

                // Needs the freshly built ledgerData, whose preview supplies the company id.
                await GetPrepaymentsCount(ledgerData, token);

                // Reads AccoutingCompanyDetails, which SetLedgerViewModel has just filled, so it
                // must follow that call.
                IsVoucherActionsAllowed();

                // Clears the account balance selection left over from the previously shown
                // company, so the transaction tabs do not stay filtered by it.
                CleanupDetails();

                await GetVoucherCount();

                // The ledger object replaces the wrapper as the parameter handed to the base
                // refresh.
                base.Refresh(ledgerData);
            }
            else
            {
                base.Refresh(parameter);
            }
        }

        /// <summary>
        /// Does nothing unless the preview carries a non-blank AccountingCompanyId. The result is
        /// written to the object passed in, not necessarily to the current ledgerData field.
        /// </summary>
        private async Task GetPrepaymentsCount(LedgerConsolidatedViewModel ledgerData, CancellationToken cancelToken)
        {
            if (ledgerData != null && ledgerData.Entity != null
                && ledgerData.Entity.AccCompPreview != null 
                && !string.IsNullOrWhiteSpace(ledgerData.Entity.AccCompPreview.AccountingCompanyId))
            {
                // The count starts at 0, so a cancelled request writes 0 to PrepaymentsCount. Only
                // a null result from the API leaves the old value in place.
                int? prepaymentCount = 0;

                try
                {
                    prepaymentCount =
                        await VMService.DataService.SSFinanceAPI.GetConsolidatedPrepaymentsCount(
                            ledgerData.Entity.AccCompPreview.AccountingCompanyId, cancelToken);
                }
                catch (OperationCanceledException) { }

                if (prepaymentCount.HasValue && prepaymentCount.HasValue)
                {
                    ledgerData.PrepaymentsCount = prepaymentCount.Value;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The tabs are passed in the order balance, transactions, cost centre, recent. Only the
        /// balance tab's selection event is wired, and it drives ChangeTabNavigation.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            _accountBalanceTabVM =
                new AccountBalanceConsolidatedTabViewModel(NavigationContext);
            _accountBalanceTabVM.SelectedAccountBalanceChanged += ChangeTabNavigation;
            
            _transactionTabVM =
                new TransactionConsolidatedTabViewModel(NavigationContext);
            _costTransactionTabVM =
                new CostCenterTransactionsTabViewModel(NavigationContext);
            _recentTransactionConsolidatedTabVM =
                new RecentTransactionConsolidatedTabViewModel(NavigationContext);
            
            return new TabCollectionViewModel(NavigationContext, _accountBalanceTabVM, _transactionTabVM, _costTransactionTabVM, _recentTransactionConsolidatedTabVM);
        }

        /// <summary>
        /// The id carried by the message is ignored, and the count is taken for the current ledger
        /// object instead. The returned task is not awaited, so the handler returns at once.
        /// </summary>
        private void OnGenerateVoucher(string accountingCompanyId)
        {
            if (Parameter != null && Parameter is LedgerConsolidatedViewModel ledgerVM)
            {
                var getContCount = GetPrepaymentsCount(ledgerVM, GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// AccountingCompanyDetail is replaced only when a result arrives. If the request is
        /// cancelled or returns null, the previous company's detail stays bound. The try/finally
        /// keeps the AddIsBusy/RemoveIsBusy calls paired.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId, CancellationToken token)
        {
            AddIsBusy();
            AccountingCompanyDetail entity = null;

            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException) { }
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
        /// A cancellation throws before the assignment, so _acccompanyEntity keeps its earlier
        /// value.
        /// </summary>
        private async Task GetAccountingCompanyDetailsAsync(string coyId, CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _acccompanyEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing until a ledger with a non-blank VesselId has been built.
        /// </summary>
        private void NavigateVessel()
        {
            if (ledgerData != null && !string.IsNullOrWhiteSpace(ledgerData.VesselId))
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(ledgerData.VesselId, false, false);
        }

        /// <summary>
        /// Allows voucher actions when at least one vessel entry has a manage or purchase start on
        /// or before now. For example, an entry whose manage start was yesterday enables them. If
        /// every start is missing or in the future, an alert is shown instead. The method only ever
        /// sets IsActionsAllowed to true and never clears it.
        /// </summary>
        private void IsVoucherActionsAllowed()
        {
            if (ledgerData.Entity.AccoutingCompanyDetails != null
                && ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail != null
                && ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any()
                && ledgerData.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any(item =>
                    (item.WelnerenManageStart.HasValue && item.WelnerenManageStart.Value <= DateTime.Now) || (item.WelnerenPurchStart.HasValue && item.WelnerenPurchStart.Value <= DateTime.Now)))
            {
                ledgerData.IsActionsAllowed = true;
            }
            else
            {
                VMService.DialogService.Alert(Messages.ManagementStartDateGreaterThanToday);
            }
        }

        /// <summary>
        /// Marks the entity as a consolidated GL view and copies the child-company flag and list
        /// from the wrapper. The result is stored in ledgerData, and Refresh ignores the return
        /// value.
        /// </summary>
        private LedgerConsolidatedViewModel SetLedgerViewModel(AccountingCompanyPreviewWrapperViewModel entity)
        {
            ledgerData = new LedgerConsolidatedViewModel((new LedgerCustomEntity
            {
                AccCompPreview = entity.Entity,
                IsConsolidatedGLView = true
            }), NavigationContext);
            ledgerData.IsChildCoy = entity.IsChildCoy;
            ledgerData.ParentChildCoyList = entity.ParentChildCoyList;
            ledgerData.Entity.AccoutingCompanyDetails = _acccompanyEntity;

            return ledgerData;
        }

        /// <summary>
        /// The account is stored on the transaction tab even when it is null or not navigable, so
        /// the tab's filter follows the latest selection. The tab switch happens only when
        /// isTransactionTabVisible is true. The navigation flag is set and the list refreshed
        /// before the transaction tab is selected.
        /// </summary>
        private void ChangeTabNavigation(AccountBalanceConsDetailResponseViewModel account)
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
        /// The old balance parameter is cleaned up before it is dropped. IsResultReset is then set
        /// back to false on both transaction tabs.
        /// </summary>
        private void CleanupDetails()
        {
            if (_transactionTabVM != null)
            {
                if (_transactionTabVM.AccountBalanceParameter != null)
                {
                    _transactionTabVM.AccountBalanceParameter.Cleanup();
                    _transactionTabVM.AccountBalanceParameter = null;
                }
                _transactionTabVM.IsResultReset = false;
            }

            if (_costTransactionTabVM != null)
            {
                _costTransactionTabVM.IsResultReset = false;
            }
        }
        /// <summary>
        /// Handler for the "Refresh" message. It recounts only when the payload is true and a
        /// company record is loaded, and the task is not awaited.
        /// </summary>
        private void GetGLVoucherCount(bool refresh)
        {
            if((_acccompanyEntity != null) & refresh)
            {
                var getGLCount = GetVoucherCount();
            }
        }
        /// <summary>
        /// Counts awaiting-approval, rejected and draft vouchers from a start date found in three
        /// steps. First comes the earliest manage start, or failing that the earliest purchase
        /// start, provided it is on or before today; otherwise January 1 of this year is used.
        /// Second, that date moves forward to the day after the GL cutoff when the cutoff falls on
        /// or after it. For example, a manage start three months ago and a cutoff one month ago
        /// give the day after the cutoff. With no cutoff, the manage start is used.
        /// </summary>
        private async Task GetVoucherCount()
        {
            if (_acccompanyEntity != null && !string.IsNullOrWhiteSpace(_acccompanyEntity.CoyId))
            {
                EvraTo.Contracts.Custom.Accounts.AccCompanyDetail accoutingCompanyDetails = ledgerData.Entity.AccoutingCompanyDetails;
                DateTime? finYearStartDate = new DateTime(DateTime.Now.Year, 1, 1);

                if (_acccompanyEntity.VesselManagementDetail != null && _acccompanyEntity.VesselManagementDetail.Any())
                {
                    // Min over nullable dates skips nulls and returns null only when every entry
                    // is null. The manage start takes priority, and the purchase start is tried
                    // only when the earliest manage start is null or after today.
                    if (_acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenManageStart) != null && _acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenManageStart) <= DateTime.Today)
                        finYearStartDate = _acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenManageStart);
                    else if (_acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenPurchStart) != null && _acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenPurchStart) <= DateTime.Today)
                        finYearStartDate = _acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenPurchStart);
                }

                DateTime result = !finYearStartDate.HasValue
                    ? DateTime.Now.AddMonths(-18).Date
                    : finYearStartDate.Value;

                // Counting never starts on or before the cutoff date. With no cutoff, the date
                // from above is used unchanged.
                DateTime fromDate = (_acccompanyEntity.CoyGeneralLedgerCutoffDate == null || _acccompanyEntity.CoyGeneralLedgerCutoffDate.Value.AddDays(1) <= result)
                    ? result
                    : _acccompanyEntity.CoyGeneralLedgerCutoffDate.Value.AddDays(1);

                EvraTo.Framework.Common.Model.Finance.ConsolidatedGLVoucherCountRequest request = new ConsolidatedGLVoucherCountRequest
                {
                    CoyId = _acccompanyEntity.CoyId,
                    FromDate = fromDate,
                };


                // The current token is released and replaced before the request, so this count
                // runs under a token of its own instead of the one Refresh used for the company
                // loads.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                ConsolidatedGLVoucherCountResponse response = null;

                AddIsBusy();

                try
                {
                    response = await VMService.DataService.SSFinanceAPI.GetConsolidatedGLVoucherCount(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or null response leaves the previous counts on ledgerData.
                if (response != null)
                {
                    ledgerData.AwaitingApprovalCount = response.AwaitingApprovalCount;
                    ledgerData.RejectedVoucherCount = response.RejectedCount;
                    ledgerData.DraftVoucherCount = response.DraftCount;
                }
            }
        }

        /// <summary>
        /// Returns an empty collection unless the module list has an entry named "Ledger". In that
        /// case it adds the purchase and sales consolidated ledger buttons, which use the lazily
        /// created commands.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> GetAllActions()
        {
            SpecialisedObservableCollection<MenuItem> items = new SpecialisedObservableCollection<MenuItem>();

            if (CheckIfModuleIsAssigned("Ledger"))
            {
                items.Add(new MenuItem
                {
                    Command = ViewPurchaseLedgerConsolidatedCommand,
                    Label = "Purchase Ledger Cons",
                    ToolTip = "Purchase Ledger Consolidated",
                    DisplaySize = DisplaySize.Medium,
                    Icon = "LedgerGeometry"
                });

                items.Add(new MenuItem
                {
                    Command = ViewSalesLedgerConsolidatedCommand,
                    Label = "Sales Ledger Cons",
                    ToolTip = "Sales Ledger Consolidated",
                    DisplaySize = DisplaySize.Medium,
                    Icon = "LedgerGeometry"
                });
            }

            return items;
        }
        /// <summary>
        /// The name must match ModuleName exactly, including case. A null name or an unloaded list
        /// gives false.
        /// </summary>
        private bool CheckIfModuleIsAssigned(string ModuleName)
        {
            bool retValue = false;
            if (ModuleName != null && _moduleList != null)
            {
                retValue = _moduleList.Any(x => x.ModuleName == ModuleName);
            }
            return retValue;
        }
        private bool CanNavigateToPurchaseLedger()
        {
            return true;
        }

        private void NavigateToPurchaseLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenVesselPurchaseLedgerConsolidated(NavigationContext);
        }

        private bool CanNavigateToSalesLedger()
        {
            return true;
        }

        private void NavigateToSalesLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenVesselSalesLedgerConsolidated(NavigationContext);
        }
        /// <summary>
        /// Cleans up the child view models this instance created before dropping them, and only
        /// nulls the plain company record. Unregistering both messenger subscriptions before
        /// base.Cleanup means later "Refresh" or prepayment messages no longer reach this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountingCompanyDetail != null)
            {
                _accountingCompanyDetail.Cleanup();
                _accountingCompanyDetail = null;
            }

            if (_acccompanyEntity != null)
            {
                _acccompanyEntity = null;
            }

            if (ledgerData != null)
            {
                ledgerData.Cleanup();
                ledgerData = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            //Commands
            _navigateVesselCommand = null;
            _viewPurchaseLedgerConsolidatedCommand = null;
            _viewSalesLedgerConsolidatedCommand = null;
            Messenger.Default.Unregister<bool>(this, "Refresh", GetGLVoucherCount);
            Messenger.Default.Unregister<string>(this, "GenerateConsolidatedPrepaymentVoucherToken", OnGenerateVoucher);
            base.Cleanup();
        }
        #endregion
    }
}

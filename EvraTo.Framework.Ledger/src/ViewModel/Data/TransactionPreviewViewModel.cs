/*
 * Loads a paged list of general-ledger transactions for one account filter and keeps running
 * balances in base and original currency across pages. GetItems fetches each page. On the first
 * page it also asks for the balance carried up to the first transaction; every later row chains
 * from the previous row, or from the last row already held in Items. Each selection change
 * recomputes the selected totals, rebuilds the context menu, runs the optional grid action and
 * refreshes the open and close commands. Those commands send the new state for the selected
 * transaction ids and remove the updated rows from the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Scrolling collection of wrapped transactions that overrides the base paging hook GetItems
    /// and the selection hook OnSelectedItemsChanged.
    /// </summary>
    public class TransactionPreviewViewModel : BaseScrollCollection<TransactionViewModelWrapper>
    {
        #region Fields
        /// <summary>
        /// Optional callback run after every selection change; when null, nothing extra happens.
        /// </summary>
        private Action _gridAction;
        private GLTransactionFilter _filters;
        private ChartDetailAccountType? _accountType;
        private DateTime _financialYearStartDate;
        /// <summary>
        /// Chart id sent as ChartId in the first-page running-balance request.
        /// </summary>
        private string _accountingCompanyChhId;
        /// <summary>
        /// Sum of base amounts over all pages loaded so far; the backing field is reset and added
        /// to directly, so TotalPeriodAccountBalance notifies only once the last page arrives.
        /// </summary>
        private decimal _totalPeriodAccountBalance;
        private decimal _selectedTransactionTotalBalance;
        /// <summary>
        /// Sum of original amounts of the selection, kept non-zero only while all selected rows
        /// share one currency, whose id is held in the next field.
        /// </summary>
        private decimal _selectedCurrencyTotalBalance;
        private string _selectedCurrencyTotalBalanceCurrId;
        private SpecialisedObservableCollection<MenuItem> _transactionContextMenu;
        /// <summary>
        /// Chooses between the Shipping set of security keys and the other set in both the context
        /// menu and CanChangeState.
        /// </summary>
        private readonly AccountingCompanyType _coyType;
        /// <summary>
        /// Whether running balance was requested; used only to decide if an error is shown when it
        /// cannot be calculated.
        /// </summary>
        private bool _isRunningBalanceChecked;
        /// <summary>
        /// Starts false and is set from the first page's running-balance response; it gates
        /// original-currency running balances and OrigCurrency.
        /// </summary>
        private bool _canCalculateRunningBalance;
        private string _origCurrency;
        /// <summary>
        /// Optional command; when supplied, a Download Documents item is placed first in the
        /// context menu.
        /// </summary>
        private RelayCommand _downloadAllDocumentsCommand;

        private RelayCommand _closeTransactionsCommand;
        private RelayCommand _openTransactionsCommand;
        #endregion

        #region Properties

        public GLTransactionFilter Filters
        {
            get
            {
                return _filters;
            }
            set
            {
                Set(() => Filters, ref _filters, value);
            }
        }
        public decimal TotalPeriodAccountBalance
        {
            get
            {
                return _totalPeriodAccountBalance;
            }
            set
            {
                Set(() => TotalPeriodAccountBalance, ref _totalPeriodAccountBalance, value);
            }
        }

        public decimal SelectedTransactionTotalBalance
        {
            get
            {
                return _selectedTransactionTotalBalance;
            }
            set
            {
                Set(() => SelectedTransactionTotalBalance, ref _selectedTransactionTotalBalance, value);
            }
        }

        public decimal SelectedCurrencyTotalBalance
        {
            get
            {
                return _selectedCurrencyTotalBalance;
            }
            set
            {
                Set(() => SelectedCurrencyTotalBalance, ref _selectedCurrencyTotalBalance, value);
            }
        }

        public string SelectedCurrencyTotalBalanceCurrId
        {
            get
            {
                return _selectedCurrencyTotalBalanceCurrId;
            }
            set
            {
                Set(() => SelectedCurrencyTotalBalanceCurrId, ref _selectedCurrencyTotalBalanceCurrId, value);
            }
        }

        public SpecialisedObservableCollection<MenuItem> TransactionContextMenu
        {
            get
            {
                return _transactionContextMenu;
            }
            set
            {
                Set(() => TransactionContextMenu, ref _transactionContextMenu, value);
            }
        }
        public bool CanCalculateRunningBalance
        {
            get { return _canCalculateRunningBalance; }
        }
        /// <summary>
        /// Set to the currency of a page's first row, only while running balance can be calculated.
        /// </summary>
        public string OrigCurrency
        {
            get
            {
                return _origCurrency;
            }
            set
            {
                Set(() => OrigCurrency, ref _origCurrency, value);
            }
        }

        /// <summary>
        /// Created on first read; both commands share CanChangeState, so RaiseCommandChanges
        /// refreshes them together.
        /// </summary>
        public RelayCommand CloseTransactionsCommand
        {
            get
            {
                return _closeTransactionsCommand ?? (_closeTransactionsCommand =
                            new RelayCommand(ChangeStateToClose, CanChangeState));
            }
        }
        public RelayCommand OpenTransactionsCommand
        {
            get
            {
                return _openTransactionsCommand ?? (_openTransactionsCommand =
                            new RelayCommand(ChangeStateToOpen, CanChangeState));
            }
        }
        
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// Stores the filter and settings that GetItems and the menu read later; no data is loaded
        /// here.
        /// </summary>
        public TransactionPreviewViewModel(INavigationContext context, GLTransactionFilter filters, ChartDetailAccountType? accountType, DateTime financialYearStartDate, string accountingCompanyChhId,AccountingCompanyType coyType, bool isRunningBalanceChecked, Action gridAction = null, RelayCommand downloadAllDocumentsCommand = null)
            : base(context, false)
        {
            _canCalculateRunningBalance = false;
            this.Filters = filters;
            this._accountType = accountType;
            this._financialYearStartDate = financialYearStartDate;
            this._accountingCompanyChhId = accountingCompanyChhId;
            this._coyType = coyType;
            this._isRunningBalanceChecked = isRunningBalanceChecked;
            this._gridAction = gridAction;
            this._downloadAllDocumentsCommand = downloadAllDocumentsCommand;
        }
        #endregion
        #region Constructors and Destructor

         /// <summary>
         /// Parameterless constructor that loads data only inside a designer.
         /// </summary>
         public TransactionPreviewViewModel()
            : base(false)
        {
            if (this.IsInDesignMode)
            {
                this.Refresh();
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Null amounts count as zero. Example: base 100 and -40 give a selected total of 60; if
        /// the two rows are USD and EUR, the currency total becomes 0 with a null id; if both are
        /// USD with original amounts 90 and -30, it becomes 60 USD.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<TransactionViewModelWrapper> items)
        {
            if (Items != null)
            {
                this.SelectedTransactionTotalBalance = SelectedItemCount > 0 ? SelectedItems.Sum(x => x.GltAmountBase ?? default(decimal)) : 0;
                TransactionViewModelWrapper refItem = SelectedItems.FirstOrDefault();
                if (refItem != null && SelectedItems.Any(x => x.CurId != refItem.CurId))
                { 
                    this.SelectedCurrencyTotalBalance = 0;
                    this.SelectedCurrencyTotalBalanceCurrId = null;
                }
                else
                {
                    this.SelectedCurrencyTotalBalance = SelectedItemCount > 0 ? SelectedItems.Sum(x => x.GltAmountOrig ?? default(decimal)) : 0;
                    this.SelectedCurrencyTotalBalanceCurrId = refItem != null ? refItem.CurId : null;
                }
            }
            // Rebuilt on every change because the menu items depend on SelectedItemCount.
            InitialiseTransactionContextMenu();
            if (_gridAction != null)
            {
                _gridAction();
            }
            // Must follow the totals, since CanChangeState reads SelectedItemCount and
            // SelectedTransactionTotalBalance.
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }
        /// <summary>
        /// The commands exist only after their properties are first read; the null checks avoid
        /// creating them here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_openTransactionsCommand != null)
            {
                _openTransactionsCommand.RaiseCanExecuteChanged();
            }
            if (_closeTransactionsCommand != null)
            {
                _closeTransactionsCommand.RaiseCanExecuteChanged();
            }
        }
        protected override async Task<EvraTo.Framework.Common.ViewModel.ScrollResult<List<TransactionViewModelWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AutoPage = true;
            // Fetches the requested page with the current filter; a null response ends in an empty
            // result.
            var data = await VMService.DataService.AccountsServiceCoreAPI.GetTransactionsByAccountCodePaged(new CorePagedRequest<GLTransactionFilter>(request, _filters), token);

            if (data != null)
            {
                decimal runningBalanceBase = default(decimal);
                decimal runningBalanceOrig = default(decimal);
                // Only the first page resets the period total and fetches the opening balance;
                // later pages continue from rows already in Items.
                if (data.PageNumber == 1)
                {
                    _totalPeriodAccountBalance = decimal.Zero;
                    // GLLineDateTran is the date of the page's first transaction, or null for an
                    // empty page; a missing FromDate is sent as DateTime.MinValue.
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetRunningBalanceUptoTransLine(new RunningBalanceRequest
                    {
                        AccId = this._filters.AccountCode,
                        ChartId = _accountingCompanyChhId,
                        CoyId = _filters.AccountingCompanyId,
                        FinancialStartDate = this._financialYearStartDate,
                        GLLineDateTran = data.Result == null || !data.Result.Any() ? null : data.Result.First().GltDateTran,
                        FromDate = this._filters.FromDate.GetValueOrDefault(),
                        ToDate = this._filters.ToDate

                    }, token);

                    if (result != null)
                    {
                        runningBalanceBase = result.RunningBalanceBase;
                        runningBalanceOrig = result.RunningBalanceOrig;
                        // True only when the account's currency type matches the Origin key and at
                        // most one distinct currency is involved; otherwise original-currency
                        // running balances are written as zero.
                        this._canCalculateRunningBalance = (result.CurrencyType.ToString() == EnumsHelper.GetKeyValue(ChartDetailCurrencyType.Origin)) && result.DistinctCurrencies <= 1;
                        if (!CanCalculateRunningBalance && _isRunningBalanceChecked)
                        {
                            // The error appears only when the user asked for running balance.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Running Balance cannot be calculated.");
                        }
                    }
                }
                if (data.Result != null)
                {
                    var vms = data.Result.Select(x => new TransactionViewModelWrapper(x, this.NavigationContext)).ToList();
                    if (vms != null && vms.Any())
                    {

                        // The first row's currency labels the original-currency running balance.
                        if (CanCalculateRunningBalance)
                        {
                            this.OrigCurrency = vms.First().CurId;
                        }
                        // Running balances chain row by row. Example: an opening base balance of
                        // 1000 and amounts 200 and -50 give 1200 and then 1150.
                        for (int i = 0; i < data.PageSize; i++)
                        {
                            if (i == 0)
                            {
                                if (data.PageNumber == 1)
                                {
                                    // The first row of page 1 starts from the opening balance
                                    // returned above, plus its own amount.
                                    vms[i].RunningBalance = runningBalanceBase + (vms[i].GltAmountBase == null ? default(decimal) : vms[i].GltAmountBase);
                                    TransactionViewModelWrapper vm = vms[i];
                                    vm.RunningBalanceOrig = CanCalculateRunningBalance ? runningBalanceOrig + (vms[i].GltAmountOrig == null ? default(decimal) : vms[i].GltAmountOrig) : 0;
                                }
                                else if (Items != null && Items.Any())
                                {
                                    // For a later page the first row continues from the last row
                                    // currently held in Items.
                                    vms[i].RunningBalance = (Items[Items.Count - 1].RunningBalance ?? decimal.Zero) + (vms[i].GltAmountBase ?? decimal.Zero);
                                    TransactionViewModelWrapper grp = vms[i];
                                    grp.RunningBalanceOrig = CanCalculateRunningBalance ? (Items[Items.Count - 1].RunningBalanceOrig ?? decimal.Zero) + (vms[i].GltAmountOrig == null ? default(decimal) : vms[i].GltAmountOrig) : default(decimal);
                                }
                            }
                            else
                            {
                                // Every later row adds its amount to the previous row's balance,
                                // treating nulls as zero.
                                vms[i].RunningBalance = (vms[i - 1].RunningBalance ?? decimal.Zero) + (vms[i].GltAmountBase ?? decimal.Zero);
                                TransactionViewModelWrapper grp = vms[i];

                                // Original-currency balances follow the same chain, or are zero
                                // when running balance cannot be calculated.
                                grp.RunningBalanceOrig = CanCalculateRunningBalance ? (vms[i - 1].RunningBalanceOrig ?? decimal.Zero) + (vms[i].GltAmountOrig == null ? default(decimal) : vms[i].GltAmountOrig) : default(decimal);

                            }
                        }
                        // Adds this page's base amounts, with null as 0; for example, pages
                        // summing to 300 and then -120 leave 180.
                        _totalPeriodAccountBalance += vms.Sum(item => item.GltAmountBase.HasValue ? item.GltAmountBase.Value : 0.00m);
                        // Change notification for the total is raised only when the requested page
                        // is the last one, so the total is announced once it is complete.
                        if (request.PageNumber == data.TotalPages)
                        {
                            RaisePropertyChanged(() => TotalPeriodAccountBalance);
                        }

                        return new EvraTo.Framework.Common.ViewModel.ScrollResult<List<TransactionViewModelWrapper>>(vms,
                            data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                    else
                    {
                        // An empty page and a null result list both return an empty result.
                        return EvraTo.Framework.Common.ViewModel.ScrollResult<List<TransactionViewModelWrapper>>.EmptyResult();
                    }
                }
                else
                {
                    return EvraTo.Framework.Common.ViewModel.ScrollResult<List<TransactionViewModelWrapper>>.EmptyResult();
                }
            }
            else
            {
                return EvraTo.Framework.Common.ViewModel.ScrollResult<List<TransactionViewModelWrapper>>.EmptyResult();
            }
        }

        /// <summary>
        /// Builds a fresh menu each time, so items reflect the current filter state and selection.
        /// </summary>
        private void InitialiseTransactionContextMenu()
        {
            TransactionContextMenu = new SpecialisedObservableCollection<MenuItem>();
            if (_downloadAllDocumentsCommand != null)
            {
                TransactionContextMenu.Add(new MenuItem
                {
                    Label = "Download Documents",
                    Command = _downloadAllDocumentsCommand,
                    Icon = "DownloadGeometry"
                });
            }

            // The first key of the chosen pair is the same permission that CanChangeState requires
            // for a single row.
            var _checkPermission = _coyType == AccountingCompanyType.Shipping
                        ? this.VMService.ModuleService.GetSecurityKey("Ledger", "8E1A3E63-1482-4810-8338-BE36C226C656").Permission
                        : this.VMService.ModuleService.GetSecurityKey("Ledger", "17676564-A7FB-4DD1-A295-0935EEF66B34").Permission;

            // Either permission shows the state item, while CanChangeState still decides whether
            // its command is enabled.
            if (_checkPermission || (_coyType == AccountingCompanyType.Shipping
                        ? this.VMService.ModuleService.GetSecurityKey("Ledger", "C42F8997-4382-4C29-815E-397CD89652E5").Permission
                        : this.VMService.ModuleService.GetSecurityKey("Ledger", "C8B1E637-6AFA-40B1-8273-9F00270F96D6").Permission))
            {
                // A Valid filter offers an item labelled Reversed, bound to the open command
                // (state true); a Reversed filter offers Valid, bound to the close command (state
                // false). Neither item is shown when nothing is selected.
                if (_filters != null && _filters.TransactionState == TransactionState.Valid && this.SelectedItemCount > 0)
                {
                    TransactionContextMenu.Add(new MenuItem { Label = TransactionState.Reversed.ToString(), Command = OpenTransactionsCommand, Icon = "ReopenJobGeometry" });
                }
                else if (_filters != null && _filters.TransactionState == TransactionState.Reversed && this.SelectedItemCount > 0)
                {
                    TransactionContextMenu.Add(new MenuItem { Label = TransactionState.Valid.ToString(), Command = CloseTransactionsCommand, Icon = "CloseGeometry" });
                }
            }
        }
        private void ChangeStateToClose()
        {
            ChangeState(false);
        }
        private void ChangeStateToOpen()
        {
            ChangeState(true);
        }
        /// <summary>
        /// With exactly one row selected, the update runs only after the user answers Yes; with
        /// several rows it runs without confirmation.
        /// </summary>
        private void ChangeState(bool State)
        {
            if (SelectedItemCount == 1)
            {
                DialogParameters confirmDlg = new DialogParameters
                {
                    Content = Messages.UpdateConfirmationForOneTransactionMessage,
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // The dialog passes a boxed result, so it is compared with true through
                        // Equals.
                        if (Equals(value, true))
                        {
                            Task.WhenAll(UpdateState(State));
                        }
                    }
                };
                VMService.DialogService.Confirm(confirmDlg);
            }
            else
            {
                Task.WhenAll(UpdateState(State));
            }
        }
        /// <summary>
        /// With several rows selected, the change is allowed only when their base amounts net to
        /// zero and the second key grants permission. Example: 100 and -100 pass, but 100 and -90
        /// do not. One row needs only the first key; an empty selection always returns false.
        /// </summary>
        private bool CanChangeState()
        {
            if (SelectedItemCount > 1)
            {
                var _checkPermission = _coyType == AccountingCompanyType.Shipping
                        ? this.VMService.ModuleService.GetSecurityKey("Ledger", "C42F8997-4382-4C29-815E-397CD89652E5").Permission
                        : this.VMService.ModuleService.GetSecurityKey("Ledger", "C8B1E637-6AFA-40B1-8273-9F00270F96D6").Permission;
                return SelectedTransactionTotalBalance == 0 && _checkPermission;
            }
            else if (SelectedItemCount == 1)
            {
                return _coyType == AccountingCompanyType.Shipping
                        ? this.VMService.ModuleService.GetSecurityKey("Ledger", "8E1A3E63-1482-4810-8338-BE36C226C656").Permission
                        : this.VMService.ModuleService.GetSecurityKey("Ledger", "17676564-A7FB-4DD1-A295-0935EEF66B34").Permission;
            }
            else
            {
                return false;
            }
        }
        private async Task<UpdateResponse<List<GeneralLedgerTransactionDetail>>> UpdateState(bool state)
        {

            try
            {
                List<string> gltIds = new List<string>();
                // Sends only the GltId of each selected row.
                gltIds = this.SelectedItems.Select(x => x.GltId).ToList();
                var tempCurrentCancelationToken = CreateCurrentCancelationToken();
                var response = await VMService.DataService.AccountsServiceCoreAPI.UpdateGLTransactionState(new UpdGlTransactionStateReq { State = state, GltIds = gltIds }, tempCurrentCancelationToken);
                // The update counts as successful only when at least one record changed;
                // otherwise, a failure message is shown and the list is left as it is.
                if (response != null && response.RecordsAffected > 0)
                {
                    // Iterates a ToList snapshot of the selection while rows are removed from the
                    // collection and cleaned up.
                    SelectedItems.ToList().ForEach(x =>
                    {
                        Remove(x);
                        x.Cleanup();
                        x = null;
                    }
                    );
                    // The message matches the requested state: true reports opened transactions,
                    // false reports closed ones.
                    if (state)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, Messages.TransactionOpenedMessage);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, Messages.TransactionClosedMessage);
                    }
                    // The menu is dropped because the affected rows are gone; the next selection
                    // change builds a new one.
                    CleanupContextMenu();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.TransactionFailedMessage);
                }
            }
            catch (OperationCanceledException)
            { }
            return null;
        }

        /// <summary>
        /// Clears the items, then sets the property to null so bindings see the menu disappear.
        /// </summary>
        private void CleanupContextMenu()
        {
            if (TransactionContextMenu != null)
            {
                TransactionContextMenu.Clear();
                TransactionContextMenu = null;
            }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Releases the menu, callbacks and commands before base cleanup; the commands would be
        /// recreated if their properties were read again.
        /// </summary>
        public override void Cleanup()
        {
            if (this._transactionContextMenu != null)
            {
                CleanupContextMenu();
            }
            _filters = null;
            _gridAction = null;
            _downloadAllDocumentsCommand = null;
            _openTransactionsCommand = null;
            _closeTransactionsCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}

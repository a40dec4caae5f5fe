using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;

namespace EvraTo.Framework.Ledger.ViewModel.Start.TransactionConsolidated
{
    /// <summary>
    /// View model class defining a list of scrollable item <see cref="TransactionConsWrapperViewModel"/>
    /// </summary>
    public class TransactionConsListCollectionViewModel : BaseScrollCollection<TransactionConsWrapperViewModel>
    {
        #region Properties
        /// <summary>
        /// Financial year start date
        /// </summary>
        private DateTime? _financialYearStartDate;

        /// <summary>
        /// Accounting chart ID
        /// </summary>
        private string _accountingCompanyChhId;

        /// <summary>
        /// Running balance check box checked value
        /// </summary>
        private bool _isRunningBalanceChecked;

        /// <summary>
        /// Grid resize action
        /// </summary>
        private Action _gridAction;

        public Action RaiseCommandChangesAction { get; }

        /// <summary>
        /// Download All documents command
        /// </summary>
        private RelayCommand _downloadAllDocumentsCommand;

        /// <summary>
        ///	Field that captures the SelectedAccount property value
        /// </summary>
        private string _selectedAccount;

        /// <summary>
        /// The selected account description and code
        /// </summary>
        public string SelectedAccount
        {
            get { return _selectedAccount; }
            set { Set(() => SelectedAccount, ref _selectedAccount, value); }
        }

        /// <summary>
        /// Model object consisting of filter values for the respective view
        /// </summary>
        private TransactionConsDetailRequest _filters;

        /// <summary>
        /// Model object consisting of filter values for the respective view
        /// </summary>
        public TransactionConsDetailRequest Filters
        {
            get { return _filters; }
            set { Set(() => Filters, ref _filters, value); }
        }

        /// <summary>
        ///	Field that captures the SelectedTransactionTotalBalance property value
        /// </summary>
        private decimal _selectedTransactionTotalBalance;

        /// <summary>
        /// The sum of amount field of the selected transaction items
        /// </summary>
        public decimal SelectedTransactionTotalBalance
        {
            get { return _selectedTransactionTotalBalance; }
            set { Set(() => SelectedTransactionTotalBalance, ref _selectedTransactionTotalBalance, value); }
        }

        /// <summary>
        ///	Field that captures the SelectedCurrencyTotalBalance property value
        /// </summary>
        private decimal _selectedCurrencyTotalBalance;

        /// <summary>
        /// The sum of orig currency amount field of the selected transaction items
        /// </summary>
        public decimal SelectedCurrencyTotalBalance
        {
            get { return _selectedCurrencyTotalBalance; }
            set { Set(() => SelectedCurrencyTotalBalance, ref _selectedCurrencyTotalBalance, value); }
        }

        /// <summary>
        ///	Field that captures the SelectedCurrencyTotalBalanceCurrId property value
        /// </summary>
        private string _selectedCurrencyTotalBalanceCurrId;

        /// <summary>
        /// Selected currency total balance orig currency ID
        /// </summary>
        public string SelectedCurrencyTotalBalanceCurrId
        {
            get { return _selectedCurrencyTotalBalanceCurrId; }
            set { Set(() => SelectedCurrencyTotalBalanceCurrId, ref _selectedCurrencyTotalBalanceCurrId, value); }
        }

        /// <summary>
        ///	Field that captures the TotalPeriodAccountBalance property value
        /// </summary>
        private decimal _totalPeriodAccountBalance;

        /// <summary>
        /// Total of fetched item amount base
        /// </summary>
        public decimal TotalPeriodAccountBalance
        {
            get { return _totalPeriodAccountBalance; }
            set { Set(() => TotalPeriodAccountBalance, ref _totalPeriodAccountBalance, value); }
        }

        /// <summary>
        ///	Field that captures the CanCalculateRunningBalance property value
        /// </summary>
        private bool _canCalculateRunningBalance;

        /// <summary>
        /// Determins if Running Balance can be Calculated
        /// </summary>
        public bool CanCalculateRunningBalance => _canCalculateRunningBalance;

        /// <summary>
        ///	Field that captures the OrigCurrency property value
        /// </summary>
        private string _origCurrency;

        /// <summary>
        /// Original Currency
        /// </summary>
        public string OrigCurrency
        {
            get { return _origCurrency; }
            set { Set(() => OrigCurrency, ref _origCurrency, value); }
        }

        /// <summary>
        ///	Field that captures the TransactionContextMenu property value
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _transactionContextMenu;

        /// <summary>
        /// Context menu for transaction grid
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> TransactionContextMenu
        {
            get { return _transactionContextMenu; }
            set { Set(() => TransactionContextMenu, ref _transactionContextMenu, value); }
        }

        /// <summary>
        /// Field that captures the CloseTransactionsCommand property value
        /// </summary>
        private RelayCommand _closeTransactionsCommand;

        /// <summary>
        /// Close Transactions Command
        /// </summary>
        public RelayCommand CloseTransactionsCommand => _closeTransactionsCommand ?? (_closeTransactionsCommand = new RelayCommand(ChangeStateToClose, CanChangeState));

        /// <summary>
        /// Field that captures the OpenTransactionsCommand property value
        /// </summary>
        private RelayCommand _openTransactionsCommand;

        /// <summary>
        /// Open Transactions Command
        /// </summary>
        public RelayCommand OpenTransactionsCommand => _openTransactionsCommand ?? (_openTransactionsCommand = new RelayCommand(ChangeStateToOpen, CanChangeState));

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionConsListCollectionViewModel"/>
        /// </summary>
        /// <param name="navigationContext">Navigation context object</param>
        /// <param name="filters">Class object containing filter values</param>
        /// <param name="financialYearStartDate">Financial year start date</param>
        /// <param name="accountingCompanyChhId">Account's company Chart Id</param>
        /// <param name="isRunningBalanceChecked">Running balance check box checked value</param>
        /// <param name="gridAction">Grid resize action</param>
        public TransactionConsListCollectionViewModel(INavigationContext navigationContext, TransactionConsDetailRequest filters = null, DateTime? financialYearStartDate = null, string accountingCompanyChhId = null, bool isRunningBalanceChecked = false,
             Action gridAction = null, RelayCommand downloadAllDocumentsCommand = null, Action raiseCommandChanges = null) : base(navigationContext, false)
        {
            RaiseCommandChangesAction = raiseCommandChanges;
            Filters = filters;
            _financialYearStartDate = financialYearStartDate;
            _accountingCompanyChhId = accountingCompanyChhId;
            _isRunningBalanceChecked = isRunningBalanceChecked;
            _gridAction = gridAction;
            _downloadAllDocumentsCommand = downloadAllDocumentsCommand;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionConsListCollectionViewModel"/>
        /// </summary>
        public TransactionConsListCollectionViewModel() : base(false)
        {
        }
        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Gets Transaction detail transaction list
        /// </summary>
        /// <param name="request">Paged request for current virtual collection</param>
        /// <param name="token">User or system cancelation token</param>
        /// <returns><see cref="ScrollResult{List{TransactionConsWrapperViewModel}}"/></returns>
        protected override async Task<ScrollResult<List<TransactionConsWrapperViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (Filters != null)
            {
                Filters.PagedRequest = request;
                PagedResponse<List<TransactionConsDetailResponse>> details = await GetTransactionDetailsAsync(request, token);
                if (details != null && details.Result != null && details.Result.Any())
                {
                    // Rows are re-sorted by company, date and voucher before running balances are
                    // computed, so each balance accumulates in that order rather than in the order
                    // the service returned.
                    var vms = details.Result.Select(item => new TransactionConsWrapperViewModel(item, NavigationContext))
                        .OrderBy(x => x.CoyId).ThenBy(x => x.GltDateTran).ThenBy(x => x.GltVoucher).ToList();
                    if (vms != null && vms.Any())
                    {
                        await CalculateRunningBalance(details, vms, request, token);
                        // The period total accumulates across every loaded page and is reset when
                        // page 1 is loaded again. Missing base amounts count as zero.
                        if (details.PageNumber == 1)
                        {
                            _totalPeriodAccountBalance = 0.00M;
                        }
                        _totalPeriodAccountBalance += (vms.Sum(item => item.GltAmountBase.HasValue ? item.GltAmountBase.Value : 0.00M));
                        // calculation total for accounts
                        if (request.PageNumber == details.TotalPages)
                            RaisePropertyChanged(() => TotalPeriodAccountBalance);

                        return new ScrollResult<List<TransactionConsWrapperViewModel>>(vms, details.TotalPages, details.TotalRecords, details.PageSize, details.PageNumber);
                    }
                    return ScrollResult<List<TransactionConsWrapperViewModel>>.EmptyResult();
                }
            }
            return ScrollResult<List<TransactionConsWrapperViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Method triggered after selected item changed
        /// </summary>
        /// <param name="items">Item enumerator from selection event arguments</param>
        protected override void OnSelectedItemsChanged(IEnumerable<TransactionConsWrapperViewModel> items)
        {
            if (Items != null)
            {
                // The base total covers all selected rows, whatever their currencies.
                SelectedTransactionTotalBalance = SelectedItemCount > 0 ? SelectedItems.Sum(x => x.GltAmountBase.GetValueOrDefault()) : 0.00M;

                var firstItem = SelectedItems.FirstOrDefault();

                // Amounts in original currency are summed only when every selected row shares one
                // currency. Mixed selections show zero and no currency, since adding different
                // currencies would be meaningless.
                if (firstItem != null && SelectedItems.Any(x => x.CurId != firstItem.CurId))
                {
                    SelectedCurrencyTotalBalance = 0.00M;
                    SelectedCurrencyTotalBalanceCurrId = null;
                }
                else
                {
                    SelectedCurrencyTotalBalance = SelectedItemCount > 0 ? SelectedItems.Sum(x => x.GltAmountOrig.GetValueOrDefault()) : 0.00M;
                    SelectedCurrencyTotalBalanceCurrId = firstItem?.CurId;
                }
            }

            // The menu is rebuilt on every selection change because the Open and Close entries
            // depend on the current selection count.
            InitialiseTransactionContextMenu();

            if (_gridAction != null)
                _gridAction();

            // Open and Close availability depends on the selection and its totals, so buttons
            // bound to these commands must re-query after the totals above are updated.
            RaiseCommandChanges();

            base.OnSelectedItemsChanged(items);
        }
        #endregion Overrides

        #region Private Methods

        /// <summary>
        /// Method to invoke Filter Service to fetch data
        /// </summary>
        /// <returns>Filter response model</returns>
        private async Task<PagedResponse<List<TransactionConsDetailResponse>>> GetTransactionDetailsAsync(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<TransactionConsDetailResponse>> details = new PagedResponse<List<TransactionConsDetailResponse>>();
            // Busy state is always released in finally. A cancelled request yields the empty
            // response created above, which GetItems treats as no data.
            AddIsBusy();
            try
            {
                details = await VMService.DataService.SSFinanceAPI.GetTransactionConsDetails(Filters, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // The value returned may be null if the service returns null, and GetItems checks for
            // that.
            return details;
        }

        /// <summary>
        /// Method to Calculate Running Balance
        /// </summary>
        /// <param name="data">PagedResponse of List of TransactionConsDetailResponse</param>
        /// <param name="vms">List of TransactionConsWrapperViewModel</param>
        /// <param name="request">Paged request for current virtual collection</param>
        /// <param name="token">User or system cancelation token</param>
        private async Task CalculateRunningBalance(PagedResponse<List<TransactionConsDetailResponse>> data, List<TransactionConsWrapperViewModel> vms, PagedRequest request, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (data != null)
                {
                    decimal runningBalanceBase = 0.00M, runningBalanceOrig = 0.00M;

                    // The opening balance up to the first transaction line is fetched only for
                    // page 1. Later pages continue from balances already set on loaded items, so
                    // page 1 must be computed before any later page.
                    if (data.PageNumber == 1)
                    {
                        var result = await VMService.DataService.AccountsServiceCoreAPI.GetRunningBalanceUptoTransLine(new Contracts.Custom.Accounts.RunningBalanceRequest()
                        {
                            AccId = _filters.AccountCode,
                            ChartId = _accountingCompanyChhId,
                            CoyId = _filters.CoyId,
                            FinancialStartDate = _financialYearStartDate.HasValue ? _financialYearStartDate.Value : DateTime.Now,
                            GLLineDateTran = vms != null && vms.Any() ? vms.First().GltDateTran : null,
                            FromDate = _filters.FromDate,
                            ToDate = _filters.ToDate

                        }, token);

                        if (result != null)
                        {
                            runningBalanceBase = result.RunningBalanceBase;
                            runningBalanceOrig = result.RunningBalanceOrig;
                            // The original-currency balance is valid only for a Designated
                            // currency account with at most one distinct currency. Otherwise every
                            // RunningBalanceOrig is forced to zero.
                            _canCalculateRunningBalance = result.CurrencyType.ToString()
                                                            == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Accounts.ChartDetailCurrencyType.Designated)
                                                            && !(result.DistinctCurrencies > 1);
                            // The error is shown only when the user asked for running balances, so
                            // plain listings of mixed-currency accounts stay silent.
                            if (!CanCalculateRunningBalance && _isRunningBalanceChecked)
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Running Balance cannot be calculated.");
                        }
                    }

                    if (vms != null && vms.Any())
                    {
                        // OrigCurrency is taken from the first sorted row, which is meaningful
                        // only because a valid account holds a single currency.
                        if (CanCalculateRunningBalance)
                            OrigCurrency = vms.First().CurId;

                        // The loop runs to data.PageSize rather than vms.Count, so it assumes the
                        // service reports PageSize as the number of rows actually returned on this
                        // page.
                        for (int i = 0; i < data.PageSize; i++)
                        {
                            if (i == 0)
                            {
                                if (data.PageNumber == 1)
                                {
                                    vms[i].RunningBalance = runningBalanceBase + (vms[i].GltAmountBase != null ? vms[i].GltAmountBase : 0.00M);
                                    vms[i].RunningBalanceOrig = !CanCalculateRunningBalance ? 0.00M : (runningBalanceOrig + (vms[i].GltAmountOrig != null ? vms[i].GltAmountOrig : 0.00M));
                                }
                                else if (Items != null && Items.Any())
                                {
                                    // For pages after the first, the opening balance is the
                                    // running balance of the last item currently held in Items.
                                    vms[i].RunningBalance = (Items[Items.Count - 1].RunningBalance ?? 0.00M) + (vms[i].GltAmountBase ?? 0.00M);
                                    vms[i].RunningBalanceOrig = !CanCalculateRunningBalance ? 0.00M : ((Items[Items.Count - 1].RunningBalanceOrig ?? 0.00M) + (vms[i].GltAmountOrig ?? 0.00M));
                                }
                            }
                            else
                            {
                                vms[i].RunningBalance = (vms[i - 1].RunningBalance ?? 0.00M) + (vms[i].GltAmountBase != null ? vms[i].GltAmountBase : 0.00M);
                                vms[i].RunningBalanceOrig = !CanCalculateRunningBalance ? 0.00M : ((vms[i - 1].RunningBalanceOrig ?? 0.00M) + (vms[i].GltAmountOrig != null ? vms[i].GltAmountOrig : 0.00M));
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Initialise Transaction Context Menu
        /// </summary>
        private void InitialiseTransactionContextMenu()
        {
            TransactionContextMenu = new SpecialisedObservableCollection<MenuItem>();

            if (_downloadAllDocumentsCommand != null)
            {
                TransactionContextMenu.Add(new MenuItem()
                {
                    Label = "Download Documents",
                    Command = _downloadAllDocumentsCommand,
                    Icon = "DownloadGeometry"
                });
            }

            // Either right is enough to show the state menu entries. Whether the command can
            // actually run is checked separately in CanChangeState.
            if (VMService.ModuleService.GetSecurityKey("Ledger", "4A1AA95F-FE08-4DE7-9760-53B331360EDD").Permission
                    || VMService.ModuleService.GetSecurityKey("Ledger", "4C0CEAEE-555E-40F3-8AB7-E44B14D543DB").Permission)
            {
                // The offered action is the reverse of the state being filtered. A Closed listing
                // offers Open, and an Open listing offers Closed.
                if (_filters != null && _filters.TransactionState.ToString() == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Accounts.TransactionState.Closed) && SelectedItemCount > 0)
                {
                    TransactionContextMenu.Add(new MenuItem()
                    {
                        Label = DataServices.Shared.Enumerations.Accounts.TransactionState.Open.ToString(),
                        Command = OpenTransactionsCommand,
                        Icon = new ResourceIcon("ReopenJobGeometry")
                    });
                }
                else if (_filters != null && _filters.TransactionState.ToString() == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Accounts.TransactionState.Open) && SelectedItemCount > 0)
                {
                    TransactionContextMenu.Add(new MenuItem()
                    {
                        Label = DataServices.Shared.Enumerations.Accounts.TransactionState.Closed.ToString(),
                        Command = CloseTransactionsCommand,
                        Icon = new ResourceIcon("CloseGeometry")
                    });
                }
            }
        }

        /// <summary>
        /// Can change state
        /// </summary>
        /// <returns>Return boolean value</returns>
        private bool CanChangeState()
        {
            // Changing several rows at once needs the multi-line right, selected base amounts that
            // net to exactly zero, and a single company. Example: rows of +100 and -100 from one
            // company qualify, but +100 and -90 do not.
            if (SelectedItemCount > 1)
                return (SelectedTransactionTotalBalance == 0 && SelectedItems != null && SelectedItems.Any()
                            && (SelectedItems.Select(x => x.CoyId).Distinct().Count()) == 1 && VMService.ModuleService.GetSecurityKey("Ledger", "4C0CEAEE-555E-40F3-8AB7-E44B14D543DB").Permission);
            else if (SelectedItemCount == 1)
                return VMService.ModuleService.GetSecurityKey("Ledger", "4A1AA95F-FE08-4DE7-9760-53B331360EDD").Permission;
            return false;
        }

        /// <summary>
        /// Change Transaction/s State to Open
        /// </summary>
        private void ChangeStateToOpen()
        {
            ChangeState(true);
        }

        /// <summary>
        /// Change Transaction/s State to Close
        /// </summary>
        private void ChangeStateToClose()
        {
            ChangeState(false);
        }

        /// <summary>
        /// Change Transaction/s State
        /// </summary>
        /// <param name="State">State of the Transactions</param>
        private void ChangeState(bool State)
        {
            // Only a single-row change asks for confirmation. Multi-row changes are sent
            // immediately, because CanChangeState has already required them to balance.
            if (SelectedItemCount == 1)
            {
                DialogParameters confirmationOptions = new DialogParameters
                {
                    Content = Messages.UpdateConfirmationForOneTransactionMessage,
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        if (Equals(value, true))
                        {
                            // The task is started and not awaited, so the dialog callback returns
                            // at once and the update completes in the background.
                            Task.WhenAll(UpdateState(State));
                        }
                    }
                };
                VMService.DialogService.Confirm(confirmationOptions);
            }
            else
            {
                Task.WhenAll(UpdateState(State));
            }
        }

        /// <summary>
        /// Update Transaction/s State to Open/Close
        /// </summary>
        /// <param name="State">State of the Transactions</param>
        private async Task<UpdateResponse<List<Contracts.Custom.Accounts.GeneralLedgerTransactionDetail>>> UpdateState(bool state)
        {
            List<string> gltIds = new List<string>();
            // The ids are captured before the await so the request matches the selection at the
            // moment of the command.
            gltIds = SelectedItems.Select(x => x.GltId).ToList();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                var response = await VMService.DataService.AccountsServiceCoreAPI.UpdateGLTransactionState(new Contracts.Custom.Accounts.UpdGlTransactionStateReq()
                {
                    GltIds = gltIds,
                    State = state
                }, token);

                // When at least one record changes, every selected row is removed from the list,
                // even if fewer records were affected than were selected.
                if (response.RecordsAffected > 0)
                {
                    // The selection is copied to a list first because removing items alters the
                    // selection while it is being enumerated.
                    SelectedItems.ToList().ForEach(x =>
                    {
                        Remove(x);
                        x.Cleanup();
                        x = null;
                    });

                    if (state)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, Messages.TransactionOpenedMessage);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, Messages.TransactionClosedMessage);
                    }

                    // The menu is cleared because its entries were tied to rows that have now been
                    // removed. It is rebuilt on the next selection change.
                    CleanupContextMenu();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.TransactionFailedMessage);
                }

            }
            catch (OperationCanceledException) { }
            catch (Exception) { VMService.DialogService.AlertOnUI(MessageType.Error, Messages.TransactionFailedMessage); }
            finally { RemoveIsBusy(); }
            // The result is always null, and callers do not use it.
            return null;
        }

        /// <summary>
        /// Raise Can Open and Close Transaction Command Changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_openTransactionsCommand != null)
                _openTransactionsCommand.RaiseCanExecuteChanged();
            if (_closeTransactionsCommand != null)
                _closeTransactionsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Cleanup Context Menu 
        /// </summary>
        private void CleanupContextMenu()
        {
            if (TransactionContextMenu != null)
            {
                TransactionContextMenu.Clear();
                TransactionContextMenu = null;
            }
        }

        #endregion Private Methods

        #region Cleanup
        /// <summary>
        /// Clean up method
        /// </summary>
        public override void Cleanup()
        {
            // Commands and filters are dropped so the view model keeps no references after it is
            // cleaned up. The commands are recreated lazily if accessed again.
            if (_filters != null)
            {
                _filters = null;
            }
            _downloadAllDocumentsCommand = null;
            _openTransactionsCommand = null;
            _closeTransactionsCommand = null;
            CleanupContextMenu();

            base.Cleanup();
        }
        #endregion Cleanup
    }
}

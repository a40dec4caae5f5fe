/*
 * Loads the general-ledger transactions for one account into a paged, scrolling grid and lets the
 * user reopen or close the selected ones. GetItems copies the paging request from the base
 * collection into a filter request built at construction, fetches up to 1300 rows per page from
 * the finance API, wraps each row and adds up a base-currency total across pages. Each change of
 * selection recomputes the selected totals, rebuilds the context menu and refreshes whether the
 * open and close commands are enabled, which depends on those totals and on two ledger security
 * keys. A state change sends the selected transaction ids to the accounts service and removes
 * those rows from the list when it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class EntityTransactionPreviewViewModel : BaseScrollCollection<EntityTransactionViewModelWrapper>
    {
        /// <summary>
        /// Wraps the filters passed to the constructor. GetItems overwrites its PagedRequest on
        /// every fetch, so it carries the filters plus the current page.
        /// </summary>
        GLTransactionFilterPagedRequest _gLTransactionFilterPagedRequest;
        System.Action _gridAction;
        /// <summary>
        /// Chooses which selected total CanChangeState tests when several rows are selected: the
        /// base total when true, the original-currency total when false.
        /// </summary>
        bool _isMultiCurr;

        private GLTransactionFilter _filters;
        public GLTransactionFilter Filters
        {
            get => _filters;
            set => Set(() => Filters, ref _filters, value);
        }


        ChartDetailAccountType? _accountType;
        /// <summary>
        /// Original-currency sum of the selection. It is kept without change notification and is
        /// read only by CanChangeState.
        /// </summary>
        decimal _selectedTransactionOriginalBalance;
        DateTime _financialYearStartDate;
        string _accountingCompanyChhId;

        /// <summary>
        /// Base-currency sum of every loaded row. GetItems updates the backing field directly and
        /// raises the notification only when the page number equals TotalPages.
        /// </summary>
        private decimal _totalPeriodAccountBalance;
        public decimal TotalPeriodAccountBalance
        {
            get => _totalPeriodAccountBalance;
            set => Set(() => TotalPeriodAccountBalance, ref _totalPeriodAccountBalance, value);
        }

        private decimal _selectedTransactionTotalBalance;
        public decimal SelectedTransactionTotalBalance
        {
            get => _selectedTransactionTotalBalance;
            set => Set(() => SelectedTransactionTotalBalance, ref _selectedTransactionTotalBalance, value);
        }

        /// <summary>
        /// Original-currency sum of the selection, set only when every selected row shares one
        /// CurId. Mixed currencies give zero with a null currency id.
        /// </summary>
        private decimal _selectedCurrencyTotalBalance;
        public decimal SelectedCurrencyTotalBalance
        {
            get => _selectedCurrencyTotalBalance;
            set => Set(() => SelectedCurrencyTotalBalance, ref _selectedCurrencyTotalBalance, value);
        }

        private string _selectedCurrencyTotalBalanceCurrId;
        public string SelectedCurrencyTotalBalanceCurrId
        {
            get => _selectedCurrencyTotalBalanceCurrId;
            set => Set(() => SelectedCurrencyTotalBalanceCurrId, ref _selectedCurrencyTotalBalanceCurrId, value);
        }


        private SpecialisedObservableCollection<MenuItem> _transactionContextMenu;
        public SpecialisedObservableCollection<MenuItem> TransactionContextMenu
        {
            get => _transactionContextMenu;
            set => Set(() => TransactionContextMenu, ref _transactionContextMenu, value);
        }


        bool _isRunningBalanceChecked;
        bool _canCalculateRunningBalance;

        /// <summary>
        /// GetItems reads this to decide whether OrigCurrency comes from the first row. The
        /// constructor sets it to false.
        /// </summary>
        public bool CanCalculateRunningBalance => _canCalculateRunningBalance;


        string _origCurrency;

        public string OrigCurrency
        {
            get => _origCurrency;
            set => Set(() => OrigCurrency, ref _origCurrency, value);
        }


        /// <summary>
        /// Optional. When it is supplied it becomes the first context-menu entry.
        /// </summary>
        RelayCommand _downloadAllDocumentsCommand;

        /// <summary>
        /// Stores state only and requests no data; loading is left to the base scroll collection.
        /// gridAction, when given, is invoked after every selection change.
        /// </summary>
        public EntityTransactionPreviewViewModel(INavigationContext context,
                                                GLTransactionFilter filters,
                                                ChartDetailAccountType? accountType,
                                                DateTime financialYearStartDate,
                                                string accountingCompanyChhId,
                                                bool isRunningBalanceChecked,
                                                bool isMultiCurr,
                                                System.Action gridAction = default,
                                                RelayCommand downloadAllDocumentsCommand = default)
                                                : base(context, false)
        {
            // Builds the filter request once. Its FilterRequest is the same filter object that is
            // exposed through Filters.
            if (_gLTransactionFilterPagedRequest == null)
            {
                _gLTransactionFilterPagedRequest = new GLTransactionFilterPagedRequest();
                _gLTransactionFilterPagedRequest.FilterRequest = filters;
            }

            _canCalculateRunningBalance = false;

            Filters = filters;
            _accountType = accountType;
            _financialYearStartDate = financialYearStartDate;
            _accountingCompanyChhId = accountingCompanyChhId;
            _isRunningBalanceChecked = isRunningBalanceChecked;
            _isMultiCurr = isMultiCurr;
            _gridAction = gridAction;
            _downloadAllDocumentsCommand = downloadAllDocumentsCommand;
        }

        /// <summary>
        /// Parameterless constructor for the designer. It calls Refresh only in design mode.
        /// </summary>
        public EntityTransactionPreviewViewModel() : base(false)
        {
            if (IsInDesignMode)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Null amounts count as zero. Example: rows with base amounts 100 and -40 and original
        /// amounts 90 USD and -36 USD give SelectedTransactionTotalBalance 60 and
        /// SelectedCurrencyTotalBalance 54 with id USD. If the second row were in EUR, the currency
        /// total would be 0 and its id null.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<EntityTransactionViewModelWrapper> items)
        {
            // While Items is null the totals stay as they were, but the menu, the grid callback
            // and the commands are still refreshed.
            if (Items != null)
            {
                SelectedTransactionTotalBalance = SelectedItemCount > 0 ? SelectedItems.Sum(x => x.GltAmountBase ?? 0) : 0;
                
                _selectedTransactionOriginalBalance = SelectedItemCount > 0 ? SelectedItems.Sum(x => x.GltAmountOrig ?? 0) : 0;

                var firstItem = SelectedItems.FirstOrDefault();

                if (firstItem != null && SelectedItems.Any(x=>x.CurId != firstItem.CurId))
                {
                    SelectedCurrencyTotalBalance = 0;
                    SelectedCurrencyTotalBalanceCurrId = null;
                }
                else
                {
                    SelectedCurrencyTotalBalance = SelectedItemCount > 0 ? SelectedItems.Sum(x => x.GltAmountOrig ?? 0) : 0;

                    SelectedCurrencyTotalBalanceCurrId = firstItem != null ? firstItem.CurId : null;
                }         
            }

            // Rebuilt on every selection change because the open and close entries depend on
            // SelectedItemCount.
            InitialiseTransactionContextMenu();

            _gridAction?.Invoke();

            // Makes bound controls re-evaluate CanChangeState, which reads the totals computed
            // just above.
            RaiseCommandChanges();

            base.OnSelectedItemsChanged(items);
        }

        void RaiseCommandChanges()
        {
            _openTransactionsCommand?.RaiseCanExecuteChanged();
            _closeTransactionsCommand?.RaiseCanExecuteChanged();
        }



        /// <summary>
        /// Each call fetches one page. Example: with TotalPages 2, page 1 resets the total and adds
        /// its rows, and page 2 adds the rest and raises TotalPeriodAccountBalance. A null
        /// response, a null result or an empty result returns EmptyResult and leaves the total
        /// untouched.
        /// </summary>
        protected override async Task<ScrollResult<List<EntityTransactionViewModelWrapper>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            if (_gLTransactionFilterPagedRequest != null)
                _gLTransactionFilterPagedRequest.PagedRequest = request;

            // The page size is fixed at 1300 whatever size the base collection asked for, and
            // AutoPage is switched on each time this runs.
            AutoPage = true;
            _gLTransactionFilterPagedRequest.PagedRequest.PageSize = 1300;

            PagedResponse<List<TransactionListDetail>> data = await VMService.DataService.SSFinanceAPI.GetEntityTransactionsByAccountCode(_gLTransactionFilterPagedRequest, token);

            if (data != null)
            {
                if (data.Result != null)
                {
                    // Each row is wrapped with the filter's accounting company id, which voucher
                    // document lookups use later, and with no running-balance callback.
                    List<EntityTransactionViewModelWrapper> vms = data.Result.Select(x => new EntityTransactionViewModelWrapper(x, NavigationContext, _filters.AccountingCompanyId, default)).ToList();

                    if (vms != null && vms.Any())
                    {
                        if (CanCalculateRunningBalance)
                        {
                            //if we are pulling running balance, then we cant have multiple currencies listed , so we are fine to take the original currency as the identifier for the account
                            OrigCurrency = vms.First().CurId;
                        }
                        else
                        {
                            // A single space is stored rather than a currency when the running
                            // balance is not being calculated.
                            OrigCurrency = " ";
                        }

                        // Adds to the backing field without raising a change notification. The
                        // total grows with each loaded page and starts again from zero when the
                        // first page is loaded.
                        if (request.PageNumber == 1)
                            _totalPeriodAccountBalance = 0;
                        _totalPeriodAccountBalance += vms.Sum(item => item.GltAmountBase.HasValue ? item.GltAmountBase.Value : 0.00m);


                        // Raised once, when the final page arrives, so bindings see the finished
                        // sum.
                        if (request.PageNumber == data.TotalPages)
                        {
                            RaisePropertyChanged(() => TotalPeriodAccountBalance);
                        }


                        return new ScrollResult<List<EntityTransactionViewModelWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                    else
                    {
                        return ScrollResult<List<EntityTransactionViewModelWrapper>>.EmptyResult();
                    }
                }
                else
                {
                    return ScrollResult<List<EntityTransactionViewModelWrapper>>.EmptyResult();
                }
            }
            else
            {
                return ScrollResult<List<EntityTransactionViewModelWrapper>>.EmptyResult();
            }
        }


        /// <summary>
        /// A new collection replaces the bound menu each time rather than the old one being
        /// cleared. The open or close entry appears only for users holding either ledger key with
        /// at least one row selected, and it offers the opposite of the filter's TransactionState.
        /// The command's CanExecute then applies the stricter rules that depend on how many rows
        /// are selected.
        /// </summary>
        void InitialiseTransactionContextMenu()
        {
            TransactionContextMenu = new SpecialisedObservableCollection<MenuItem>();

            if (_downloadAllDocumentsCommand != null)
                TransactionContextMenu.Add(new MenuItem { Label = "Download Documents", Command = _downloadAllDocumentsCommand, Icon = "DownloadGeometry" });

            if (VMService.ModuleService.GetSecurityKey("Ledger", "8E1A3E63-1482-4810-8338-BE36C226C656").Permission ||
                VMService.ModuleService.GetSecurityKey("Ledger", "C42F8997-4382-4C29-815E-397CD89652E5").Permission)
            {
                if (_filters != null && _filters.TransactionState == TransactionState.Closed && SelectedItemCount > 0)
                {
                    TransactionContextMenu.Add(new MenuItem { Label = TransactionState.Open.ToString(), Command = OpenTransactionsCommand, Icon = "ReopenJobGeometry" });
                }
                else if (_filters != null && _filters.TransactionState == TransactionState.Open && SelectedItemCount > 0)
                {
                    TransactionContextMenu.Add(new MenuItem { Label = TransactionState.Closed.ToString(), Command = CloseTransactionsCommand, Icon = "CloseGeometry" });
                }
            }
        }


        RelayCommand _closeTransactionsCommand;

        /// <summary>
        /// Created lazily and cached. Cleanup nulls the field, so an access after that creates a
        /// new command.
        /// </summary>
        public RelayCommand CloseTransactionsCommand => _closeTransactionsCommand ?? (_closeTransactionsCommand = new RelayCommand(ChangeStateToClose, CanChangeState));

        RelayCommand _openTransactionsCommand;

        public RelayCommand OpenTransactionsCommand => _openTransactionsCommand ?? (_openTransactionsCommand = new RelayCommand(ChangeStateToOpen, CanChangeState));




        private void ChangeStateToClose()
        {
            ChangeState(false);
        }

        private void ChangeStateToOpen()
        {
            ChangeState(true);
        }


        /// <summary>
        /// true reopens and false closes. A single selected row asks for confirmation first, while
        /// several rows go straight to the update.
        /// </summary>
        private void ChangeState(bool State)
        {
            if (SelectedItemCount == 1)
            {
                var d = new DialogParameters
                {
                    Content = Messages.UpdateConfirmationForOneTransactionMessage,
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        if (Equals(value, true))
                        {
                            // Fire-and-forget. Errors other than cancellation are reported inside
                            // UpdateState.
                            Task.WhenAll(UpdateState(State));
                        }
                    }
                };


                VMService.DialogService.Confirm(d);
            }
            else
            {
                Task.WhenAll(UpdateState(State));
            }
        }

        /// <summary>
        /// Several rows: the selected total must net to exactly zero, using the base total for
        /// multi-currency and the original total otherwise, and the user must hold the second key.
        /// Example: 250 and -250 pass, 250 and -200 do not. One row needs only the first key. With
        /// no selection both commands are disabled.
        /// </summary>
        private bool CanChangeState() 
        {
            if (SelectedItemCount > 1)
            {
                if (_isMultiCurr)
                {
                    return SelectedTransactionTotalBalance == 0 && VMService.ModuleService.GetSecurityKey("Ledger", "C42F8997-4382-4C29-815E-397CD89652E5").Permission;
                }
                else
                {
                    return _selectedTransactionOriginalBalance == 0 && VMService.ModuleService.GetSecurityKey("Ledger", "C42F8997-4382-4C29-815E-397CD89652E5").Permission;
                }
            }
            else if (SelectedItemCount == 1)
            {
                return VMService.ModuleService.GetSecurityKey("Ledger", "8E1A3E63-1482-4810-8338-BE36C226C656").Permission;
            }
            else
                return false;
        }

        /// <summary>
        /// Callers rely only on its side effects, because every path returns null. The ids are
        /// captured before the await and only they are sent to the service.
        /// </summary>
        private async Task<UpdateResponse<DataServices.ShipSure.DAL.HelperClasses.EntityCollection<DataServices.ShipSure.DAL.EntityClasses.GeneralLedgerTransactionEntity>>> UpdateState(bool state)
        {
            try
            {
                AddIsBusy();
                var gltIds = new List<string>();
                gltIds = SelectedItems.Select(x => x.GltId).ToList();

                var token = CreateCurrentCancelationToken();
                var response = await VMService.DataService.AccountsServiceCoreAPI.UpdateEntityGLTransactionState(new UpdateEntityGLTransactionStateRequest { TransactionIds = gltIds, GlTransactionState = state }, token);

                if (response)
                {
                    // ToList takes a snapshot so the loop does not enumerate SelectedItems while
                    // rows are being removed. Each removed wrapper is cleaned up.
                    SelectedItems.ToList().ForEach(x => { this.Remove(x); x.Cleanup(); x = null; });
                    if (state)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, Messages.TransactionOpenedMessage);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, Messages.TransactionClosedMessage);
                    }

                    // Drops the menu, which was built for the removed selection. The next
                    // selection change builds it again.
                    CleanupContextMenu();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.TransactionFailedMessage);
                }

                return null;
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.TransactionFailedMessage);
            }
            finally
            {
                RemoveIsBusy();
            }

            return null;
        }


        /// <summary>
        /// Clears the entries before nulling the property, so a view still bound to the old
        /// collection sees it emptied.
        /// </summary>
        private void CleanupContextMenu()
        {
            if (TransactionContextMenu != null)
            {
                TransactionContextMenu.Clear();
                TransactionContextMenu = null;
            }
        }


        /// <summary>
        /// Releases the menu, filter request, callback and commands before the base cleanup.
        /// Commands accessed after this are created anew.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionContextMenu != null)
            {
                CleanupContextMenu();
            }

            if (_gLTransactionFilterPagedRequest != null)
                _gLTransactionFilterPagedRequest = null;

            _filters = null;
            _gridAction = null;
            _downloadAllDocumentsCommand = null;
            _openTransactionsCommand = null;
            _closeTransactionsCommand = null;

            base.Cleanup();
        }
    }
}

/*
 * Keeps an editable grid of intercompany ledger lines and the totals and menu that depend on them.
 * Each line's callbacks for check, amount and currency-history changes are wired back into the
 * collection. Those callbacks recompute the functional-currency debit and credit totals, a
 * per-date summary and the intercompany balance. They also re-raise command state in the
 * collection and in the hosting dialog. Selection is carried by each line's Enable flag, and
 * delete, edit date and duplication act on enabled lines. The voucher type read in the constructor
 * decides whether edit date is allowed and whether new lines start without a date.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Editable collection of intercompany line view models. It also serves as the multi-select
    /// source and convertible collection for the ledger entry screen.
    /// </summary>
    public class GeneralLedgerInterCompanyCollectionViewModel : BaseEditableCollection<GeneralLedgerInterCoAddEditViewModel>, IMultiSelect<GeneralLedgerInterCoAddEditViewModel>, IConvertibleCollection
    {
        /// <summary>
        /// Caller-supplied action, run through RefreshCurrencyRate whenever a line reports a
        /// currency history change. It is nulled in Cleanup.
        /// </summary>
        private Action _refreshCurrencyRate;
        /// <summary>
        /// The onDataEntryCommit action from the constructor. Create, Delete, OnChecked,
        /// LineDuplicateAction and UpdateSummaryAndCollectionState call it without a null check, so
        /// a non-null action must be passed in.
        /// </summary>
        public Action _dialogRaiseCommandChanges;
        /// <summary>
        /// Main intercompany account passed into every line view model this collection creates.
        /// </summary>
        private string _mainInterCoAccount;
        private LedgerViewModel _ledgerViewModel;
        private List<Lookup> _currencyList;
        private List<MenuItem> _ledgerContextMenu;
        private bool _canEditCollection;
        /// <summary>
        /// OnChecked writes this backing field directly, so the select-all checkbox can follow the
        /// line states without running the setter that would enable or disable every line.
        /// </summary>
        private bool _isSelectAll = false;
        private DataEntrySummary _summary;
        /// <summary>
        /// Lines taken out by Delete are kept here, exposed through DeletedList, so the caller can
        /// see which lines were removed.
        /// </summary>
        private List<GeneralLedgerInterCoAddEditViewModel> _deletedList;
        private decimal _interCoBalance;
        /// <summary>
        /// True while a line created by Create has not yet been committed. It is cleared by
        /// UpdateItem, Delete and removals.
        /// </summary>
        private bool _isAddnew;


        /// <summary>
        /// Set together with _isReversal for reversing voucher types. It is handed to each line
        /// created by Create.
        /// </summary>
        private bool _isEndOfMonthDateRestriction;
        /// <summary>
        /// True for reversing voucher types. It makes CanEditDate return false, so the Edit Date
        /// command stays disabled.
        /// </summary>
        private bool _isReversal;

        /// <summary>
        /// The add button shows only when the collection is editable and no row is being edited.
        /// RaiseCommandChanges raises a change for it.
        /// </summary>
        public bool ShowAddButton
        {
            get
            {
                return CanEditCollection && !IsInEditMode;
            }
        }

        public LedgerViewModel LedgerViewModel
        {
            get => _ledgerViewModel;
            set => Set(() => LedgerViewModel, ref _ledgerViewModel, value);
        }
        public List<Lookup> CurrencyList
        {
            get => _currencyList;
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        public List<MenuItem> LedgerContextMenu
        {
            get => _ledgerContextMenu;
            set
            {
                Set(() => LedgerContextMenu, ref _ledgerContextMenu, value);
            }
        }

        public bool CanEditCollection
        {
            get { return _canEditCollection; }
            set { Set(() => CanEditCollection, ref _canEditCollection, value); }
        }
        public bool IsSelectAll
        {
            get => _isSelectAll;
            // Setting the value enables (true) or disables (false) every line and then rebuilds
            // the context menu. On an empty collection it only stores the value.
            set
            {
                Set(() => IsSelectAll, ref _isSelectAll, value);
                if (Items.Any())
                {
                    if (_isSelectAll)
                    {
                        (Items.ToList()).ForEach(x => x.Enable = true);

                    }
                    else
                    {
                        (Items.ToList()).ForEach(x => x.Enable = false);

                    }
                    RefreshContextMenu();
                }
            }
        }
        public DataEntrySummary Summary
        {
            get { return _summary; }
            set { Set(() => Summary, ref _summary, value); }
        }

        public List<GeneralLedgerInterCoAddEditViewModel> DeletedList => _deletedList;

        public decimal InterCoBalance
        {
            get
            {
                return _interCoBalance;
            }
            set
            {
                Set(() => InterCoBalance, ref _interCoBalance, value);
            }
        }

        public bool IsAddnew
        {
            get { return _isAddnew; }
            // Every assignment also runs OnChecked, so even the constructor's IsAddnew = false
            // recomputes select-all and invokes the dialog callback.
            set
            {
                Set(() => IsAddnew, ref _isAddnew, value);
                OnChecked();
            }
        }

        private RelayCommand _editDateCommand;
        /// <summary>
        /// Created lazily on first access. RaiseMenuCommandChanges uses the null-conditional
        /// operator, so it does nothing until the command exists.
        /// </summary>
        public RelayCommand EditDateCommand => _editDateCommand ?? (_editDateCommand = new RelayCommand(EditDateAction, CanEditDate));
        private RelayCommand _lineDuplicationCommand;
        public RelayCommand LineDuplicationCommand => _lineDuplicationCommand ?? (_lineDuplicationCommand = new RelayCommand(LineDuplicateAction, CanLineDuplicate));

        /// <summary>
        /// Wires the supplied lines into the collection, then builds the summary. canEditCollection
        /// defaults to true. The summary is created only after the lines are added, so the first
        /// UpdateSummaryAndCollectionState sees all of them.
        /// </summary>
        public GeneralLedgerInterCompanyCollectionViewModel(INavigationContext context, List<GeneralLedgerInterCoAddEditViewModel> items, LedgerViewModel ledgerViewModel, string mainInterCoAccount, Action refreshCurrencyRate, Action onDataEntryCommit, bool canEditCollection = true) : base(context)
        {
            LedgerViewModel = ledgerViewModel;
            // Reversing journal and intercompany reversing vouchers are treated as reversals, and
            // every other voucher type is not.
            if (LedgerViewModel.VoucherType == EnumsHelper.GetDescription(JournalType.ReversingJournal)
                || LedgerViewModel.VoucherType == EnumsHelper.GetDescription(JournalType.InterCoReversing))
            {
                _isReversal = true;
                _isEndOfMonthDateRestriction = true;
            }
            else
            {
                _isReversal = false;
                _isEndOfMonthDateRestriction = false;
            }

            CanEditCollection = canEditCollection;
            _mainInterCoAccount = mainInterCoAccount;
            _refreshCurrencyRate = refreshCurrencyRate;

            _dialogRaiseCommandChanges = onDataEntryCommit;
            _deletedList = new List<GeneralLedgerInterCoAddEditViewModel>();
            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    // Each existing line reports checks, amount changes and currency history
                    // changes back to this collection, which keeps the totals and menu in step.
                    item._onChecked += OnChecked;
                    item._onAmountChanged += UpdateSummaryAndCollectionState;
                    item._onCurrencyHistoryChanged += RefreshCurrencyRate;
                    Items.Add(item);
                }
            }

            // UpdateBaseBalance skips its work while Summary is null, so Summary must be assigned
            // before the first recalculation.
            Summary = new DataEntrySummary();
            UpdateSummaryAndCollectionState();

            if (LedgerViewModel != null && LedgerViewModel.Entity != null && LedgerViewModel.Entity.AccoutingCompanyDetails != null)
                Summary.FunctionalCurrency = LedgerViewModel.Entity.AccoutingCompanyDetails.CoyCurr;

            // This runs OnChecked, which may set _isSelectAll to true when every line is enabled.
            // The next line then forces the backing field back to false without raising a change.
            IsAddnew = false;
            _isSelectAll = false;
        }

        /// <summary>
        /// Reloads only the currency lookup. If the request is cancelled, CurrencyList becomes
        /// null.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            CurrencyList = await GetCurrencies(token);
        }

        /// <summary>
        /// Refreshes the menu commands first, then the hosting dialog, then ShowAddButton, and
        /// finally the base class commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            RaiseMenuCommandChanges();
            _dialogRaiseCommandChanges?.Invoke();
            RaisePropertyChanged(() => ShowAddButton);
            base.RaiseCommandChanges();
        }

        public override object Create()
        {
            IsAddnew = true;

            SelectedItem = new GeneralLedgerInterCoAddEditViewModel(NavigationContext, LedgerViewModel, CurrencyList,
                OnChecked, UpdateSummaryAndCollectionState, RefreshCurrencyRate, ValidateSelectedAccountCurrency,
                _mainInterCoAccount, _isEndOfMonthDateRestriction);
            SelectedItem.RecordNo = 1;

            if (Items != null && Items.Any())
            {
                int c = 0;
                c = Items.Max(vm => vm.RecordNo);
                SelectedItem.RecordNo = ++c;
                // If several lines share the highest RecordNo, the first one found supplies the
                // date and reference.
                var latestItem = Items.Where(x => x.RecordNo == Items.Max(y => y.RecordNo)).FirstOrDefault();
                if (latestItem != null && SelectedItem != null)
                {
                    SelectedItem.TransactionDate = latestItem.TransactionDate;
                    SelectedItem.Reference = latestItem.Reference;
                }
            }
            else
            {
                if (SelectedItem != null)
                {
                    // When the voucher type is empty, the new line keeps whatever date its
                    // constructor gave it. Remarks and reference are still cleared.
                    if (LedgerViewModel != null && !string.IsNullOrEmpty(LedgerViewModel.VoucherType))
                    {
                        if (LedgerViewModel.VoucherType == EnumsHelper.GetDescription(JournalType.ReversingJournal) ||
                            LedgerViewModel.VoucherType == EnumsHelper.GetDescription(JournalType.InterCoReversing))
                            SelectedItem.TransactionDate = null;
                        else
                            SelectedItem.TransactionDate = DateTime.Now;
                    }
                    SelectedItem.Remarks = null;
                    SelectedItem.Reference = null;
                }
            }

            RaiseMenuCommandChanges();

            _dialogRaiseCommandChanges();

            return SelectedItem;
        }

        /// <summary>
        /// SelectedItems only gates the action. The lines actually deleted are the ones whose
        /// Enable flag is set, which may differ from SelectedItems.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                List<GeneralLedgerInterCoAddEditViewModel> itemsToBeDeleted = new List<GeneralLedgerInterCoAddEditViewModel>();
                foreach (var itemToDelete in Items.Where(x => x.Enable).ToList())
                {
                    itemsToBeDeleted.Add(itemToDelete);
                }
                Delete(itemsToBeDeleted);
            }
        }

        public void Delete(List<GeneralLedgerInterCoAddEditViewModel> itemsToDelete)
        {
            foreach (var itemToDelete in itemsToDelete)
            {
                _deletedList.Add(itemToDelete);
                Remove(itemToDelete);
                UpdateSummary();
            }

            IsAddnew = false;
            ResequenceRecordNumbers();
            OnChecked();
            UpdateBaseBalance();
            _dialogRaiseCommandChanges();
        }

        /// <summary>
        /// Enables the Remove command only when SelectedItems is non-empty.
        /// </summary>
        protected override bool CanDelete()
        {
            return SelectedItems != null && SelectedItems.Count > 0;
        }

        /// <summary>
        /// The totals are recalculated only when the line passes its own Validate. A failed line is
        /// reported back unchanged.
        /// </summary>
        protected override bool ValidateItem(GeneralLedgerInterCoAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            var isValidated = item.Validate();
            if (isValidated)
            {
                UpdateSummaryAndCollectionState();
            }

            return isValidated;
        }

        /// <summary>
        /// Committing an edit ends add-new mode, refreshes select-all and the menu, and recomputes
        /// all totals.
        /// </summary>
        protected override void UpdateItem(GeneralLedgerInterCoAddEditViewModel item)
        {
            IsAddnew = false;
            OnChecked(item);
            UpdateSummaryAndCollectionState();
        }

        /// <summary>
        /// Recomputes the balances and the per-date summary after the base class resets the items.
        /// </summary>
        protected override void ResetItems()
        {
            UpdateBaseBalance();
            UpdateSummary();
        }

        /// <summary>
        /// Only Remove events with no new items trigger a recalculation. Other change types go
        /// straight to the base class.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.NewItems == null || (e.NewItems != null && e.NewItems.Count <= 0))
                {
                    IsAddnew = false;
                    UpdateSummary();
                    UpdateBaseBalance();
                    RaiseCommandChanges();
                }
            }

            base.OnCollectionChanged(e);
        }

        #region Lookups
        /// <summary>
        /// Builds display text as identifier, a dash and description, so an identifier "X" with
        /// description "Y" becomes "X - Y". It returns null when the service returns null or the
        /// request is cancelled. Any other exception propagates.
        /// </summary>
        public async Task<List<Lookup>> GetCurrencies(CancellationToken token)
        {
            try
            {
                var lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                if (lookups != null)
                {
                    return lookups.Select(l => new Lookup
                    {
                        Identifier = l.Identifier,
                        Description = l.Identifier + " - " + l.Description
                    }).ToList();
                }
            }
            catch (OperationCanceledException) { }

            return null;
        }
        #endregion Lookups

        #region Menu
        /// <summary>
        /// Edit Date needs a non-reversal voucher and a non-empty SelectedItems.
        /// </summary>
        private bool CanEditDate()
        {
            return !_isReversal && SelectedItems != null && SelectedItems.Count > 0;
        }

        /// <summary>
        /// Duplication needs an editable collection, no row in edit mode and a non-empty
        /// SelectedItems.
        /// </summary>
        private bool CanLineDuplicate()
        {
            return CanEditCollection && !IsInEditMode && SelectedItems != null && SelectedItems.Count > 0;
        }

        /// <summary>
        /// Opens the edit-date view. The proposed date is the company's general ledger cutoff date
        /// when it has one, otherwise the current time. The chosen date comes back through
        /// ApplyEditDateAction.
        /// </summary>
        private void EditDateAction()
        {
            var newDate = DateTime.Now;
            if (LedgerViewModel != null && LedgerViewModel.Entity != null && LedgerViewModel.Entity.AccoutingCompanyDetails != null &&
                LedgerViewModel.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.HasValue)
            {
                newDate = LedgerViewModel.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value;
            }

            VMService.ModuleNavigationService.Ledger.LedgerEntryEditDateView(NavigationContext, newDate, ApplyEditDateAction, Enumerations.MainGridMenu.EditVoucher, false);
        }

        /// <summary>
        /// Copies every enabled line, but only when all enabled lines pass Validate. If any fails,
        /// nothing is copied and no busy message is sent.
        /// </summary>
        private void LineDuplicateAction()
        {
            var isAllItemsEnableValid = Items.Where(x => x.Enable).All(x => x.Validate());
            if (isAllItemsEnableValid)
            {
                // The busy indicator is switched on and off with messages on the
                // "LineLevelDocumentBusyIndicator" token, keyed by the navigation context ID or an
                // empty string.
                Messenger.Default.Send(new LedgerCloudDocumentWrapper()
                {
                    ContextId = NavigationContext != null ? NavigationContext.ID : string.Empty,
                    MarkIsBusy = true
                }, "LineLevelDocumentBusyIndicator");

                List<GeneralLedgerInterCoAddEditViewModel> newTransactionList = new List<GeneralLedgerInterCoAddEditViewModel>();
                // Copies are numbered after the current highest RecordNo. With a maximum of 4 and
                // two enabled lines, the copies get 5 and 6.
                int latestTransactionItemNumber = Items.Max(i => i.RecordNo);
                foreach (var copiedTransactionLine in Items.Where(x => x.Enable).ToList())
                {
                    INavigationContext vNewTransactionViewModelService = NavigationContext;
                    InterCompanyVoucherTransactionDetailsViewModel vNewTransactionService = new InterCompanyVoucherTransactionDetailsViewModel();
                    // The copy gets its own detail entity built from the source entity's fields,
                    // so the two lines do not share one entity object.
                    vNewTransactionService.Entity = SetInvoiceDetails(copiedTransactionLine.Entity);
                    vNewTransactionService.InterCoCoyId = copiedTransactionLine.InterCoCoyId;
                    vNewTransactionService.IntercoCoyName = copiedTransactionLine.IntercoCoyName;
                    vNewTransactionService.InterCoChhId = copiedTransactionLine.InterCoChhId;
                    vNewTransactionService.BalancingInterCoDesc = copiedTransactionLine.BalancingInterCoDesc;
                    var newTransaction = new GeneralLedgerInterCoAddEditViewModel(vNewTransactionViewModelService, vNewTransactionService, LedgerViewModel, _mainInterCoAccount, false);

                    newTransaction.RecordNo = ++latestTransactionItemNumber;
                    newTransaction.CopyTransaction(copiedTransactionLine);

                    // Attaches the collection's handlers to the copy exactly once, including the
                    // account-code currency check.
                    ReassignActions(newTransaction);

                    newTransactionList.Add(newTransaction);

                    // These run before AddRange, so they still count only the lines that were in
                    // the collection before the copies.
                    UpdateSummary();
                    UpdateBaseBalance();

                }

                // All copies are added in one call after the loop. The dialog and the select-all
                // state are then refreshed once.
                AddRange(newTransactionList);

                _dialogRaiseCommandChanges();
                OnChecked();

                Messenger.Default.Send(new LedgerCloudDocumentWrapper()
                {
                    ContextId = NavigationContext != null ? NavigationContext.ID : string.Empty,
                    MarkIsBusy = false
                }, "LineLevelDocumentBusyIndicator");
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so a line that already holds one of these
        /// subscriptions does not end up with it twice. Removing a delegate that was never added
        /// leaves the event unchanged.
        /// </summary>
        private void ReassignActions(GeneralLedgerInterCoAddEditViewModel newTransaction)
        {
            if (newTransaction._onChecked != null)
            {
                newTransaction._onChecked -= OnChecked;
            }

            if (newTransaction._onAmountChanged != null)
            {
                newTransaction._onAmountChanged -= UpdateSummaryAndCollectionState;
            }

            if (newTransaction._onCurrencyHistoryChanged != null)
            {
                newTransaction._onCurrencyHistoryChanged -= RefreshCurrencyRate;
            }

            if (newTransaction._onAccountCodeChangedCheckCurrency != null)
            {
                newTransaction._onAccountCodeChangedCheckCurrency -= ValidateSelectedAccountCurrency;
            }

            newTransaction._onChecked += OnChecked;
            newTransaction._onAmountChanged += UpdateSummaryAndCollectionState;
            newTransaction._onCurrencyHistoryChanged += RefreshCurrencyRate;
            newTransaction._onAccountCodeChangedCheckCurrency += ValidateSelectedAccountCurrency;
        }

        /// <summary>
        /// Copies the transaction and account fields into a new detail entity. A null source gives
        /// an empty entity. The source RecordNo is copied too, but the caller then sets a new
        /// RecordNo on the view model.
        /// </summary>
        private InterCompanyVoucherTransactionDetails SetInvoiceDetails(InterCompanyVoucherTransactionDetails copiedTransactionLine)
        {
            InterCompanyVoucherTransactionDetails vNewTransaction = new InterCompanyVoucherTransactionDetails();
            if (copiedTransactionLine != null)
            {
                vNewTransaction.RecordNo = copiedTransactionLine.RecordNo;

                // Transaction Details
                vNewTransaction.TransactionDate = copiedTransactionLine.TransactionDate;
                vNewTransaction.Amount = copiedTransactionLine.Amount;
                vNewTransaction.CurrencyId = copiedTransactionLine.CurrencyId;
                vNewTransaction.FuncAmount = copiedTransactionLine.FuncAmount;
                vNewTransaction.Reference = copiedTransactionLine.Reference;
                vNewTransaction.Remarks = copiedTransactionLine.Remarks;

                vNewTransaction.InterCoCoyId = copiedTransactionLine.InterCoCoyId;
                vNewTransaction.MainCompanyAccount = copiedTransactionLine.MainCompanyAccount;
                vNewTransaction.BalancingInterCo = copiedTransactionLine.BalancingInterCo;
                vNewTransaction.DebitAccount = copiedTransactionLine.DebitAccount;
                vNewTransaction.CreditAccount = copiedTransactionLine.CreditAccount;
                vNewTransaction.InterCoAccount = copiedTransactionLine.InterCoAccount;
            }
            return vNewTransaction;
        }

        /// <summary>
        /// Applies the date picked in the edit-date view to every enabled line, then refreshes the
        /// menu commands' enabled state.
        /// </summary>
        private void ApplyEditDateAction(DateTime newDate)
        {
            foreach (var item in Items.Where(x => x.Enable))
            {
                item.TransactionDate = newDate;
            }
            RaiseMenuCommandChanges();
        }

        /// <summary>
        /// Does nothing for a read-only collection. Otherwise it raises the command state and
        /// replaces the whole menu list.
        /// </summary>
        private void RefreshContextMenu()
        {
            if (CanEditCollection)
            {
                RaiseCommandChanges();

                LedgerContextMenu = InitialiseLedgerContextMenu();

            }
        }

        /// <summary>
        /// Only intercompany vouchers and intercompany reversing vouchers get Add, Remove, Edit
        /// Date and Line Duplication entries. Any other voucher type, or a null LedgerViewModel,
        /// yields an empty menu.
        /// </summary>
        protected List<MenuItem> InitialiseLedgerContextMenu()
        {
            List<MenuItem> _items = new List<MenuItem>();

            if (LedgerViewModel != null && (LedgerViewModel.VoucherType == EnumsHelper.GetDescription(JournalType.IntercoVoucher) ||
                LedgerViewModel.VoucherType == EnumsHelper.GetDescription(JournalType.InterCoReversing)))
            {
                _items.Add(new MenuItem { Label = "Add", Command = AddCommand, Icon = new ResourceIcon("PlusGeometry") });
                _items.Add(new MenuItem { Label = "Remove", Command = DeleteCommand, Icon = new ResourceIcon("RemoveGeometry") });
                _items.Add(new MenuItem { Label = "Edit Date", Command = EditDateCommand, Icon = new ResourceIcon("EditGeometry") });
                _items.Add(new MenuItem { Label = "Line Duplication", Command = LineDuplicationCommand, Icon = new ResourceIcon("CopyGeometry") });
            }

            return _items;
        }
        #endregion Menu

        #region CommandActions
        /// <summary>
        /// Passed to new lines as the account-code currency check. It returns false while
        /// CurrencyList has not been loaded or is null after a cancelled load.
        /// </summary>
        private bool ValidateSelectedAccountCurrency(string currencyId)
        {
            if (CurrencyList != null && CurrencyList.Any(x => x.Identifier == currencyId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Select-all is true only when there is at least one line and every line is enabled. An
        /// empty collection gives false.
        /// </summary>
        private void OnChecked(GeneralLedgerInterCoAddEditViewModel item = null)
        {
            _isSelectAll = Items != null && Items.Any() && Items.All(x => x.Enable);

            RaisePropertyChanged(() => IsSelectAll);

            _dialogRaiseCommandChanges();
            RefreshContextMenu();
        }

        /// <summary>
        /// Shared recalculation path for amount changes, validation and updates. Balances are
        /// computed before the per-date summary, and both are done before the commands are
        /// re-raised.
        /// </summary>
        private void UpdateSummaryAndCollectionState()
        {
            UpdateBaseBalance();
            UpdateSummary();

            _dialogRaiseCommandChanges();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sums functional amounts, treating a missing amount as zero, and rounds each total to two
        /// places with decimal Math.Round's default to-even rule. Debits of 100.005 and 50 give
        /// 150.00, and a credit of 120 then gives an InterCoBalance of -30.00. A line holding both
        /// a debit and a credit account counts on both sides.
        /// </summary>
        private void UpdateBaseBalance()
        {
            if (Summary != null)
            {
                Summary.DebitBalance = Math.Round(Items.Where(gl => gl.DebitAccount != null && gl.DebitAccount.AccountId != null)
                     .Sum(gl => gl.FuncAmount.HasValue ? gl.FuncAmount.Value : 0.0M), 2);

                Summary.CreditBalance = Math.Round(Items.Where(gl => gl.CreditAccount != null && gl.CreditAccount.AccountId != null)
                         .Sum(gl => gl.FuncAmount.HasValue ? gl.FuncAmount.Value : 0.00M), 2);

                InterCoBalance = (Summary.DebitBalance - Summary.CreditBalance) * (-1);
                RaisePropertyChanged(() => InterCoBalance);

                // BaseBalance is always reset to zero here. Count records the number of lines.
                Summary.BaseBalance = 0;

                Summary.Count = Count;
            }
        }

        /// <summary>
        /// Builds one summary row per transaction day. Debit rows take credit totals from the same
        /// day, and credit-only days are appended. For example, a 100 debit and 40 credit on day A
        /// plus a 25 credit on day B give rows A(100, 40) and B(0, 25). Any line with an account
        /// must have a TransactionDate, since reading Value on a null date throws.
        /// </summary>
        private void UpdateSummary()
        {
            if (Items != null && Items.Any())
            {
                List<GeneralLedgerInterCoAddEditViewModel> _items = null;
                _items = Items.ToList();
                //debit

                var debits = _items.Where(item => item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId)).GroupBy(item => item.TransactionDate.Value.Date).Select(grp =>
                new BalanceByDateSummary
                {
                    SummaryDate = grp.Key,
                    TotalDebitBalance = grp.Sum(gl => gl.FuncAmount.HasValue ? gl.FuncAmount.Value : 0.00M),
                    TotalCreditBalance = 0.00M,
                    SummaryBalance = 0.00M
                }).ToList();

                // Credit rows are grouped the same way as debits but materialised as an array. The
                // queries that follow use it to match credit days against debit days.
                var credit = _items.Where(item => item.CreditAccount != null && !string.IsNullOrEmpty(item.CreditAccount.AccountId)).GroupBy(item => item.TransactionDate.Value.Date).Select(grp =>
                new BalanceByDateSummary
                {
                    SummaryDate = grp.Key,
                    TotalDebitBalance = 0.00M,
                    TotalCreditBalance = grp.Sum(gl => gl.FuncAmount.HasValue ? gl.FuncAmount.Value : 0.00M),
                    SummaryBalance = 0.00M
                }).ToArray();

                // credits whose dates have no matching debit
                var popluateOtherCreditsDates = (from credits in credit
                                                 join debit in debits on credits.SummaryDate equals debit.SummaryDate
                                                     into mygroup
                                                 where !mygroup.Any()
                                                 select credits).ToList();

                // having both dates will be matched
                var populateMatchedCreditsDates = (from debit in debits
                                                   join credits in credit on debit.SummaryDate equals credits.SummaryDate
                                                   select new { DebitSumary = debit, CreditSummary = credits }).ToList();

                // adjust total credit amount base on date
                populateMatchedCreditsDates.ForEach(c => c.DebitSumary.TotalCreditBalance = c.CreditSummary.TotalCreditBalance);

                // none(credits) equal to any (debits) will be added
                debits.AddRange(popluateOtherCreditsDates);

                // override the collection with new summary filteration
                if (Summary != null)
                {
                    // A null collection is created here, then cleared and refilled below, so it
                    // ends up holding each row once.
                    if (Summary.SummaryCollection == null)
                        Summary.SummaryCollection = new SpecialisedObservableCollection<BalanceByDateSummary>(debits);

                    Summary.SummaryCollection.RemoveRange(Summary.SummaryCollection);
                    Summary.SummaryCollection.AddRange(debits);
                    // Wrapping the refilled rows in a new collection instance makes the
                    // SummaryCollection setter receive a new object.
                    Summary.SummaryCollection = new SpecialisedObservableCollection<BalanceByDateSummary>(Summary.SummaryCollection);
                }
            }
        }

        /// <summary>
        /// Renumbers the lines from 1 in their current order, leaving no gaps after deletions.
        /// </summary>
        private void ResequenceRecordNumbers()
        {
            int recordNo = 1;
            foreach (var item in Items)
            {
                item.RecordNo = recordNo++;
            }
        }

        private void RefreshCurrencyRate()
        {
            _refreshCurrencyRate?.Invoke();
        }

        /// <summary>
        /// Re-evaluates only the Edit Date and Line Duplication commands. Commands not yet created
        /// are skipped.
        /// </summary>
        protected void RaiseMenuCommandChanges()
        {
            _editDateCommand?.RaiseCanExecuteChanged();
            _lineDuplicationCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Clears and releases the lookups, menu, summary, deleted list, commands and callback. It
        /// also calls Cleanup on the LedgerViewModel that was passed in. Once Summary is null, any
        /// later UpdateBaseBalance call does nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            if (_ledgerContextMenu != null)
            {
                _ledgerContextMenu.Clear();
                _ledgerContextMenu = null;
            }

            if (_ledgerViewModel != null)
            {
                _ledgerViewModel.Cleanup();
                _ledgerViewModel = null;
            }

            if (_summary != null)
            {
                _summary = null;
            }

            if (_deletedList != null)
            {
                _deletedList.Clear();
                _deletedList = null;
            }

            _editDateCommand = null;
            _lineDuplicationCommand = null;

            _refreshCurrencyRate = null;

            base.Cleanup();
        }

        #endregion CommandActions
    }
}

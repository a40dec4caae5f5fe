using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Diagnostics;
using System.Windows.Input;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Contracts.DtoClasses;
using System.ComponentModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using DocumentAPI = EvraTo.Framework.Common.Model.DocumentAPI;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Grid collection for the lines of one voucher. Items, SelectedItem, SelectedItems, edit mode,
    /// the delete command, cancellation tokens and the busy and dirty markers are inherited members
    /// that the methods below read and drive.
    /// </summary>
    public class GeneralLedgerAddEditCollectionViewModel : BaseEditableCollection<GeneralLedgerAddEditViewModel>, IMultiSelect<GeneralLedgerAddEditViewModel>, IConvertibleCollection
    {
        #region Properties

        /// <summary>
        /// Stored from the constructor's onDataEntryCommit argument. Most call sites invoke it
        /// directly and only RaiseCommandChanges tests it for null first, so the regular
        /// constructor needs a non-null callback.
        /// </summary>
        public Action DialogRaiseCommandChanges;

        /// <summary>
        /// Copied from the voucher header in the constructor and passed to every line this
        /// collection creates, to duplicates and to the split views.
        /// </summary>
        private string _voucherNumber;

        /// <summary>
        /// Re-read by the view because RaiseCommandChanges raises a change for it, so the add
        /// button hides while a row is in edit mode or while the collection is read-only.
        /// </summary>
        public bool ShowAddButton
        {
            get
            {
                return CanEditCollection && !IsInEditMode;
            }
        }

        /// <summary>
        /// Built once in the constructor. RefreshAttachDocumentDetailTab points it at one selected
        /// line or at nothing, and Cleanup disposes it.
        /// </summary>
        private DataEntryAdditionalDetailsViewModel _detailsView;
        public DataEntryAdditionalDetailsViewModel DetailsView
        {
            get
            {
                return _detailsView;
            }
            set { Set(() => DetailsView, ref _detailsView, value); }
        }

        /// <summary>
        /// Set only by RechargeRecovery, the grid line button, and reset to null by RechargeAction
        /// and RecoveryAction before their dialogs open. The Messenger handlers read null as a menu
        /// request for the first selected line and non-null as a request for this specific line,
        /// and they clear it after applying the result.
        /// </summary>
        private GeneralLedgerAddEditViewModel _selectedRechargeRecoveryItem;

        /// <summary>
        /// Created in the constructor. UpdateBaseBalance writes the totals and the count,
        /// UpdateSummary writes SummaryCollection, and IsBalanceByDateValid reads the per-date rows
        /// back.
        /// </summary>
        private DataEntrySummary _summary;
        public DataEntrySummary Summary
        {
            get
            {
                return _summary;
            }
            set { Set(() => Summary, ref _summary, value); }
        }

        /// <summary>
        /// True only for Reversal vouchers. It turns off date, split, recharge and recovery
        /// commands and makes IsPreviousYearOrReversal true.
        /// </summary>
        private bool _isReversal;
        /// <summary>
        /// Passed to every line created by Create. It is true only for Reversal vouchers, and
        /// duplicated lines always get false in its place.
        /// </summary>
        private bool _isEndOfMonthDateRestriction;

        /// <summary>
        /// Set once in the constructor from the voucher header. It decides which menu enum sizes
        /// and indexes _contextMenuList and which menu entries InitialiseLedgerContextMenu builds.
        /// </summary>
        private JournalType _typeOfVoucher;
        public JournalType TypeOfVoucher
        {
            get
            {
                return _typeOfVoucher;
            }
            set { Set(() => TypeOfVoucher, ref _typeOfVoucher, value); }
        }

        /// <summary>
        /// Turned on for the copy-voucher flow. EditDateAction turns it off again, and while it is
        /// on CanEditDate returns true regardless of the menu flags.
        /// </summary>
        private bool _isCallingViewCopyVoucher;
        public bool IsCallingViewCopyVoucher
        {
            get
            {
                return _isCallingViewCopyVoucher;
            }
            set
            {
                Set(() => IsCallingViewCopyVoucher, ref _isCallingViewCopyVoucher, value);
                // Every assignment of true runs the clearing and the warning scan again, even when
                // the value was already true, because the check reads the property and not whether
                // it changed.
                if (IsCallingViewCopyVoucher)
                {
                    if (Items != null && Items.Any())
                    {
                        // Reset account to clear previously assigned values
                        foreach (GeneralLedgerAddEditViewModel item in Items)
                        {
                            if (item != null && item.DebitAccount != null)
                            {
                                // Copied lines drop their saved GLTIds so they are stored as new
                                // transactions.
                                item.DebitAccount.GLTId = null;
                            }

                            if (item != null && item.CreditAccount != null)
                            {
                                item.CreditAccount.GLTId = null;
                            }
                        }

                        bool hasAccrualAccount = false;
                        foreach (GeneralLedgerAddEditViewModel item in Items)
                        {
                            if (item.DebitAccount != null)
                            {
                                // The flag is overwritten by the credit check, so a line warns
                                // only when its credit account, or its debit account alone, is an
                                // accrual account.
                                hasAccrualAccount = item.CheckAccrualAccountWarning(item.DebitAccount.AccountId, false);
                            }

                            if (item.CreditAccount != null)
                            {
                                hasAccrualAccount = item.CheckAccrualAccountWarning(item.CreditAccount.AccountId, false);
                            }

                            // The loop stops at the first line that warns, so one assignment shows
                            // the alert at most once.
                            if (hasAccrualAccount)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, "Accrual account has been used in one or more transactions!");
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set to true by Create and to false by UpdateItem, by removals and by InsertFrRecord.
        /// While it is true, CheckContextMenu leaves every menu flag false, so menu actions stay
        /// disabled while a new line is open.
        /// </summary>
        private bool _isAddnew;
        public bool IsAddnew
        {
            get
            {
                return _isAddnew;
            }
            set
            {
                Set(() => IsAddnew, ref _isAddnew, value);

                // Each assignment, even to the same value, runs a full OnChecked pass with no
                // line, which recomputes select-all, the detail tab and the context menu.
                OnChecked();
            }
        }

        /// <summary>
        /// When false, RefreshContextMenu does nothing and every menu CanExecute returns false. Its
        /// value is also handed to the details view in the constructor.
        /// </summary>
        private bool _canEditCollection;
        public bool CanEditCollection
        {
            get { return _canEditCollection; }
            set { Set(() => CanEditCollection, ref _canEditCollection, value); }
        }

        /// <summary>
        /// Set by LineDuplicateAction just before each IncrementLineCounters call and reset by that
        /// call, so only the copy numbered straight afterwards is treated as a duplicate.
        /// </summary>
        private bool _isDuplicateRecord;

        /// <summary>
        /// Replaced with a new list on every menu refresh, so the binding gets a property change
        /// rather than item changes.
        /// </summary>
        private List<MenuItem> _ledgerContextMenu;
        public List<MenuItem> LedgerContextMenu
        {
            get { return _ledgerContextMenu; }
            set { Set(() => LedgerContextMenu, ref _ledgerContextMenu, value); }
        }

        /// <summary>
        /// Indexed by casting GLTransactionMenu or ReversalOrPreviousYearTransactionMenu values,
        /// depending on the voucher type, so its length differs between the two layouts. It stays
        /// null for voucher types that neither the constructor nor CheckContextMenu handle, which
        /// is why each CanExecute tests it for null before indexing.
        /// </summary>
        private bool[] _contextMenuList;
        /// <summary>
        /// Highest line number handed out so far. Lines passed to the constructor do not move it,
        /// so it stays zero until ResetItems or IncrementLineCounters reads the maximum sort order
        /// from the grid.
        /// </summary>
        private int _lastSuccessfullyAddedRecordNumber;

        /// <summary>
        /// Stored in the constructor. Outside design mode the constructor reads its fields
        /// directly, so a company has to be supplied there.
        /// </summary>
        private AccCompanyDetail _accountingCompany;
        /// <summary>
        /// Computed once in the constructor and given to the edit date dialog as its lower date
        /// bound.
        /// </summary>
        private DateTime? _ledgerCutOffDate;

        /// <summary>
        /// Filled by RefreshItems and read by ValidateSelectedAccountCurrency, which calls Any on
        /// it, so the list has to be loaded before lines validate their currency.
        /// </summary>
        private List<Lookup> _currencyList;
        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        /// <summary>
        /// Created in the constructor for this navigation context. MarkSelectedItems fills it, and
        /// clearing select-all empties it.
        /// </summary>
        private SpecialisedObservableCollection<GeneralLedgerAddEditViewModel> _customSelectedItems;
        public SpecialisedObservableCollection<GeneralLedgerAddEditViewModel> CustomSelectedItems
        {
            get
            {
                return _customSelectedItems;
            }

            private set
            {
                Set(() => CustomSelectedItems, ref _customSelectedItems, value);
            }
        }

        /// <summary>
        /// OnChecked writes the backing field directly and raises the change without calling this
        /// setter, so a checkbox that follows line clicks does not trigger a mass select or
        /// deselect.
        /// </summary>
        private bool _isSelectAll;
        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                Set(() => IsSelectAll, ref _isSelectAll, value);

                // With no lines, only the flag is stored and neither the selection nor the menu
                // changes.
                if (Items.Any())
                {
                    if (_isSelectAll)
                    {
                        SetSelectedItems();

                        // Enable items for next year so that edit/ remove actions work on selected items.
                        Items.Where(item => !item.IsBeforeCutOff).ToList().ForEach(x => x.Enable = true);
                    }
                    else
                    {
                        // Clearing select-all empties the grid's custom selection before the lines
                        // are disabled.
                        CustomSelectedItems.Clear();

                        // Unlike selecting, clearing also sets Enable to false on lines before the
                        // cutoff, so none stay selected.
                        Items.ToList().ForEach(x => x.Enable = false);
                    }

                    // The menu flags are rebuilt from the new Enable states, so Remove and the
                    // other entries match the new selection.
                    RefreshContextMenu();
                }
            }
        }

        /// <summary>
        /// Prepares a copied voucher. It selects every line, including those before the cutoff
        /// (unlike IsSelectAll), removes recharge and recovery data and marks all lines in the grid
        /// selection. The Enable flags set here are what ApplyEditDateAction redates and what
        /// EditDateAction renumbers when the copy flag is on.
        /// </summary>
        public void SelectAllForCopy()
        {
            // For Copy Voucher : Select all items and clear values for recharge and recovery
            Items.ToList().ForEach(x =>
            {
                // Select all items to be used for bulk edit date operation
                x.Enable = true;

                // Remove recharge related fields
                x.RechargeCode = null;
                x.RechargeAccountType = null;
                // The recharge type on the entity is cleared as well as the line fields, so each
                // line needs an Entity here.
                x.Entity.RechargeType = null;

                // Remove recovery related fields
                x.HasRecoveryLines = false;
                // Recovery details become null, not an empty list. RechargeRecovery creates an
                // empty list again if the recovery dialog is later opened for the line.
                x.RecoveryDetails = null;
            });

            // Mark Selection for all items on grid
            if (Items != null && Items.Any())
            {
                // A new collection is passed, so the marked set is a snapshot of the lines at this
                // moment.
                MarkSelectedItems(new ObservableCollection<GeneralLedgerAddEditViewModel>(Items));
            }
        }

        /// <summary>
        /// False when no company is supplied. It picks between pairs of permission keys in
        /// IsJournalAlternativeRatesVisible and IsReadOnlyGridStyleForFunctionalCurrency.
        /// </summary>
        private bool _isVessel;

        /// <summary>
        /// Lines before the cutoff are left out, which matches the totalValid count OnChecked uses
        /// to decide whether every selectable line is checked.
        /// </summary>
        private void SetSelectedItems()
        {
            if (Items != null && Items.Any())
            {
                MarkSelectedItems(new ObservableCollection<GeneralLedgerAddEditViewModel>(Items.Where(item => !item.IsBeforeCutOff)));
            }
        }

        public DateTime SelectableEndDate
        {
            get 
            {
                // Latest selectable date is eighteen months from today, taken at the time it is
                // read.
                DateTime date = DateTime.Now;
                // AddMonths clamps to the last valid day, so reading the property on the 31st of
                // August gives the last day of February a year and a half later. Date then drops
                // the time of day.
                date = date.AddMonths(18);
                return date.Date; 
            }
        }

        /// <summary>
        /// Holds the entities of saved lines removed by Delete, so the removal can be persisted.
        /// Unsaved lines never appear here. Cleanup empties it and sets it to null.
        /// </summary>
        private List<GeneralLedgerVoucherDetail> _deletedList;
        public List<GeneralLedgerVoucherDetail> DeletedList
        {
            get { return _deletedList; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Outside design mode, items and voucherHeader have to be non-null because both are read
        /// without checks. The order is important: lines are hooked and added first, the voucher
        /// type then decides the menu array, and Summary must exist before the details view is
        /// built, because the details view is given the Summary object.
        /// </summary>
        public GeneralLedgerAddEditCollectionViewModel(INavigationContext context, List<GeneralLedgerAddEditViewModel> items, AccCompanyDetail accountingCompany, GeneralLedgerVoucherHeaderViewModel voucherHeader, Action onDataEntryCommit, AccCompanyCurrencyRateHelper accCompanyCurrencyRateHelper, bool canEditCollection = true, bool isConsolidated = false)
            : base(context)
        {
            // Creates the selection collection bound to this navigation context before anything
            // else can mark lines.
            if (_customSelectedItems == null)
            {
                CustomSelectedItems = new SpecialisedObservableCollection<GeneralLedgerAddEditViewModel>(context);
            }

            if (accountingCompany != null)
            {
                // Every company type other than MGT is treated as a vessel when permissions are
                // chosen.
                _isVessel = (accountingCompany.CoyCoyType == AccountingCompanyType.MGT ? false : true);
            }

            if (!IsInDesignMode)
            {
                _voucherNumber = voucherHeader.VoucherNumber;

                AccCompanyCurrencyRateHelper = accCompanyCurrencyRateHelper;

                // Each line's check callback calls OnChecked with that line, and its amount
                // callback refreshes balances, the summary and the owner. Lines added here keep
                // the record and sort numbers they arrive with.
                foreach (GeneralLedgerAddEditViewModel item in items)
                {
                    item._onChecked += OnChecked;
                    item.onAmountChanged += UpdateSummaryAndCollectionState;
                    Items.Add(item);
                }

                // The field is written directly so the select-all setter, which would select or
                // clear lines, does not run during construction.
                _isSelectAll = false;

                // Has to be set before the branches below, which pick the menu array by voucher
                // type.
                TypeOfVoucher = voucherHeader.VoucherType;

                // The stored callback is what later commits, deletions and duplications call to
                // tell the owning dialog that the state changed.
                DialogRaiseCommandChanges = onDataEntryCommit;

                // Inter-company types get no menu array here; CheckContextMenu builds one on first
                // refresh.
                if ((TypeOfVoucher == JournalType.CashPayment || TypeOfVoucher == JournalType.CashReceipt) || TypeOfVoucher == JournalType.InterVesselJournal)
                {
                    // The array length equals the number of GLTransactionMenu values, and every
                    // flag starts false until CheckContextMenu sets them from the selection.
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.GLTransactionMenu>().Count()];

                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }
                else if (TypeOfVoucher == JournalType.Reversal)
                {
                    // Reversal is the only type that turns both flags on, giving the shorter menu
                    // layout and the end-of-month restriction for new lines.
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];

                    _isReversal = true;
                    _isEndOfMonthDateRestriction = true;
                }
                else if (TypeOfVoucher == JournalType.CurrentToPreviousYearJournal)
                {
                    // The two previous-year types share the reversal menu layout but leave both
                    // flags false. IsPreviousYearVoucher, not _isReversal, is what blocks their
                    // date, split and recharge commands.
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];

                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }
                else if (TypeOfVoucher == JournalType.PreviousToCurrentYearJournal)
                {
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];

                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }

                // Set after the menu array. The same value is passed to the details view below.
                CanEditCollection = canEditCollection;

                _accountingCompany = accountingCompany;

                if (_accountingCompany.VesselManagementDetail != null)
                {
                    // Example: if the company has no cutoff date, the earliest management start is
                    // next month and the earliest purchase start was last year, the cutoff becomes
                    // the purchase start. If both are in the future, the cutoff is null.
                    var vsManageDate = _accountingCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart);
                    var vsPurchaseDate = _accountingCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart);
                    // The cutoff is the company cutoff date, or else the earliest management start
                    // if it is not in the future, or else the earliest purchase start under the
                    // same rule.
                    _ledgerCutOffDate = _accountingCompany.CoyGeneralLedgerCutoffDate ??
                        (((vsManageDate != null && vsManageDate <= DateTime.Today) ? vsManageDate : (((vsPurchaseDate != null && vsPurchaseDate <= DateTime.Today) ? vsPurchaseDate : null))));
                }
                else
                {
                    // Without vessel management details, only the company's own cutoff date is
                    // used, and it can be null.
                    _ledgerCutOffDate = _accountingCompany.CoyGeneralLedgerCutoffDate;
                }

                // These computed properties depend on the voucher type and company, which are set
                // above, so bindings are told to read them again.
                RaisePropertyChanged(() => SelectableEndDate);
                RaisePropertyChanged(() => IsSelectAll);
                RaisePropertyChanged(() => IsPreviousYearOrReversal);
                RaisePropertyChanged(() => IsInterVesselJournal);
                RaisePropertyChanged(() => IsPreviousYearVoucher);
                RaisePropertyChanged(() => IsInterCompanyJournal);

                // Every instance starts with its own empty list of removed saved lines.
                _deletedList = new List<GeneralLedgerVoucherDetail>();

                // The summary takes the company currency as its functional currency, and its
                // totals stay at their defaults until the first balance update.
                Summary = new DataEntrySummary();

                Summary.FunctionalCurrency = accountingCompany.CoyCurr;

                // Details view receives a snapshot list of the current lines, not the live
                // collection.
                DetailsView = new EvraTo.Framework.Ledger.ViewModel.Start.DataEntry.DataEntryAdditionalDetailsViewModel(NavigationContext, Summary, voucherHeader, CanEditCollection, Items.ToList(), AccountingCompanyType.VSL);
            }

            // Runs in both constructors' paths. The field is written without a change
            // notification, and Create and LineDuplicateAction pass the value to the lines they
            // create.
            _isConsolidated = isConsolidated;
        }

        #endregion

        private bool _isConsolidated;
        public bool IsConsolidated
        {
            get
            {
                return _isConsolidated;
            }
            set
            {
                Set(() => IsConsolidated, ref _isConsolidated, value);
            }
        }

        /// <summary>
        /// Design-time constructor. It builds only a default details view, with no lines, company
        /// or summary, so members that read the company, Summary or the menu array need the other
        /// constructor.
        /// </summary>
        public GeneralLedgerAddEditCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            DetailsView = new EvraTo.Framework.Ledger.ViewModel.Start.DataEntry.DataEntryAdditionalDetailsViewModel();
        }

        #region Commands

        #region Revert Rate Command

        /// <summary>
        /// Created on first read. Cleanup sets it to null, so a later read builds a new command.
        /// </summary>
        private RelayCommand<GeneralLedgerAddEditViewModel> _revertAlternativeRate;
        public RelayCommand<GeneralLedgerAddEditViewModel> RevertAlternativeRate
        {
            get
            {
                return _revertAlternativeRate ??
                       (_revertAlternativeRate = new RelayCommand<GeneralLedgerAddEditViewModel>(RevertRate, CanRevertRate));
            }
        }

        /// <summary>
        /// The line argument is ignored. Reverting depends only on whether the collection can be
        /// edited, and RevertRate performs the split and value checks.
        /// </summary>
        private bool CanRevertRate(GeneralLedgerAddEditViewModel entityWithRevertedRate)
        {
            return CanEditCollection;
        }
        #endregion

        #region Delete Transaction Command

        protected override bool CanDelete()
        {
            // Index 1 is read directly instead of through the enum; it has to match the Remove
            // position in both menu enums.
            return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[1];
        }
        #endregion

        #region Apply Alternative Rate Command

        /// <summary>
        /// Bound to the AlternativeRates menu entry and re-queried by RaiseMenuCommandChanges after
        /// each menu refresh.
        /// </summary>
        private RelayCommand _alternateRateCommand;
        public RelayCommand AlternateRateCommand
        {
            get
            {
                return _alternateRateCommand ??
                       (_alternateRateCommand = new RelayCommand(ApplyAlternateRateAction, CanAlternateRateApply));
            }
        }

        /// <summary>
        /// CheckContextMenu sets the AlternativeRates flag for one selected line, or for several
        /// selected lines when none of them is a split line.
        /// </summary>
        private bool CanAlternateRateApply()
        {
            return CanEditCollection && _contextMenuList != null && _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] && !IsInEditMode;
        }

        #endregion

        #region Edit Date Command

        /// <summary>
        /// Opens the bulk date dialog. Its CanExecute is queried again after every redating through
        /// RaiseMenuCommandChanges.
        /// </summary>
        private RelayCommand _editDateCommand;
        public RelayCommand EditDateCommand
        {
            get
            {
                return _editDateCommand ??
                       (_editDateCommand = new RelayCommand(EditDateAction, CanEditDate));
            }
        }

        private bool CanEditDate()
        {
            // During copy voucher, date editing is allowed whatever the menu state, so the copied
            // lines can be redated as a whole.
            return (!_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.EditDate]) || IsCallingViewCopyVoucher;
        }
        #endregion

        #region Edit Split Command

        /// <summary>
        /// Opens the split view for an existing split group. EditSpitAction checks CanEditSplit
        /// again before doing anything.
        /// </summary>
        private RelayCommand _editSplitCommand;
        public RelayCommand EditSplitCommand
        {
            get
            {
                return _editSplitCommand ??
                       (_editSplitCommand = new RelayCommand(EditSpitAction, CanEditSplit));
            }
        }

        private bool CanEditSplit()
        {
            // At least one selected line must be a split line, marked "S" after trimming, for
            // EditSplit to run.
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.EditSplit] &&
                   Items != null && Items.Any(x => x.Enable && !String.IsNullOrWhiteSpace(x.LinkedLineType) &&
                   x.LinkedLineType.Trim() == "S");
        }

        #endregion

        #region Line Duplicate Command

        /// <summary>
        /// Copies the selected lines to the end of the grid through LineDuplicateAction.
        /// </summary>
        private RelayCommand _lineDuplicationCommand;
        public RelayCommand LineDuplicationCommand
        {
            get
            {
                return _lineDuplicationCommand ??
                       (_lineDuplicationCommand = new RelayCommand(LineDuplicateAction, CanLineDuplicate));
            }
        }

        private bool CanLineDuplicate()
        {
            // Reversal and previous-year vouchers use the shorter menu enum, so the index must
            // come from that enum or it would point at the wrong flag.
            if (IsPreviousYearOrReversal)
            {            
                return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication];
            }
            return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication];
        }


        #endregion

        #region Recharge Command

        /// <summary>
        /// Opens the recharge dialog for the first selected line.
        /// </summary>
        private RelayCommand _rechargeCommand;
        public RelayCommand RechargeCommand
        {
            get
            {
                return _rechargeCommand ??
                       (_rechargeCommand = new RelayCommand(RechargeAction, CanRecharge));
            }
        }

        private bool CanRecharge()
        {
            // Recharge needs a first selected line with no recovery lines that either already has
            // both recharge fields set or is allowed to be recharged.
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge] &&
                   SelectedItems != null && SelectedItems.Any() &&
                   SelectedItems.FirstOrDefault() != null && !SelectedItems.FirstOrDefault().HasRecoveryLines &&
                   ((!String.IsNullOrEmpty(SelectedItems.FirstOrDefault().RechargeCode) && (!String.IsNullOrEmpty(SelectedItems.FirstOrDefault().RechargeAccountType))) ||
                   SelectedItems.FirstOrDefault().IsRechargeEnable);
        }

        /// <summary>
        /// Reads a global setting. It decides whether Recharge appears in the menu and whether
        /// CheckContextMenu keeps the Recharge flag.
        /// </summary>
        public bool IsRechargeCommandVisible()
        {
            return VMService.ModuleService.GlobalSettings.AccEntityRecharges;
        }

        /// <summary>
        /// Recharge appears only when the global switch is on, the voucher is neither a reversal
        /// nor a previous-year voucher, the company type is MGT and the user holds a specific
        /// Ledger permission key.
        /// </summary>
        public bool IsRechargeVisible
        {
            get
            {
                return IsRechargeCommandVisible() && !_isReversal && !IsPreviousYearVoucher && _accountingCompany != null && _accountingCompany.CoyCoyType == AccountingCompanyType.MGT && VMService.ModuleService.GetSecurityKey("Ledger", "1C472767-12FA-4B96-B410-5CBAD604F68A").Permission;
            }
        }

        /// <summary>
        /// Resetting the grid-line target first makes SetRechargeParameters apply the answer to the
        /// first selected line. The dialog opens with that line's current code and type so it can
        /// show an existing recharge.
        /// </summary>
        private void RechargeAction()
        {
            _selectedRechargeRecoveryItem = null;
            if (SelectedItems != null && SelectedItems.Any())
            {
                // The dialog answers through Messenger on this context's ID; the handler
                // unregisters itself on the first message.
                Messenger.Default.Register<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);
                // Registering before the dialog opens means a reply sent while the dialog is still
                // being opened is not missed.
                VMService.ModuleNavigationService.Common.AddEditRechargeLinesDialogView(NavigationContext, SelectedItems.FirstOrDefault().RechargeCode, SelectedItems.FirstOrDefault().RechargeAccountType, true, _accountingCompany.Company.CmpId);
            }
        }

        #endregion

        #region Recovery Command

        private RelayCommand _recoveryCommand;
        public RelayCommand RecoveryCommand
        {
            get
            {
                return _recoveryCommand ??
                       (_recoveryCommand = new RelayCommand(RecoveryAction, CanRecovery));
            }
        }

        private bool CanRecovery()
        {
            // Recovery is blocked once a recharge code or type is set; recharge and recovery are
            // exclusive on a line.
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery] &&
                SelectedItems != null && SelectedItems.Any() &&
                (string.IsNullOrEmpty(SelectedItems.FirstOrDefault().RechargeCode) && string.IsNullOrEmpty(SelectedItems.FirstOrDefault().RechargeAccountType)) &&
                (SelectedItems.FirstOrDefault().HasRecoveryLines || SelectedItems.FirstOrDefault().IsRecoveryEnable);
        }

        public bool IsRecoveryCommandVisible()
        {
            // Always false, so Recovery never appears in the menu and its flag is always cleared
            // in CheckContextMenu.
            return false;
        }

        /// <summary>
        /// Uses the same conditions as IsRechargeVisible, with the recovery switch checked first.
        /// </summary>
        public bool IsRecoveryVisible
        {
            get
            {
                return IsRecoveryCommandVisible() && !_isReversal && !IsPreviousYearVoucher && _accountingCompany != null && _accountingCompany.CoyCoyType == AccountingCompanyType.MGT && VMService.ModuleService.GetSecurityKey("Ledger", "1C472767-12FA-4B96-B410-5CBAD604F68A").Permission;
            }
        }

        #endregion

        #region Split Command

        /// <summary>
        /// Starts a new split from the selected lines through SplitAction.
        /// </summary>
        private RelayCommand _splitActionCommand;
        public RelayCommand SplitActionCommand
        {
            get
            {
                return _splitActionCommand ??
                       (_splitActionCommand = new RelayCommand(SplitAction, CanSplit));
            }
        }

        /// <summary>
        /// CheckContextMenu sets the Split flag only for a single selected line that has both
        /// accounts and is not already a split line.
        /// </summary>
        private bool CanSplit()
        {
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.Split];
        }

        #endregion

        #region View Document Command

        /// <summary>
        /// Has no CanExecute, so the grid button is always enabled. ViewDocumentAction itself
        /// checks whether a document is attached.
        /// </summary>
        private RelayCommand<GeneralLedgerAddEditViewModel> _viewDocumentCommand;
        public RelayCommand<GeneralLedgerAddEditViewModel> ViewDocumentCommand
        {
            get
            {
                return _viewDocumentCommand ??
                       (_viewDocumentCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(ViewDocumentAction));
            }
        }
        
        #endregion

        #region Open Recharge Recovery Command

        /// <summary>
        /// Grid line button with no CanExecute. RechargeRecovery decides whether to open the
        /// recharge or the recovery dialog.
        /// </summary>
        private RelayCommand<GeneralLedgerAddEditViewModel> _openRechargeRecoveryCommand;
        public RelayCommand<GeneralLedgerAddEditViewModel> OpenRechargeRecoveryCommand
        {
            get
            {
                return _openRechargeRecoveryCommand ??
                       (_openRechargeRecoveryCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(RechargeRecovery));
            }
        }

        #endregion

        #endregion

        #region METHODS

        /// <summary>
        /// Builds one alternative-rate entry per foreign currency among the selected lines, fetches
        /// the historical and current rates, then opens the alternative-rates dialog with the
        /// selected lines. Every selected foreign-currency line needs a transaction date, because
        /// TransactionDate.Value is read for each currency's first line.
        /// </summary>
        private async void ApplyAlternateRateAction()
        {
            #region CURRENCY CHECK

            List<AmountConversionDetail> curRateRequest = new List<AmountConversionDetail>();

            // Check whether functional currency is being used. Alternate rate applies only for alternate currency
            if (Items.Where(x => x.Enable && x.CurrencyId != _accountingCompany.CoyCurr).Any())
            {
                // Holds at most one entry per currency name, so mixed dates within a currency use
                // the first selected line's date.
                List<AlternativeRates> alternatives = new List<AlternativeRates>();

                foreach (GeneralLedgerAddEditViewModel item in Items)
                {
                    if (item.Enable)
                    {
                        // One entry per currency; the first selected line of each currency
                        // provides the transaction date used for the rate lookup.
                        if (!alternatives.Where(x => x.CurrencyName == item.CurrencyId).Any() && item.CurrencyId != _accountingCompany.CoyCurr)
                        {
                            // An existing alternative rate is passed as a string so the dialog can
                            // show it prefilled.
                            if (item.AlternateRate == null)
                            {
                                alternatives.Add(new AlternativeRates { TransactionDate = item.TransactionDate, CurrencyName = item.CurrencyId });
                            }
                            else
                            {
                                alternatives.Add(new AlternativeRates { TransactionDate = item.TransactionDate, CurrencyName = item.CurrencyId, ConversionRateString = item.AlternateRate == null ? null : item.AlternateRate.ToString() });
                            }

                            // Each currency asks for two rates, one at its transaction date and
                            // one at today, so the dialog can show both.
                            curRateRequest.Add(new AmountConversionDetail
                            {
                                FromCurrency = item.CurrencyId,
                                ConversionDate = item.TransactionDate.Value
                            });

                            curRateRequest.Add(new AmountConversionDetail
                            {
                                FromCurrency = item.CurrencyId,
                                ConversionDate = DateTime.Today
                            });
                        }
                    }
                }

                // The busy marker covers all the rate calls that follow.
                AddIsBusy();

                CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    // Requests are grouped by date, giving one service call per distinct date with
                    // all currencies for that date.
                    foreach (IGrouping<DateTime, AmountConversionDetail> item in curRateRequest.Distinct().GroupBy(x => x.ConversionDate).ToList())
                    {
                        // Example: EUR and USD lines dated on the same earlier day give two calls,
                        // one for that day with EUR and USD and one for today with the same two
                        // currencies.
                        var result = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(item.ToList().Select(j => j.FromCurrency).ToList(), item.Key.Date, token);
                        if (result != null)
                        {
                            // FirstOrDefault returns null when the service has no rate for a
                            // currency, and that currency's rate then converts to zero.
                            item.ToList().ForEach(x => x.ConversionRate = Convert.ToDecimal(result.Where(dbRates => dbRates.CurId == x.FromCurrency).FirstOrDefault()?.CrhRate));
                        }
                    }
                }
                catch (OperationCanceledException) { }

                // The busy flag is cleared even after a cancellation, because the catch swallows
                // OperationCanceledException.
                RemoveIsBusy();

                alternatives.ForEach(x =>
                {
                    // Both lookups match on date only, so a transaction dated today reads the same
                    // rate for both fields.
                    x.CurrentRate = Convert.ToDecimal(curRateRequest.Where(dbRates => dbRates.FromCurrency == x.CurrencyName && dbRates.ConversionDate.Date == DateTime.Today.Date).FirstOrDefault().ConversionRate);
                    // A matching request exists for every entry, because each entry was added
                    // together with its two requests, so FirstOrDefault finds one.
                    x.TransactionDateRate = Convert.ToDecimal(curRateRequest.Where(dbRates => dbRates.FromCurrency == x.CurrencyName && dbRates.ConversionDate.Date == x.TransactionDate.Value.Date).FirstOrDefault().ConversionRate);
                });

                // The dialog receives only the selected lines and calls
                // UpdateSummaryAndCollectionState back, so balances and the summary follow the
                // rates it applies.
                VMService.ModuleNavigationService.Ledger.LedgerEntryAlternativeRatesView(NavigationContext, Items.Where(x => x.Enable).ToList(), alternatives, UpdateSummaryAndCollectionState);
            }
            else
            {
                // Reached when every selected line is in the functional currency, or when no line
                // is selected. Nothing is fetched and no dialog opens.
                VMService.DialogService.AlertOnUI(MessageType.Information, Messages.CanNotApplyAlternativeRatesMessage);
            }
            #endregion
        }

        
        /// <summary>
        /// The order matters: the balance totals and the per-date rows are brought up to date
        /// before the owner is notified, so the owner reads the new values. Lines call this when
        /// their amount changes, and so do the alternative-rates dialog, UpdateItem and
        /// ValidateItem.
        /// </summary>
        private void UpdateSummaryAndCollectionState()
        {
            UpdateBaseBalance();
            UpdateSummary();
            DialogRaiseCommandChanges();
        }

        protected override void ExecuteDelete()
        {
            // If any line in the voucher is before the cutoff, deletion is refused entirely, not
            // only for those lines.
            if (Items.Where(x => x.IsBeforeCutOff).Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, Messages.CannotDeleteEntriesMessage);
                return;
            }
            else
            {
                var itemsToDelete = new List<GeneralLedgerAddEditViewModel>();

                itemsToDelete = Items.Where(x => x.Enable).ToList();
                // With no line selected, nothing is removed and no refresh runs.
                if (itemsToDelete.Count > 0)
                {                    
                    var tempDeleteItems = new List<GeneralLedgerAddEditViewModel>();
                    foreach (var item in Items.Where(x => x.Enable).ToList())
                    {
                        tempDeleteItems.Add(item);
                    }
                    Delete(tempDeleteItems);
                }
            }
        }

        /// <summary>
        /// Creates a deleted item list to be handled in execution.
        /// Typically, a new record when deleted is not added to a list. 
        /// But an existing record is added to the list.
        /// </summary>
        /// <param name="itemsToDelete">Either selected item(s) or a single item to be deleted. Also updates the voucher to recalculate the debit and credit balance</param>
        
        public void Delete(List<GeneralLedgerAddEditViewModel> itemsToDelete)
        {
            foreach (GeneralLedgerAddEditViewModel item in itemsToDelete)
            {
                // Lines without an Entity are skipped and stay in the grid.
                if (item != null && item.Entity != null)
                {
                    // Lines that were already saved have a GLTId. Their account ids are cleared
                    // and the entity goes to DeletedList so the removal can be persisted, while
                    // unsaved lines are simply dropped.
                    if (item.DebitAccount != null && item.DebitAccount.GLTId != null)
                    {
                        item.DebitAccount.AccountId = null;
                    }

                    if (item.CreditAccount != null && item.CreditAccount.GLTId != null)
                    {
                        item.CreditAccount.AccountId = null;
                    }

                    // This test reads the GLTIds, which the steps above leave untouched, so
                    // clearing the account ids does not change which lines count as saved.
                    if ((item.CreditAccount != null && item.CreditAccount.GLTId != null) || (item.DebitAccount != null && item.DebitAccount.GLTId != null))
                    {
                        _deletedList.Add(item.Entity);
                    }

                    // When Remove raises a Remove collection change, OnCollectionChanged also
                    // clears IsAddnew and refreshes the summary, balances and commands for each
                    // removed line.
                    Remove(item);
                }

                // The summary is rebuilt after each removal; balances, menu state and the dialog
                // notification run once after the loop.
                UpdateSummary();
            }

            // The removed lines were the selected ones, so select-all, the detail tab and the menu
            // are recomputed for what is left.
            OnChecked();
            UpdateBaseBalance();

            DialogRaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Opens the date dialog with the ledger cutoff as its lower bound and ApplyEditDateAction
        /// as the callback. The menu value tells the dialog whether this is a copy-voucher redating
        /// or an ordinary bulk date edit.
        /// </summary>
        private void EditDateAction()
        {
            VMService.ModuleNavigationService.Ledger.LedgerEntryEditDateView(NavigationContext, _ledgerCutOffDate, ApplyEditDateAction, IsCallingViewCopyVoucher ? Enumerations.MainGridMenu.CopyVoucher : Enumerations.MainGridMenu.EditDate, false);

            // After copying, selected lines are renumbered from 1 in their current order so the
            // copy starts with a compact sequence.
            if (IsCallingViewCopyVoucher)
            {
                int sortOrder = 1;
                // Example: selected lines with sort orders 3, 5 and 9 become 1, 2 and 3, while
                // lines that are not selected keep their numbers.
                foreach (GeneralLedgerAddEditViewModel item in Items.Where(x => x.Enable).OrderBy(x => x.SortOrderNumber))
                {
                    item.SortOrderNumber = sortOrder++;
                }
            }

            // Cleared after each call, so the copy-voucher date path runs only once per copy.
            IsCallingViewCopyVoucher = false;
        }

        /// <summary>
        /// Called back by the date dialog with the chosen date and applied to every selected line.
        /// </summary>
        private void ApplyEditDateAction(DateTime newDate)
        {
            foreach (GeneralLedgerAddEditViewModel item in Items.Where(x => x.Enable))
            {
                item.TransactionDate = newDate;
                // Redating breaks any split link; the lines become independent single
                // transactions.
                item.IsSplitType = false;
                item.LinkedLine = null;
                item.LinkedLineType = null;
            }

            // Split state has just changed, so EditSplit, Split and the other menu commands are
            // queried again.
            RaiseMenuCommandChanges();
        }

        /// <summary>
        /// Edits the split group of the selected lines. It fetches the stored split header when the
        /// parent line has none in memory, then opens the split view in edit mode, or starts a new
        /// split if no header can be found.
        /// </summary>
        private async void EditSpitAction()
        {
            if (CanEditSplit())
            {
                // As with deletion, a single line before the cutoff anywhere in the voucher blocks
                // split editing for all lines.
                if (Items.Where(x => x.IsBeforeCutOff).Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, Messages.CannotEditSplitMessage);
                    return;
                }
                if (Items.Any(x => x.Enable && x.LinkedLineType.Trim() == "S"))
                {
                    // The split parent is the "S" line with no LinkedLine; a null here makes the
                    // following SplitDetail read throw.
                    GeneralLedgerAddEditViewModel splitParentTransaction = Items.Where(x => x.Enable)
                                                                .Where(x => x.LinkedLineType.Trim() == "S" &&
                                                                            String.IsNullOrWhiteSpace(x.LinkedLine))
                                                                .FirstOrDefault();

                    // Split details missing from memory are fetched from the server using the
                    // parent's debit GLTId before the split view opens.
                    if (splitParentTransaction.SplitDetail == null ||
                        (splitParentTransaction.SplitDetail != null && String.IsNullOrWhiteSpace(splitParentTransaction.SplitDetail.GLTId)))
                    {
                        // GetSplitHeaderForSelectedItem looks the header up by the parent's debit
                        // GLTId and returns null when that id is missing.
                        GeneralLedgerSplitDetail splitHeaderEntity = await GetSplitHeaderForSelectedItem(splitParentTransaction);

                        if (splitHeaderEntity != null)
                        {
                            // The server's split type, calculation method and date range are
                            // wrapped in a detail view model. Its start and end dates are read
                            // with Value, so both have to be present.
                            splitParentTransaction.SplitDetail = new GeneralLedgerTransactionSplitDetailsViewModel(new DataServices.Shared.Contracts.Accounts.GeneralLedgerTransactionSplitDetails
                            {
                                GLTId = splitHeaderEntity.GltId,
                                SplitType = splitHeaderEntity.GsdType,
                                CalculationMethod = splitHeaderEntity.GsdCalcMethod,
                                StartDate = splitHeaderEntity.GsdStartDate.Value,
                                EndDate = splitHeaderEntity.GsdEndDate.Value
                            }, NavigationContext);
                        }
                    }

                    if (splitParentTransaction.SplitDetail != null)
                    {
                        // Passes the existing split detail so the split view edits the stored
                        // split instead of starting a new one.
                        VMService.ModuleNavigationService.Ledger.LedgerEntrySplitView(NavigationContext, this, _accountingCompany, _voucherNumber, splitParentTransaction.SplitDetail);
                    }
                    else
                    {
                        // With no stored split detail, a fresh split is started instead.
                        SplitActionCommand.Execute(true);
                    }
                }
            }
        }

        /// <summary>
        /// Copies each selected line to the end of the grid, gives it a new number and refreshes
        /// the totals after each copy. A busy indicator message for this context is sent before and
        /// after the copies.
        /// </summary>
        private void LineDuplicateAction()
        {
            // Duplication runs only if every selected line passes validation; otherwise nothing is
            // copied.
            if (Items.Where(x => x.Enable).All(x => x.Validate()))
            {
                Messenger.Default.Send(new LedgerCloudDocumentWrapper()
                {
                    ContextId = NavigationContext != null ? NavigationContext.ID : string.Empty,
                    MarkIsBusy = true
                }, "LineLevelDocumentBusyIndicator");

                // The selection is copied to a list first because InsertItem adds to Items during
                // the loop.
                foreach (GeneralLedgerAddEditViewModel item in Items.Where(x => x.Enable).ToList())
                {
                    // Each copy is wired to the same callbacks as a line from Create, but always
                    // with the end-of-month restriction off.
                    GeneralLedgerAddEditViewModel duplicateRecord = new GeneralLedgerAddEditViewModel(NavigationContext, _accountingCompany, _voucherNumber, TypeOfVoucher, OnChecked, UpdateSummaryAndCollectionState, ValidateSelectedAccountCurrency, false,
                        null, AccCompanyCurrencyRateHelper, isConsolidated: IsConsolidated);

                    duplicateRecord.CopyTransaction(item);

                    _isDuplicateRecord = true;
                    IncrementLineCounters(duplicateRecord);

                    // Copies are added at the end, so new numbers follow the current maximum.
                    InsertItem(Items.Count(), duplicateRecord);

                    // Totals are refreshed after every copy instead of once at the end.
                    UpdateSummary();
                    UpdateBaseBalance();
                }

                DialogRaiseCommandChanges();

                // New lines change the select-all count and the menu, so both are recomputed once
                // after all copies are in.
                OnChecked();

                Messenger.Default.Send(new LedgerCloudDocumentWrapper()
                {
                    ContextId = NavigationContext != null ? NavigationContext.ID : string.Empty,
                    MarkIsBusy = false
                }, "LineLevelDocumentBusyIndicator");
            }
        }

        #region BASE COLLECTION VIEWMODEL METHODS

        /// <summary>
        /// Uses the counter as it stands, without reading the grid maximum first, so the counter
        /// has to be up to date already.
        /// </summary>
        private void AssignSortOrderNumber(GeneralLedgerAddEditViewModel item)
        {
            // Prefix increment, so the first line added to an empty counter receives 1 as both
            // sort order and record number.
            item.SortOrderNumber = item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;
        }

        /// <summary>
        /// Brings balances and the summary up to date, then sets the numbering counter to the
        /// highest sort order. Example: sort orders 1, 2 and 4.3 leave the counter at 4, so the
        /// next numbered line gets 5.
        /// </summary>
        protected override void ResetItems()
        {
            UpdateBaseBalance();
            UpdateSummary();
            if (Items.Any())
            {
                // Sort order numbers are nullable and may be fractional; missing values count as
                // zero and the cast truncates the maximum.
                _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber ?? 0);
            }
        }

        /// <summary>
        /// Nullifies the payload for the associated items and selected item
        /// </summary>
        public override void Reset()
        {
            // Only recalculates the balances and the summary and sets the counter again; lines and
            // selection stay in place.
            ResetItems();
        }

        /// <summary>
        /// This is an async method that
        /// fetches list of dependent items in the collection. This can be
        /// lookups / json data and so on.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            // Only the currency lookup is refreshed. A cancelled load leaves CurrencyList null.
            CurrencyList = await GetCurrencies(token); 
        }

        /// <summary>
        /// Remove based on index
        /// </summary>
        /// <param name="index"></param>
        protected override void RemoveItem(int index)
        {
            // Plain pass-through to the base removal, which raises the Remove change that
            // OnCollectionChanged handles.
            base.RemoveItem(index);
        }

        /// <summary>
        /// Adds a new items for collection when required
        /// Any default values to be set can be set here.
        /// </summary>
        /// <returns></returns>
        public override object Create()
        {
            // Turning IsAddnew on runs OnChecked, which leaves every menu flag off while the new
            // line is open.
            IsAddnew = true;

            // The new line gets the line-check, amount and currency-validation callbacks, the
            // voucher type and the end-of-month restriction. It is returned but not added to Items
            // here.
            SelectedItem = new GeneralLedgerAddEditViewModel(NavigationContext, _accountingCompany, _voucherNumber, TypeOfVoucher, OnChecked, UpdateSummaryAndCollectionState, ValidateSelectedAccountCurrency, _isEndOfMonthDateRestriction, null, AccCompanyCurrencyRateHelper, isConsolidated: IsConsolidated);

            if ((Items != null) && (Items.Any()))
            {
                // New lines take date, remarks and reference from the line with the highest record
                // number, which is the most recently numbered line.
                GeneralLedgerAddEditViewModel lastItem = Items.Where(x => x.RecordNumber == Items.Where(z => z.RecordNumber != null).Max(y => y.RecordNumber.Value)).FirstOrDefault();

                if (lastItem != null)
                {
                    if (SelectedItem != null)
                    {
                        // The new line copies date, remarks and reference from the last numbered
                        // line, so consecutive entries for the same day need no retyping.
                        SelectedItem.TransactionDate = lastItem.TransactionDate;
                        SelectedItem.Remarks = lastItem.Remarks;
                        SelectedItem.Reference = lastItem.Reference;
                    }
                }
            }
            else
            {
                if (SelectedItem != null)
                {
                    // For reversal and purchased-vessel opening balance vouchers, the first line
                    // starts without a date.
                    bool refresh = (TypeOfVoucher == JournalType.Reversal || TypeOfVoucher == JournalType.PurchasedVesselOpeningBalance);

                    if (refresh)
                    {
                        // For other voucher types, the first line keeps whatever date its own
                        // constructor gave it.
                        SelectedItem.TransactionDate = null;
                    }

                    SelectedItem.Remarks = null;
                    SelectedItem.Reference = null;
                }
            }

            // The owner is told at once that a new line is open, so its commands can react before
            // the line is committed.
            DialogRaiseCommandChanges();

            // The same object is also left in SelectedItem. InsertFrRecord relies on that return
            // value to fill the line and insert it.
            return SelectedItem;
        }
        #endregion
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Summary updates only on a pure removal; a Remove event that carries new items is
                // not treated as a deletion.
                if (e.NewItems == null || (e.NewItems != null && !(e.NewItems.Count > 0)))
                {
                    // Clearing IsAddnew runs OnChecked first, so the menu and detail tab are
                    // recomputed before the totals below.
                    IsAddnew = false;

                    UpdateSummary();

                    UpdateBaseBalance();

                    RaiseCommandChanges();
                }
            }
            // Every collection change, not only removals, reaches the base handler after the local
            // handling.
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Handles the commit of a new or edited line. IsAddnew is cleared (running OnChecked with
        /// no line), the line is numbered, OnChecked runs again with the line so its split group
        /// and detail tab follow it, auxiliary details are stored, and finally totals and the owner
        /// are updated.
        /// </summary>
        protected override void UpdateItem(GeneralLedgerAddEditViewModel item)
        {
            IsAddnew = false;
            IncrementLineCounters(item);
            OnChecked(item);
            // Auxiliary details are copied into the entity on commit, and the lookups snapshot
            // them so a later cancel can restore this state.
            item.Entity.DebitAccount.Auxiliary = item.DebitAccount.Auxiliary.Entity;
            if (item.DebitAuxiliaryLookups != null)
            {
                item.DebitAuxiliaryLookups.CloneAuxiliary();
            }
            // The entity's debit and credit accounts and both auxiliary objects on the line have
            // to exist, because both sides are copied without checks.
            item.Entity.CreditAccount.Auxiliary = item.CreditAccount.Auxiliary.Entity;
            if (item.CreditAuxiliaryLookups != null)
            {
                item.CreditAuxiliaryLookups.CloneAuxiliary();
            }
            UpdateSummaryAndCollectionState();
        }

        #region RevertValues
        /// <summary>
        /// Accounts are reverted before the base restores the remaining old values, so account
        /// lookups and auxiliary data go back together with the other fields.
        /// </summary>
        protected override void Cancel(GeneralLedgerAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            RevertAccounts(item, oldValues);
            base.Cancel(item, oldValues);
        }

        protected override bool ValidateItem(GeneralLedgerAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            // Line-level validation runs first; the attachment check and the totals refresh happen
            // only for a valid line.
            bool isvalid = item.Validate();
            // A valid line whose account change would orphan an attached document returns false
            // and waits for the user's answer. No answers revert the accounts; otherwise the
            // attachment flag is cleared on whichever side lost its account.
            if (isvalid && (item.DebitAccount.CanAskConfirmationForAccountRemovalHavingAttachment || item.CreditAccount.CanAskConfirmationForAccountRemovalHavingAttachment))
            {
                VMService.DialogService.Confirm("A document has been attached for this account. Do you want to continue by removing the document alongwith the account?", (res) =>
                {
                    if (res.HasValue && !res.Value)
                    {
                        // Revert account and attachment details
                        RevertAccounts(item, oldValues);
                    }
                    else
                    {
                        // Remove document details
                        if (item.DebitAccount.AccountId == null)
                        {
                            // The credit test sits in an else branch, so when both sides lost
                            // their accounts only the debit attachment flag is cleared.
                            item.DebitAccount.IsDocumentAttached = false;
                        }
                        else if (item.CreditAccount.AccountId == null)
                        {
                            item.CreditAccount.IsDocumentAttached = false;
                        }
                    }
                });
                // False is returned at once. The user's answer arrives later in the callback and
                // does not change this result.
                return false;
            }
            else
            {
                if (isvalid)
                {
                    // A valid edit with no attachment conflict refreshes balances, the summary and
                    // the owner straight away.
                    UpdateSummaryAndCollectionState();
                }
                return isvalid;
            }
        }

        private void RevertAccounts(GeneralLedgerAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            // oldValues must contain both account-id keys, or the indexer throws.
            string originalAccountId = (string)oldValues["DebitAccountId"];

            // A null original id means the side had no account before the edit, so nothing is
            // restored and an account chosen during the edit stays.
            if (originalAccountId != null && item.DebitAccount != null && item.DebitAccountLookup != null)
            {
                if (String.Equals(originalAccountId, item.DebitAccount.AccountId))
                {
                    // Reverting to the same account flags the auxiliary values for restore instead
                    // of a reset.
                    item.IsDebitAuxValuesRevert = true;
                }
                item.DebitAccount.AccountId = originalAccountId;
                if (item.DebitAuxiliaryLookups != null)
                {
                    // RestoreAuxiliary brings the lookups back to the snapshot taken by
                    // CloneAuxiliary when the line was committed. The line then gets a clone of
                    // the restored auxiliary entity, so later edits do not change the snapshot.
                    item.DebitAuxiliaryLookups.RestoreAuxiliary();

                    DataServices.Shared.Contracts.Accounts.AuxiliaryDetail originalDebitAuxiliary = item.DebitAuxiliaryLookups.Entity.Auxiliary;

                    if (item.DebitAccount.Auxiliary != null && originalDebitAuxiliary != null)
                    {
                        item.DebitAccount.Auxiliary.Entity = originalDebitAuxiliary.Clone();
                    }
                }
                // The lookup's selection is rebuilt so the grid shows the original account. The
                // account's CurrencyType text has to be a valid ChartDetailCurrencyType name, or
                // Enum.Parse throws.
                item.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse()
                {
                    AccountId = originalAccountId,
                    ChartHeaderId = _accountingCompany.ChhId,
                    ChartCurrencyType = (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), item.DebitAccount.CurrencyType),
                    ChartCurrencyId = item.CurrencyId
                }, NavigationContext);
            }

            // The credit side follows the same steps with its own key and flag.
            originalAccountId = (string)oldValues["CreditAccountId"];

            if (originalAccountId != null && item.CreditAccount != null && item.CreditAccountLookup != null)
            {
                if (String.Equals(originalAccountId, item.CreditAccount.AccountId))
                {
                    item.IsCreditAuxValuesRevert = true;
                }
                item.CreditAccount.AccountId = originalAccountId;
                if (item.CreditAuxiliaryLookups != null)
                {
                    item.CreditAuxiliaryLookups.RestoreAuxiliary();

                    DataServices.Shared.Contracts.Accounts.AuxiliaryDetail originalCreditAuxiliary = item.CreditAuxiliaryLookups.Entity.Auxiliary;
                    if (item.CreditAccount.Auxiliary != null && originalCreditAuxiliary != null)
                    {
                        item.CreditAccount.Auxiliary.Entity = originalCreditAuxiliary.Clone();
                    }

                    // On the credit side the lookup selection is rebuilt only when credit
                    // auxiliary lookups exist, whereas the debit side rebuilds it whenever the
                    // lookup exists.
                    item.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse()
                    {
                        AccountId = originalAccountId,
                        ChartHeaderId = _accountingCompany.ChhId,
                        ChartCurrencyType = (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), item.CreditAccount.CurrencyType),
                        ChartCurrencyId = item.CurrencyId
                    }, NavigationContext);
                }
            }
        }
        #endregion

        private void IncrementLineCounters(GeneralLedgerAddEditViewModel item)
        {
            if (_isDuplicateRecord)
            {
                // A duplicate always takes the next number after the highest sort order in the
                // grid, even when the source line already had a record number. Example: sort
                // orders 1, 2 and 5 give the copy 6.
                _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber ?? 0);
                item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;
                item.SortOrderNumber = _lastSuccessfullyAddedRecordNumber;
                // The duplicate flag is used up by one call, so LineDuplicateAction must set it
                // again before numbering each copy.
                _isDuplicateRecord = false;
            }
            else if (!_isDuplicateRecord && !item.IsSplitType)
            {
                // A plain line that already has a record number keeps it, so committing an edit
                // does not renumber. A new line in a grid whose highest sort order is 7 gets 8.
                // Split lines are never numbered here.
                if (!item.RecordNumber.HasValue)
                {
                    _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber ?? 0);
                    item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;
                    item.SortOrderNumber = _lastSuccessfullyAddedRecordNumber;
                }
            }

            if (item != null)
            {
                // The notification names LineNumber but is raised by the collection, not by the
                // line.
                RaisePropertyChanged(() => item.LineNumber);
            }
        }

        /// <summary>
        /// Text shown by the inherited delete confirmation before ExecuteDelete runs.
        /// </summary>
        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item(s)?";
        }

        /// <summary>
        /// Turns one funds-received record into a committed voucher line. The line comes from
        /// Create, so it briefly carries the last line's date, remarks and reference before they
        /// are overwritten below, and the caller's dirty/clean callback is stored on it.
        /// </summary>
        public void InsertFrRecord(Framework.Common.Model.Finance.FRDetailsForVocuherResponse response, Action dirtyclean)
        {
            var item = Create() as GeneralLedgerAddEditViewModel;

            item.Cleandirty = dirtyclean;
            // Both response accounts get this company's chart header before they are wrapped,
            // whichever side each one ends up on.
            response.CreditAccount.ChartHeaderId = _accountingCompany.ChhId;
            response.DebitAccount.ChartHeaderId = _accountingCompany.ChhId;

            // A negative amount swaps the debit and credit accounts of the funds-received line.
            item.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(response.Amount < 0 ? response.DebitAccount : response.CreditAccount, NavigationContext);
            item.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(response.Amount < 0 ? response.CreditAccount : response.DebitAccount, NavigationContext);
            // DateTime.Now keeps the time of day. UpdateSummary groups by the date part, so the
            // time does not create a separate summary row.
            item.TransactionDate = DateTime.Now;
            item.Reference = response.RefNumber;
            // The debit account's currency is used when it has one; otherwise the response
            // currency is used.
            item.CurrencyId = String.IsNullOrWhiteSpace(response.DebitAccount.ChartCurrencyId) ? response.Currency : response.DebitAccount.ChartCurrencyId;
            item.Amount = response.Amount;
            item.Remarks = "Funds Received " + response.FundRequestDate.ToString("MMM") + " " + response.FundRequestDate.Year.ToString();
            // Sort order is set to zero first so IncrementLineCounters assigns the next number
            // after the line is inserted.
            item.SortOrderNumber = 0;
            // The line is inserted at the end before IncrementLineCounters runs, so the grid
            // maximum it reads includes this line's zero sort order.
            InsertItem(Items.Count(), item);
            IncrementLineCounters(item);
            UpdateSummary();
            UpdateBaseBalance();
            DialogRaiseCommandChanges();
            // Clearing IsAddnew runs OnChecked, which re-enables the menu now that the new line is
            // committed.
            IsAddnew = false;
        }

        /// <summary>
        /// Releases the nested view models and lists and sets the cached commands to null, so their
        /// lazy getters would build new ones. The base cleanup runs last, after this collection's
        /// own state is gone.
        /// </summary>
        public override void Cleanup()
        {
            if (Summary != null && Summary.SummaryCollection != null)
            {
                Summary.SummaryCollection.Cleanup();
                Summary.SummaryCollection.CleanupItems();
                Summary.SummaryCollection = null;
            }

            if (LedgerContextMenu != null)
            {
                _ledgerContextMenu.Clear();
                _ledgerContextMenu = null;
            }

            if (CurrencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            if (_deletedList != null)
            {
                _deletedList.Clear();
                _deletedList = null;
            }

            if (_detailsView != null)
            {
                _detailsView.Cleanup();
                _detailsView = null;
            }

            if (_selectedRechargeRecoveryItem != null)
            {
                _selectedRechargeRecoveryItem.Cleanup();
                _selectedRechargeRecoveryItem = null;
            }

            if (_rechargeDetailsFromChartHdr != null)
            {
                _rechargeDetailsFromChartHdr.Cleanup();
                _rechargeDetailsFromChartHdr = null;
            }

            if (_summary != null)
            {
                _summary = null;
            }

            if (_alternateRateCommand != null)
            {
                _alternateRateCommand = null;
            }

            if (_revertAlternativeRate != null)
            {
                _revertAlternativeRate = null;
            }

            if (_editDateCommand != null)
            {
                _editDateCommand = null;
            }

            if (_editSplitCommand != null)
            {
                _editSplitCommand = null;
            }

            if (_lineDuplicationCommand != null)
            {
                _lineDuplicationCommand = null;
            }

            if (_rechargeCommand != null)
            {
                _rechargeCommand = null;
            }

            if (_recoveryCommand != null)
            {
                _recoveryCommand = null;
            }

            if (_splitActionCommand != null)
            {
                _splitActionCommand = null;
            }

            if (_openRechargeRecoveryCommand != null)
            {
                _openRechargeRecoveryCommand = null;
            }

            if (_customSelectedItems != null)
            {
                _customSelectedItems.Cleanup();
                _customSelectedItems = null;
            }

            // Called last so the inherited members stay usable while the fields above are
            // released.
            base.Cleanup();
        }

        /// <summary>
        /// Reading each command property creates the command if needed, so every menu command has
        /// its CanExecute queried again.
        /// </summary>
        protected void RaiseMenuCommandChanges()
        {
            if (AlternateRateCommand != null)
            {
                AlternateRateCommand.RaiseCanExecuteChanged();
            }

            if (EditDateCommand != null)
            {
                EditDateCommand.RaiseCanExecuteChanged();
            }

            if (EditSplitCommand != null)
            {
                EditSplitCommand.RaiseCanExecuteChanged();
            }

            if (LineDuplicationCommand != null)
            {
                LineDuplicationCommand.RaiseCanExecuteChanged();
            }

            if (RechargeCommand != null)
            {
                RechargeCommand.RaiseCanExecuteChanged();
            }

            if (RecoveryCommand != null)
            {
                RecoveryCommand.RaiseCanExecuteChanged();
            }

            if (OpenRechargeRecoveryCommand != null)
            {
                OpenRechargeRecoveryCommand.RaiseCanExecuteChanged();
            }

            if (SplitActionCommand != null)
            {
                SplitActionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Re-queries the menu commands, notifies the owner, refreshes the add button and then lets
        /// the base raise its own command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            RaiseMenuCommandChanges();

            if (DialogRaiseCommandChanges != null)
            {
                DialogRaiseCommandChanges();
            }

            // ShowAddButton depends on edit mode, which the base changes, so it is raised together
            // with the commands.
            RaisePropertyChanged(() => ShowAddButton);

            base.RaiseCommandChanges();
        }

        #region Context Menu
        /// <summary>
        /// Flags are rebuilt before the commands are re-queried, because every CanExecute reads
        /// them. The menu list is built last so its visibility checks see the same state. A
        /// read-only collection keeps its previous menu.
        /// </summary>
        private void RefreshContextMenu()
        {
            if (CanEditCollection)
            {
                CheckContextMenu();

                RaiseCommandChanges();

                // A new list is assigned each time, so the bound menu is replaced as a whole.
                LedgerContextMenu = InitialiseLedgerContextMenu();
            }
        }

        private void UpdateBaseBalance()
        {
            if (Summary != null)
            {
                // Both totals are rounded to two places before the base balance is taken, so
                // BaseBalance is the difference of rounded sums. A line with a null AmountBase
                // counts as zero, and a line with both accounts set counts on both sides.
                Summary.DebitBalance = Math.Round(Items.Where(gl => gl.DebitAccount != null && gl.DebitAccount.AccountId != null).Sum(gl => gl.AmountBase == null ? 0.0M : gl.AmountBase.Value), 2);
                // Math.Round rounds half to even by default. Example: debit lines of 100.004 and
                // 50.003 total 150.007, which becomes 150.01; against a credit total of 150.00 the
                // base balance is 0.01.
                Summary.CreditBalance = Math.Round(Items.Where(gl => gl.CreditAccount != null && gl.CreditAccount.AccountId != null).Sum(gl => gl.AmountBase == null ? 0.0M : gl.AmountBase.Value), 2);
                Summary.BaseBalance = Summary.DebitBalance - Summary.CreditBalance;
                // Count is the number of lines in the collection, including lines with no account.
                Summary.Count = Count;
            }
        }

        /// <summary>
        /// Rebuilds the per-date debit and credit totals that IsBalanceByDateValid checks. Only
        /// lines whose account id is set count on each side, and a line with both accounts counts
        /// on both.
        /// </summary>
        private void UpdateSummary()
        {
            List<GeneralLedgerAddEditViewModel> wrapper = null;

            wrapper = Items.ToList();

            foreach (GeneralLedgerAddEditViewModel item in Items)
            {
                // Each raise goes out from the collection under the property name, once per line.
                RaisePropertyChanged(() => item.AllowFunctionalCurrencyToBeManuallyEntered);
            }

            // TransactionDate.Value throws for a line that has an account but no date, so every
            // counted line must carry a date before the summary is rebuilt.
            List<BalanceByDateSummary> debitSummary = wrapper.Where(item => item.DebitAccount != null && !String.IsNullOrEmpty(item.DebitAccount.AccountId)).GroupBy(item => item.TransactionDate.Value.Date).Select(grp =>
            new BalanceByDateSummary()
            {
                //  debit - credit
                SummaryDate = grp.Key,
                TotalDebitBalance = grp.Sum(gl => gl.AmountBase == null ? 0.0M : gl.AmountBase.Value),
                TotalCreditBalance = decimal.Zero,
                SummaryBalance = default(decimal)
            }).ToList();

            // Credit rows are built separately with a zero debit total, then joined onto the debit
            // rows by date below.
            BalanceByDateSummary[] creditSummary;

            creditSummary = wrapper.Where(item => item.CreditAccount != null && !String.IsNullOrEmpty(item.CreditAccount.AccountId)).GroupBy(item => item.TransactionDate.Value.Date).Select(grp =>
            new BalanceByDateSummary()
            {
                SummaryDate = grp.Key,
                TotalDebitBalance = decimal.Zero,
                TotalCreditBalance = grp.Sum(gl => gl.AmountBase == null ? 0.0M : gl.AmountBase.Value),
                SummaryBalance = default(decimal)
            }).ToArray();



            // Dates that have credit lines but no debit lines; GroupJoin with an empty match keeps
            // only those credit-only days so they are not lost when the two sides are merged
            // below.
            var exceptResult = creditSummary.GroupJoin(
                debitSummary,
                credit => credit.SummaryDate,
                debit => debit.SummaryDate,
                (credit, grp) => new { credit, grp })
                .Where(b => !b.grp.Any()).Select(b => b.credit).ToList();

            // Inner join on date copies the credit total onto the debit row for days that have
            // both sides, so each date ends with a single row. Example: debit 100 and credit 40 on
            // one day give one row with balance 60.
            var mergeResult = debitSummary.Join(creditSummary,
            debit => debit.SummaryDate,
            credit => credit.SummaryDate,
            (debit, credit) => new { debit, credit }).ToList();

            // Rows of debitSummary are changed in place, so the list keeps one row per date that
            // has debit lines.
            mergeResult.ForEach(c => { c.debit.TotalCreditBalance = c.credit.TotalCreditBalance; });

            // Credit-only dates are appended after the debit dates, so rows are not sorted by
            // date. Example: debit 100 and credit 40 on one day and credit 30 on another give rows
            // with balances 60 and -30.
            debitSummary.AddRange(exceptResult);

            // Balance per date is debit minus credit; IsBalanceByDateValid treats any positive
            // value as unbalanced.
            debitSummary.ForEach(bd => bd.SummaryBalance = bd.TotalDebitBalance - bd.TotalCreditBalance);

            if (Summary != null)
            {
                if (Summary.SummaryCollection == null)
                {
                    // The first call creates the collection from the new rows. The steps below
                    // then replace its contents and wrap it in a new instance, as they do on every
                    // call.
                    Summary.SummaryCollection = new SpecialisedObservableCollection<BalanceByDateSummary>(debitSummary);
                }

                // The old rows are replaced and then the collection itself is swapped for a new
                // instance, so bindings to SummaryCollection receive a property change rather than
                // only item events.
                Summary.SummaryCollection.RemoveRange(Summary.SummaryCollection);
                Summary.SummaryCollection.AddRange(debitSummary);
                Summary.SummaryCollection = new SpecialisedObservableCollection<BalanceByDateSummary>(Summary.SummaryCollection);
            }
        }

        /// <summary>
        /// Builds the menu entries for the current voucher type. A null flag array gives an empty
        /// menu. Entries are enabled or disabled through their commands' CanExecute, except
        /// Recharge and Recovery, which are left out entirely when not visible. Inter-company
        /// journals fall through to the three-entry branch.
        /// </summary>
        protected List<MenuItem> InitialiseLedgerContextMenu()
        {
            List<MenuItem> ledgerContextMenu = new List<MenuItem>();

            if (_contextMenuList != null)
            {
                if ((TypeOfVoucher == JournalType.CashPayment || TypeOfVoucher == JournalType.CashReceipt) || TypeOfVoucher == JournalType.InterVesselJournal)
                {
                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.AlternativeRates),
                        Command = AlternateRateCommand,
                        Icon = new ResourceIcon("AlternateRateGeometry")
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Remove),
                        Command = DeleteCommand,
                        Icon = new ResourceIcon("RemoveGeometry")
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.EditDate),
                        Command = EditDateCommand,
                        Icon = new ResourceIcon("EditGeometry")
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.LineDuplication),
                        Command = LineDuplicationCommand,
                        Icon = new ResourceIcon("CopyGeometry")
                    });

                    // Uses the visibility checks, not the menu flags, to decide whether the entry
                    // appears at all.
                    if (IsRechargeVisible)
                    {
                        ledgerContextMenu.Add(new MenuItem
                        {
                            Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Recharge),
                            Command = RechargeCommand,
                            Icon = new ResourceIcon("RechargeGeometry")
                        });
                    }

                    if (IsRecoveryVisible)
                    {
                        ledgerContextMenu.Add(new MenuItem
                        {
                            Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Recovery),
                            Command = RecoveryCommand,
                            Icon = new ResourceIcon("RecoveryGeometry")
                        });
                    }

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Split),
                        Command = SplitActionCommand,
                        Icon = new ResourceIcon("SplitGeometry")
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.EditSplit),
                        Command = EditSplitCommand,
                        Icon = new ResourceIcon("EditGeometry")
                    });
                }
                else
                {
                    // Reversal, previous-year and inter-company vouchers get only alternative
                    // rates, remove and duplicate.
                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.AlternativeRates),
                        Command = AlternateRateCommand,
                        Icon = new ResourceIcon("AlternateRateGeometry")
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.Remove),
                        Command = DeleteCommand,
                        Icon = new ResourceIcon("RemoveGeometry")
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication),
                        Command = LineDuplicationCommand,
                        Icon = new ResourceIcon("CopyGeometry")
                    });
                }
            }

            return ledgerContextMenu;
        }

        /// <summary>
        /// Sets the menu flags from the number of selected lines, their split state and the voucher
        /// type. Voucher types not named in either branch keep the array they already have, which
        /// for some types is null and leaves the menu empty.
        /// </summary>
        private void CheckContextMenu()
        {
            // The menu flags are rebuilt from scratch on every refresh, so any flag not set below
            // stays false.
            int validRecords = Items.Where(x => x.Enable).Count();

            // The inter-company types rebuild the menu here with the full transaction array even
            // though the constructor leaves the array null for them.
            if ((TypeOfVoucher == JournalType.CashPayment || TypeOfVoucher == JournalType.CashReceipt || TypeOfVoucher == JournalType.InterVesselJournal || TypeOfVoucher == JournalType.InterCompanyJournal) || TypeOfVoucher == JournalType.InterCompanyJournalCounterPart)
            {
                _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.GLTransactionMenu>().Count()];

                // With one line selected, Split is offered only when both accounts are chosen and
                // the line is not already part of a split.
                if (validRecords == 1)
                {
                    // While a new line is open, one selected line enables nothing.
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Remove] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] = true;

                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery] = true;

                        // Takes the first selected line in grid order. Its debit and credit
                        // lookups are read without null checks.
                        GeneralLedgerAddEditViewModel validItem = Items.Where(x => x.Enable).FirstOrDefault();

                        if (validItem.DebitAccountLookup.SelectedItem != null && !String.IsNullOrWhiteSpace(validItem.DebitAccountLookup.SelectedItem.AccountId)
                            && validItem.CreditAccountLookup.SelectedItem != null && !String.IsNullOrWhiteSpace(validItem.CreditAccountLookup.SelectedItem.AccountId)
                            && !validItem.IsSplitType)
                        {
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.Split] = true;
                        }
                    }
                }
                else if (validRecords > 1)
                {
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Remove] = true;

                        // EditSplit needs every selected line with both accounts to be a split
                        // line and all of them to share a single sort order, meaning one split
                        // group.
                        if (Items.Where(x => x.Enable && x.CreditAccountLookup != null && x.CreditAccountLookup.SelectedItem != null && x.DebitAccountLookup != null && x.DebitAccountLookup.SelectedItem != null)
                                    .All(x => x.IsSplitType))
                        {
                            // Example: selected split lines with sort orders 4, 4.1 and 4.2 all
                            // truncate to 4, one group, so EditSplit is offered; 4.1 and 5.1 are
                            // two groups, so it is not.
                            if (Items.Where(x => x.Enable && x.SortOrderNumber != null)
                                    .Select(y => (int)y.SortOrderNumber.Value).Distinct().Count() == 1)
                            {
                                _contextMenuList[(int)Enumerations.GLTransactionMenu.EditSplit] = true;
                            }
                        }

                        // Bulk date edit, duplication and alternative rates are offered only when
                        // the selection holds no split lines.
                        if (!Items.Where(x => x.Enable && x.CreditAccountLookup != null && x.CreditAccountLookup.SelectedItem != null && x.DebitAccountLookup != null && x.DebitAccountLookup.SelectedItem != null && x.IsSplitType).Any())
                        {
                            // Example: three plain lines selected enable Remove, AlternativeRates,
                            // EditDate and LineDuplication. Split, Recharge and Recovery are only
                            // ever offered for a single line.
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] = true;
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.EditDate] = true;
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication] = true;
                        }
                    }
                }

                // Recharge and Recovery flags are dropped when the global setting hides them, even
                // if the selection allows them.
                if (!IsRechargeCommandVisible() && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge])
                {
                    _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge] = false;
                }

                if (!IsRecoveryCommandVisible() && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery])
                {
                    _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery] = false;
                }
            }
            else if ((TypeOfVoucher == JournalType.Reversal || TypeOfVoucher == JournalType.CurrentToPreviousYearJournal) || TypeOfVoucher == JournalType.PreviousToCurrentYearJournal)
            {
                // For these types, one or several selected lines enable the same three entries,
                // and date, split and recharge are never offered.
                _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];

                if (validRecords == 1)
                {
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.Remove] = true;
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication] = true;
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.AlternativeRates] = true;
                    }
                }
                else if (validRecords > 1)
                {
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.Remove] = true;
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication] = true;
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.AlternativeRates] = true;
                    }
                }
            }
        }

        #endregion

        #region Functional and Alternate Rate Currencies
        /// <summary>
        /// Fetches a lookup list od currencies 
        /// </summary>
        /// <param name="token">cancellation token</param>
        /// <returns></returns>
        public async Task<List<Lookup>> GetCurrencies(CancellationToken token)
        {
            // The description shown is the identifier and the description joined by a spaced
            // hyphen. Null comes back when the service returns nothing or the call is cancelled;
            // other exceptions reach the caller.
            try
            {
                var lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                if (lookups != null)
                {
                    return lookups.Select(l => new Lookup()
                    {
                        Identifier = l.Identifier,
                        Description = l.Identifier + " - " + l.Description
                    }).ToList();
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing if cancelled
            }

            return null;
        }

        /// <summary>
        /// Given to each line as its currency check. It matches identifiers exactly and needs
        /// CurrencyList to be loaded.
        /// </summary>
        private bool ValidateSelectedAccountCurrency(string currencyId)
        {
            if (CurrencyList.Any(x => x.Identifier == currencyId))
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// A date passes when its credit total is at least its debit total. Example: debit 60 and
        /// credit 100 on one day give -40, which passes.
        /// </summary>
        public bool IsBalanceByDateValid()
        {
            // Throws if the summary collection has never been built; it must be built by
            // UpdateSummary first.
            return !Summary.SummaryCollection.Any(sc => sc.SummaryBalance > 0);
        }

        /// <summary>
        /// True for reversals and both previous-year types. CanLineDuplicate uses it to pick which
        /// menu enum indexes the flags.
        /// </summary>
        public bool IsPreviousYearOrReversal
        {
            get
            {
                return IsPreviousYearVoucher || _isReversal;
            }
        }

        public bool IsPreviousYearVoucher
        {
            get
            {
                return (TypeOfVoucher == JournalType.CurrentToPreviousYearJournal || TypeOfVoucher == JournalType.PreviousToCurrentYearJournal);
            }
        }

        /// <summary>
        /// Controls the recharge/recovery column. It checks only for previous-year vouchers, so the
        /// column can show on a reversal when the company is MGT and either recharge or recovery is
        /// switched on.
        /// </summary>
        public bool IsPreviousYearVoucherAndRRColVisible
        {
            get
            {
                return (!IsPreviousYearVoucher && _accountingCompany != null && _accountingCompany.CoyCoyType == AccountingCompanyType.MGT && (VMService.ModuleService.GlobalSettings.AccEntityRecoveries || VMService.ModuleService.GlobalSettings.AccEntityRecharges));
            }
        }

        /// <summary>
        /// Chooses one of four Ledger permission keys, by vessel or non-vessel company and by
        /// previous-year/reversal or other voucher type.
        /// </summary>
        public bool IsJournalAlternativeRatesVisible
        {
            get
            {
                if (IsPreviousYearOrReversal)
                {
                    return _isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "FBE9604C-414B-49AD-9E89-3E1F2BB40235").Permission :
                                    VMService.ModuleService.GetSecurityKey("Ledger", "8C4C28FA-3105-44E1-98EE-FB36ECD58452").Permission;
                }
                else
                {
                    return _isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "56A50D95-94DE-4D67-8EA6-9DBE7D2B0FC9").Permission :
                                    VMService.ModuleService.GetSecurityKey("Ledger", "8D5C33AC-47DD-4137-AE68-840B7B3795F2").Permission;
                }
            }
        }

        /// <summary>
        /// Example: a vessel company on a cash payment with the matching permission gets false, so
        /// the functional amount is editable; the same company on any other journal type gets true.
        /// </summary>
        public bool IsReadOnlyGridStyleForFunctionalCurrency
        {
            get
            {
                // Non-vessel companies always have a read-only functional amount; vessels have it
                // editable only for cash or reversal vouchers with the matching permission.
                return _isVessel ? (((TypeOfVoucher == JournalType.CashPayment || TypeOfVoucher == JournalType.CashReceipt) && !VMService.ModuleService.GetSecurityKey("Ledger", "56A50D95-94DE-4D67-8EA6-9DBE7D2B0FC9").Permission) ||
                        (TypeOfVoucher == JournalType.Reversal && !VMService.ModuleService.GetSecurityKey("Ledger", "FBE9604C-414B-49AD-9E89-3E1F2BB40235").Permission) ||
                        (TypeOfVoucher != JournalType.CashPayment && TypeOfVoucher != JournalType.CashReceipt && TypeOfVoucher != JournalType.Reversal)) :
                                        true;
            }
        }

        public bool IsInterVesselJournal
        {
            get
            {
                return (TypeOfVoucher == JournalType.InterVesselJournal);
            }
        }

        public bool IsInterCompanyJournal
        {
            get
            {
                return (TypeOfVoucher == JournalType.InterCompanyJournal || TypeOfVoucher == JournalType.InterCompanyJournalCounterPart);
            }
        }

        /// <summary>
        /// Set once in the constructor and passed to every line the collection creates.
        /// </summary>
        public AccCompanyCurrencyRateHelper AccCompanyCurrencyRateHelper { get; private set; }

        #region Lookups

        /// <summary>
        /// Fetched lazily on the first recharge reply and cached until Cleanup; it is not refreshed
        /// between recharges.
        /// </summary>
        private RechargeDetailsFromChartHeaderResponseViewModel _rechargeDetailsFromChartHdr;

        #endregion
        #region Recharge Methods
        private async void SetRechargeParameters(Dictionary<string, object> recharge)
        {
            // One-shot subscription, removed before any await so a second message cannot be
            // handled twice.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);

            if (recharge != null)
            {
                // If this fetch is cancelled or returns nothing, the cache stays null and every
                // branch below falls through to the missing-recharge alert.
                if (_rechargeDetailsFromChartHdr == null)
                {
                    await GetRechargeDetailsFromChartHeader(_accountingCompany.ChhId);
                }

                var input = recharge;

                if (input != null)
                {
                    // A null _selectedRechargeRecoveryItem means the request came from the context
                    // menu and applies to the first selected line; otherwise it came from a grid
                    // line's button.
                    if (SelectedItems != null && SelectedItems.Any() && _selectedRechargeRecoveryItem == null)
                    {
                        // The menu path writes the code, the account type and the customer on the
                        // first selected line before choosing the account. The grid-button path
                        // below writes no customer.
                        CompanyTypeEnum? companyType = (CompanyTypeEnum)input["RechargeCompanyType"];

                        // The recharge account replaces the debit side only when the line has a
                        // debit account and no credit account; otherwise it goes to the credit
                        // side.
                        bool isDebitAccount = (SelectedItems.FirstOrDefault().DebitAccount != null && !string.IsNullOrEmpty(SelectedItems.FirstOrDefault().DebitAccount.AccountId) && SelectedItems.FirstOrDefault().DebitAccount != null && string.IsNullOrEmpty(SelectedItems.FirstOrDefault().CreditAccount.AccountId));

                        // If the chosen type has no recharge account, the else branch below undoes
                        // these three fields.
                        SelectedItems.FirstOrDefault().RechargeCode = (string)input["RechargeCompanyCode"];
                        SelectedItems.FirstOrDefault().RechargeAccountType = companyType != null && companyType.HasValue ? EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(companyType.Value).TypeCode : null;
                        SelectedItems.FirstOrDefault().CustomerId = (string)input["CustomerId"];

                        // The vessel, inter-company group and client branches differ only in which
                        // chart-header account, name, currency type and currency they pass.
                        if (companyType == CompanyTypeEnum.V && _rechargeDetailsFromChartHdr != null && !String.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                        {
                            SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName, _accountingCompany.ChhId
                                                    , (ChartDetailCurrencyType)_rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId
                                                    , isDebitAccount);
                        }
                        else if (companyType == CompanyTypeEnum.I && _rechargeDetailsFromChartHdr != null && !String.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                        {
                            SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName, _accountingCompany.ChhId
                                                     , (ChartDetailCurrencyType)_rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId
                                                    , isDebitAccount);
                        }
                        else if (companyType == CompanyTypeEnum.C && _rechargeDetailsFromChartHdr != null && !String.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                        {
                            SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName, _accountingCompany.ChhId
                                                    , (ChartDetailCurrencyType)_rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId
                                                    , isDebitAccount);
                        }
                        else
                        {
                            SelectedItems.FirstOrDefault().RechargeCode = null;
                            SelectedItems.FirstOrDefault().RechargeAccountType = null;
                            SelectedItems.FirstOrDefault().CustomerId = null;
                            // Without a recharge account for the chosen company type in the chart
                            // header, the recharge fields are cleared and the user is told.
                            VMService.DialogService.AlertOnUI(MessageType.Information, $"{EnumsHelper.GetDescription(companyType.Value)} recharge missing in chart header");
                            return;
                        }
                    }
                    else if (_selectedRechargeRecoveryItem != null)
                    {
                        // The target line is found again by ID, so a recharge started from a grid
                        // button still applies to that line after other changes.
                        GeneralLedgerAddEditViewModel selectedRechargeLine = Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).FirstOrDefault();
                        bool isDebitAccount = (selectedRechargeLine.DebitAccount != null && !string.IsNullOrEmpty(selectedRechargeLine.DebitAccount.AccountId) && selectedRechargeLine.DebitAccount != null && string.IsNullOrEmpty(selectedRechargeLine.CreditAccount.AccountId));

                        CompanyTypeEnum? companyType = (CompanyTypeEnum)input["RechargeCompanyType"];

                        if (companyType == CompanyTypeEnum.V && _rechargeDetailsFromChartHdr != null && !String.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                        {
                            SetRechargeAccounts((string)input["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName, _accountingCompany.ChhId
                                                 , (ChartDetailCurrencyType)_rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId
                                                 , isDebitAccount);
                        }
                        else if (companyType == CompanyTypeEnum.I && _rechargeDetailsFromChartHdr != null && !String.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                        {
                            SetRechargeAccounts((string)input["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName, _accountingCompany.ChhId
                                                 , (ChartDetailCurrencyType)_rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId
                                   , isDebitAccount);
                        }
                        else if (companyType == CompanyTypeEnum.C && _rechargeDetailsFromChartHdr != null && !String.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                        {
                            SetRechargeAccounts((string)input["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName, _accountingCompany.ChhId
                                                 , (ChartDetailCurrencyType)_rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId
                                                 , isDebitAccount);
                        }
                        else
                        {
                            Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                             {
                                 x.RechargeCode = null;
                                 x.RechargeAccountType = null;
                             });
                            VMService.DialogService.AlertOnUI(MessageType.Information, $"{EnumsHelper.GetDescription(companyType.Value)} recharge missing in chart header");
                            return;
                        }
                        // Cleared here after success; the alert branch above returns before
                        // reaching this line.
                        _selectedRechargeRecoveryItem = null;
                    }
                }
            }

            // The recharge fields feed CanRecharge and CanRecovery, so commands are queried again
            // once the reply is applied.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Applies a recharge to every line whose ID matches the grid-button line. It writes the
        /// code, the derived account type and the account on the chosen side, but no customer.
        /// </summary>
        private void SetRechargeAccounts(string rechargeCode, CompanyTypeEnum? rechargeCompanyType, string rechargeAccountId, string rechargeAccountName, string chhId, ChartDetailCurrencyType rechargeCurrencyType, string rechargeCurrencyId, bool isDebitAccount)
        {
            if (isDebitAccount)
            {
                Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                {
                    x.RechargeCode = rechargeCode;
                    x.RechargeAccountType = rechargeCompanyType != null && rechargeCompanyType.HasValue ? EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(rechargeCompanyType.Value).TypeCode : null;
                    x.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse()
                    {
                        AccountId = rechargeAccountId,
                        ChartDescription = rechargeAccountName,
                        ChartHeaderId = chhId,
                        ChartCurrencyType = rechargeCurrencyType,
                        ChartCurrencyId = rechargeCurrencyId
                    }, NavigationContext);

                });
            }
            else
            {
                Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                {

                    x.RechargeCode = rechargeCode;
                    x.RechargeAccountType = rechargeCompanyType != null && rechargeCompanyType.HasValue ? EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(rechargeCompanyType.Value).TypeCode : null;
                    x.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse()
                    {
                        AccountId = rechargeAccountId,
                        ChartDescription = rechargeAccountName,
                        ChartHeaderId = chhId,
                        ChartCurrencyType = rechargeCurrencyType,
                        ChartCurrencyId = rechargeCurrencyId
                    }, NavigationContext);

                });
            }
        }

        /// <summary>
        /// Puts the recharge account on the first selected line, on the debit side when
        /// isDebitAccount is true and on the credit side otherwise.
        /// </summary>
        private void SetAccountForRecharge(string rechargeAccountId, string rechargeAccountName, string chhId, ChartDetailCurrencyType rechargeCurrencyType, string rechargeCurrencyId, bool isDebitAccount)
        {
            if (isDebitAccount)
            {
                SelectedItems.FirstOrDefault().DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse()
                {
                    AccountId = rechargeAccountId,
                    ChartDescription = rechargeAccountName,
                    ChartHeaderId = chhId,
                    ChartCurrencyType = rechargeCurrencyType,
                    ChartCurrencyId = rechargeCurrencyId
                }, NavigationContext);
            }
            else
            {
                // This branch takes the chart header from the company rather than from chhId;
                // callers pass the same company value, so the result is the same.
                SelectedItems.FirstOrDefault().CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse()
                {
                    AccountId = rechargeAccountId,
                    ChartDescription = rechargeAccountName,
                    ChartHeaderId = _accountingCompany.ChhId,
                    ChartCurrencyType = rechargeCurrencyType,
                    ChartCurrencyId = rechargeCurrencyId
                }, NavigationContext);
            }
        }


        /// <summary>
        /// Loads the recharge accounts of a chart header into the cache. Any pending request is
        /// dropped first, and a cancelled call leaves the cache as it was.
        /// </summary>
        private async System.Threading.Tasks.Task GetRechargeDetailsFromChartHeader(string chhId)
        {
            // Any pending request is released before a new token is taken for the chart header
            // fetch.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            RechargeDetailsFromChartHeaderResponse _rechargeDetailsFromChartHeader = null;
            try
            {
                _rechargeDetailsFromChartHeader = await VMService.DataService.AccountsServiceCoreAPI.GetRechargeDetailsFromChartHdr(chhId, token);
            }
            catch (OperationCanceledException)
            {
                // No action taken
            }

            if (_rechargeDetailsFromChartHeader != null)
            {
                // Wrapped in a view model for this navigation context before it is cached.
                _rechargeDetailsFromChartHdr = new RechargeDetailsFromChartHeaderResponseViewModel(_rechargeDetailsFromChartHeader, NavigationContext, false);
            }

            RemoveIsBusy();
        }
        #endregion

        #region Split & Line Duplicate

        private void SplitAction()
        {
            // The split dialog opens only if at least one selected line is not already a split
            // line.
            if (Items.Any(x => x.Enable && x.LinkedLineType != "S"))
            {
                // No split detail is passed, so the split view starts a new split.
                VMService.ModuleNavigationService.Ledger.LedgerEntrySplitView(NavigationContext, this, _accountingCompany, _voucherNumber);
            }
        }

        #endregion

        #region Attachment (Document) & Notes
        
        /// <summary>
        /// Asks before overwriting existing attachments. With more than one line, the message adds
        /// that only some lines are affected. Only a Yes answer opens the file picker.
        /// </summary>
        private void OpenDialogWithOverrideConfirmation(List<GeneralLedgerAddEditViewModel> selectedItems)
        {
            DialogParameters parameters = new DialogParameters()
            {
                Content = "Document is already attached" + (selectedItems.Count > 1 ? " to some of the selected lines" : string.Empty) + ".\nDo you want to override?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (userResult) =>
                {
                    if (userResult == true)
                    {
                        BrowseFile(selectedItems);
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// Opens the file picker and, when at least one file is chosen, hands the selected lines
        /// and every chosen file to the attachment navigation.
        /// </summary>
        private void BrowseFile(List<GeneralLedgerAddEditViewModel> selectedItems)
        {
            VMService.DialogService.OpenFileDialog(LedgerCloudDocumentWrapper.GetDialogParameters(true), (b, result) =>
            {
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    VMService.ModuleNavigationService.Ledger.AddAttachmentLedgerNavigation(NavigationContext, _accountingCompany.CoyId, string.Empty, selectedItems, result.FileNames);
                }
            });
        }

        /// <summary>
        /// Finds the first uploaded transaction document linked to the line's GLTId, downloads it
        /// and starts the downloaded file. Lines with no attachment on either side do nothing.
        /// </summary>
        private async void ViewDocumentAction(GeneralLedgerAddEditViewModel item)
        {
            if (item != null && (item.DebitAccount != null && item.DebitAccount.IsDocumentAttached || (item.CreditAccount != null && item.CreditAccount.IsDocumentAttached)))
            {
                string gltId = null;

                // Debit GLTId takes precedence; if neither side has a GLTId, the search runs with
                // a null identifier.
                if (item != null && item.DebitAccount != null && item.DebitAccount.IsDocumentAttached && !string.IsNullOrWhiteSpace(item.DebitAccount.GLTId))
                {
                    gltId = item.DebitAccount.GLTId;
                }
                else if (item != null && item.CreditAccount != null && item.CreditAccount.IsDocumentAttached && !string.IsNullOrWhiteSpace(item.CreditAccount.GLTId))
                {
                    gltId = item.CreditAccount.GLTId;
                }

                // Null after a cancelled search, which skips the download.
                DocumentAPI.CloudDocumentDetailsSearchResponse result = null;

                AddIsBusy();

                try
                {
                    // fetch details of the matched attributes
                    result = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(new DocumentAPI.CloudDocumentDetailsSearchRequest
                    {
                        MatchedIdentifiers = new List<string>() { gltId },
                        DocumentCategories = new List<string>()
                        {
                            EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.Transaction)
                        },
                        CloudUploadStatus = Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus.Uploaded)),
                        CoyId = _accountingCompany.CoyId,
                    });
                }
                catch (OperationCanceledException)
                {
                }

                RemoveIsBusy();

                if (result != null)
                {
                    string path = string.Empty;
                    // A fresh token is created for the download, replacing the one from the
                    // search.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    ProgressIndicator progress = new ProgressIndicator();

                    AddIsBusy();

                    try
                    {
                        // The download uses the token created just above, with no progress
                        // reporting.
                        path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DocumentAPI.DownloadDocumentRequest
                        {
                            EttId = result.CloudDocumentIdentifier,
                            EtxId = result.DocumentCateogoryId
                        }, null, GetCurrentCancellationToken());

                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            // open file in view
                            Process.Start(path);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        //No action taken
                    }

                    RemoveIsBusy();
                }
            }
        }

        #endregion

        #region Recovery
        /// <summary>
        /// Opens the recovery dialog for the first selected line. The line's credit GLTId is
        /// preferred, then its debit GLTId, then an empty string. Both account objects are read
        /// without null checks.
        /// </summary>
        private void RecoveryAction()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                _selectedRechargeRecoveryItem = null;

                Messenger.Default.Register<GeneralLedgerTransactionDetailRecoveryMain>(this, NavigationContext.ID, SetRecoveryParameters);

                // Example: a line saved only on the debit side sends the debit GLTId; an unsaved
                // line sends an empty string.
                string rechargeId = !string.IsNullOrEmpty(SelectedItems.FirstOrDefault().CreditAccount.GLTId) ? SelectedItems.FirstOrDefault().CreditAccount.GLTId : !string.IsNullOrEmpty(SelectedItems.FirstOrDefault().DebitAccount.GLTId) ? SelectedItems.FirstOrDefault().DebitAccount.GLTId : string.Empty;

                VMService.ModuleNavigationService.Ledger.AddEditLedgerRecoveryDialogView(NavigationContext, rechargeId, SelectedItems.FirstOrDefault(), _accountingCompany.ChhId, _accountingCompany.CoyId, SelectedItems.FirstOrDefault().CurrencyId, _accountingCompany.Company.CmpId);
            }
        }

        private void SetRecoveryParameters(GeneralLedgerTransactionDetailRecoveryMain recoveryLines)
        {
            Messenger.Default.Unregister<GeneralLedgerTransactionDetailRecoveryMain>(this, NavigationContext.ID, SetRecoveryParameters);

            // Marks the context dirty on every reply. Because of this,
            // RefreshAttachDocumentDetailTab clears the detail tab on its next run.
            AddIsDirty();
            // Like recharge, a null _selectedRechargeRecoveryItem means the first selected line;
            // the recovery flag follows whether any details exist.
            if (SelectedItems != null && SelectedItems.Any() && _selectedRechargeRecoveryItem == null)
            {
                SelectedItems.FirstOrDefault().HasRecoveryLines = (SelectedItems.FirstOrDefault().RecoveryDetails != null && SelectedItems.FirstOrDefault().RecoveryDetails.Any()) ? true : false;
            }
            else if (_selectedRechargeRecoveryItem != null)
            {
                Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x => { x.HasRecoveryLines = (_selectedRechargeRecoveryItem.RecoveryDetails != null && _selectedRechargeRecoveryItem.RecoveryDetails.Any()) ? true : false; });

                _selectedRechargeRecoveryItem = null;
            }
            RaiseCommandChanges();
        }


        /// <summary>
        /// Handles the grid line button. The line is remembered first, then a recharge code opens
        /// the recharge dialog, otherwise existing recovery lines open the recovery dialog. A line
        /// with neither opens nothing but stays remembered until the next menu action resets it.
        /// </summary>
        private void RechargeRecovery(GeneralLedgerAddEditViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                _selectedRechargeRecoveryItem = selectedItem;

                // The recharge check comes first, so a line with both a recharge code and recovery
                // lines opens the recharge dialog.
                if (!string.IsNullOrEmpty(selectedItem.RechargeCode))
                {
                    Messenger.Default.Register<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);

                    VMService.ModuleNavigationService.Common.AddEditRechargeLinesDialogView(NavigationContext, _selectedRechargeRecoveryItem.RechargeCode, _selectedRechargeRecoveryItem.RechargeAccountType, true, _accountingCompany.Company.CmpId);
                }
                else if (selectedItem.HasRecoveryLines)
                {
                    Messenger.Default.Register<GeneralLedgerTransactionDetailRecoveryMain>(this, NavigationContext.ID, SetRecoveryParameters);

                    string rechargeId = !string.IsNullOrEmpty(selectedItem.CreditAccount.GLTId) ? selectedItem.CreditAccount.GLTId : !string.IsNullOrEmpty(selectedItem.DebitAccount.GLTId) ? selectedItem.DebitAccount.GLTId : string.Empty;
                    
                    // Empty lists are created so the recovery dialog can add and delete lines
                    // without null checks.
                    if (selectedItem.RecoveryDetails == null)
                    {
                        selectedItem.RecoveryDetails = new List<GeneralLedgerTransactionDetailRecoveryMain>();
                    }

                    if (selectedItem.Entity.DeletedRecoveryLinesId == null)
                    {
                        selectedItem.Entity.DeletedRecoveryLinesId = new List<string>();
                    }

                    VMService.ModuleNavigationService.Ledger.AddEditLedgerRecoveryDialogView(NavigationContext, rechargeId, selectedItem, _accountingCompany.ChhId, _accountingCompany.CoyId, selectedItem.CurrencyId, _accountingCompany.Company.CmpId);
                }
            }
        }
        #endregion

        #region AlternateRates

        /// <summary>
        /// Asks before reverting a line's alternative rate. Split lines are refused with a message.
        /// </summary>
        private void RevertRate(GeneralLedgerAddEditViewModel item)
        {
            // Split lines cannot revert an alternative rate.
            if (item != null && item.IsSplitType)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, Messages.CanNotRevertAlternativeRateMessage);
            }
            else
            {
                // The revert runs only on a Yes answer, and only when the line has a rate, an
                // amount and a base amount.
                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = Messages.RevertAlternativeMessage,
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        if (value == true)
                        {
                            // Clearing the rate and setting Amount to itself makes the line
                            // recalculate its base amount at the standard rate.
                            if (item.AlternateRate != null && item.Amount != null && item.AmountBase != null)
                            {
                                item.AlternateRate = null;
                                item.Amount = item.Amount;
                                DialogRaiseCommandChanges();
                            }
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
        }

        #endregion

        /// <summary>
        /// Shared handler for line clicks, IsAddnew changes, deletions and duplications. Example:
        /// five lines, one before the cutoff, with the other four checked give select-all true; a
        /// voucher whose lines are all before the cutoff gives false.
        /// </summary>
        private void OnChecked(GeneralLedgerAddEditViewModel item = null)
        {
            SelectCorrespondingSplitTransactions(item);

            // Lines before the ledger cutoff can never be selected in bulk, so they are left out
            // of the total.
            int totalValid = Items.Where(listItem => !listItem.IsBeforeCutOff).Count();

            // Set select all checkedbox on grid
            _isSelectAll = Items.Where(x => !x.IsBeforeCutOff && x.Enable).Count() == totalValid && totalValid > 0;

            // The field was written directly, so the change is raised here without the setter's
            // mass select or deselect.
            RaisePropertyChanged(() => IsSelectAll);

            // Enable/ disable attached document in detail tab
            RefreshAttachDocumentDetailTab(item);

            RefreshContextMenu();

            DialogRaiseCommandChanges();
        }

        /// <summary>
        /// Applies only when the clicked line is a split line. Non-split lines change only their
        /// own selection.
        /// </summary>
        private void SelectCorrespondingSplitTransactions(GeneralLedgerAddEditViewModel item)
        {
            if (item != null && item.IsSplitType)
            {
                // All lines that share the integer part of the clicked split line's sort order are
                // selected or cleared together with it.
                Items.Where(x => x.SortOrderNumber != null && (int)x.SortOrderNumber.Value == (int)item.SortOrderNumber.Value)
                                        .ToList()
                                        .ForEach(y => y.CheckSplitChild(item.Enable));
            }
        }

        /// <summary>
        /// The line given is the selected line with the lowest sort order, which is the group's
        /// parent when a split group is selected.
        /// </summary>
        private void RefreshAttachDocumentDetailTab(GeneralLedgerAddEditViewModel item)
        {
            if (DetailsView != null)
            {
                // The detail tab shows a line only when the selection is one line or one split
                // group, no new line is being added, and the context has no unsaved changes;
                // otherwise it is cleared with null.
                if (item != null && !IsAddnew && !NavigationContext.IsDirty &&
                    (Items.Where(x => x.Enable).Count() == 1 ||
                    (Items.Where(x => x.Enable)
                          .Where(x => x.SortOrderNumber != null)
                          .Select(x => (int)x.SortOrderNumber.Value).Distinct().Count() == 1)))
                {
                    // OrderBy puts lines with a null sort order first.
                    DetailsView.Refresh(Items.Where(x => x.Enable)
                        .OrderBy(x => x.SortOrderNumber)
                        .FirstOrDefault());
                }
                else
                {
                    DetailsView.Refresh(null);
                }
            }
        }

        /// <summary>
        /// Fetches the split header by the line's debit GLTId. Null is returned when there is no
        /// debit GLTId.
        /// </summary>
        private async Task<GeneralLedgerSplitDetail> GetSplitHeaderForSelectedItem(GeneralLedgerAddEditViewModel item)
        {
            if (item != null && item.DebitAccount != null && item.DebitAccount.GLTId != null)
            {
                GeneralLedgerSplitDetail splitHeader = new GeneralLedgerSplitDetail();
                CancellationToken token = CreateCurrentCancelationToken();
                try
                {
                    splitHeader = await VMService.DataService.AccountsServiceCoreAPI.GetSplitDetailByGltId(item.DebitAccount.GLTId, token);
                }
                catch (OperationCanceledException)
                {
                }
                // After a cancelled call this is the empty header created before the request, not
                // null.
                return splitHeader;
            }

            return null;
        }
    }
}

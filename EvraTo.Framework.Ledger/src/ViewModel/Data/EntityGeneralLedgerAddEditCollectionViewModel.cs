/*
 * Keeps the editable grid of ledger voucher lines for one voucher in step with a debit/credit
 * summary, per-date balances and a context menu whose actions depend on the voucher type and the
 * current selection. Each line that enters the collection is wired to OnChecked,
 * UpdateSummaryAndCollectionState and GetHfmAuxDetails. Ticking a line or changing its amount
 * therefore flows back into selection state, totals and the host's DialogRaiseCommandChanges
 * callback. CustomSelectedItems is the shared selection that most actions read. CheckContextMenu
 * rebuilds the _contextMenuList flags from that selection, and most Can* predicates index into
 * those flags. Recharge and recovery dialogs reply through the Messenger: a handler is registered
 * just before each dialog opens and unregisters itself when the reply arrives, and
 * _selectedRechargeRecoveryItem tells a grid-row request apart from a context-menu one.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using Messages = EvraTo.Framework.Ledger.Model.Messages;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class EntityGeneralLedgerAddEditCollectionViewModel : BaseEditableCollection<GeneralLedgerAddEditViewModel>, IMultiSelect<GeneralLedgerAddEditViewModel>, ICleanup, IConvertibleCollection
    {
        /// <summary>
        /// The lines currently selected in the grid; most actions act on its first element. It
        /// stays null until the first selection arrives, so readers check for null.
        /// TypeCastSelectedItems assigns the backing field directly and so raises no change notice
        /// for this property, while MarkSelectedItems goes through this setter.
        /// OnSelectedItemsChanged edits the collection in place to keep split groups together.
        /// </summary>
        public SpecialisedObservableCollection<GeneralLedgerAddEditViewModel> CustomSelectedItems
        {
            get
            {
                return (_customSelectedItems);
            }
            private set
            {
                Set(() => CustomSelectedItems, ref _customSelectedItems, value);
            }
        }

        /// <summary>
        /// Computed from two other flags, so it raises no notice of its own; RaiseCommandChanges
        /// raises it by name after selection or edit state moves.
        /// </summary>
        public bool ShowAddButton
        {
            get
            {
                return CanEditCollection && !IsInEditMode;
            }
        }

        public DataEntryAdditionalDetailsViewModel DetailsView
        {
            get
            {
                return _detailsView;
            }
            set
            {
                Set(() => DetailsView, ref _detailsView, value);
            }
        }

        public DataEntrySummary Summary
        {
            get
            {
                return _summary;
            }
            set
            {
                Set(() => Summary, ref _summary, value);
            }
        }

        /// <summary>
        /// Set by the constructor from the voucher header. It picks which menu enumeration sizes
        /// and indexes _contextMenuList: General uses GLTransactionMenu, Bank uses BankVoucherMenu,
        /// and Reversal, EnteredRetainedEarnings and PreviousYearRetainedEarnings share
        /// ReversalOrPreviousYearTransactionMenu. IsBankVoucher, IsPreviousYearVoucher and the
        /// visibility flags all derive from it.
        /// </summary>
        public JournalType TypeOfVoucher
        {
            get
            {
                return _typeOfVoucher;
            }
            set
            {
                Set(() => TypeOfVoucher, ref _typeOfVoucher, value);
            }
        }

        /// <summary>
        /// Copy-voucher mode. While it is true, CanEditDate is true whatever its other conditions,
        /// and EditDateAction opens the date dialog in CopyVoucher mode, renumbers the selection
        /// and then sets this back to false.
        /// </summary>
        public bool IsCallingViewCopyVoucher
        {
            get
            {
                return _isCallingViewCopyVoucher;
            }
            set
            {
                Set(() => IsCallingViewCopyVoucher, ref _isCallingViewCopyVoucher, value);

                // Only a change to true touches the lines: each line's debit and credit GLTId is
                // cleared. As a result, Delete later treats those lines as having no GLTId and
                // adds nothing for them to DeletedList. Setting false leaves the lines as they
                // are.
                if (IsCallingViewCopyVoucher)
                {
                    if (Items != null && Items.Any())
                    {
                        foreach (var generalLedgerVoucherDetail in Items)
                        {
                            if (generalLedgerVoucherDetail != null && generalLedgerVoucherDetail.DebitAccount != null)
                            {
                                generalLedgerVoucherDetail.DebitAccount.GLTId = null;
                            }
                            if (generalLedgerVoucherDetail != null && generalLedgerVoucherDetail.CreditAccount != null)
                            {
                                generalLedgerVoucherDetail.CreditAccount.GLTId = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether the general ledger voucher detail is being added.
        /// </summary>
        public bool IsAddnew
        {
            get
            {
                return _isAddnew;
            }
            set
            {
                // Create sets this true; UpdateItem and every removal set it back to false. While
                // it is true, CheckContextMenu leaves every menu flag off, CanExportWithRecoveries
                // is false and the attach-document tab is cleared.
                Set(() => IsAddnew, ref _isAddnew, value);
                // OnChecked reruns the selection bookkeeping and the menu rebuild, so the new add
                // state takes effect at once.
                OnChecked();
            }
        }

        /// <summary>
        /// Indicates whether the general ledger voucher edit collection can be edited.
        /// </summary>
        public bool CanEditCollection
        {
            get
            {
                return _canEditCollection;
            }
            set
            {
                // Decides whether RefreshContextMenu builds menus at all, whether rates can be
                // reverted, and whether row-level recovery dialogs open read-only.
                Set(() => CanEditCollection, ref _canEditCollection, value);
            }
        }

        /// <summary>
        /// Gets or sets the ledger context menu.
        /// </summary>
        /// <value>
        /// The ledger context menu.
        /// </value>
        public List<MenuItem> LedgerContextMenu
        {
            // RefreshContextMenu rebuilds this from scratch each time, assigning a new list so the
            // binding sees the change. Cleanup clears it and drops it.
            get
            {
                return _ledgerContextMenu;
            }
            set
            {
                Set(() => LedgerContextMenu, ref _ledgerContextMenu, value);
            }
        }

        /// <summary>
        /// Gets the selectable end date.
        /// </summary>
        /// <value>
        /// The selectable end date.
        /// </value>
        public DateTime SelectableEndDate
        {
            get
            {
                // Upper bound for date pickers: eighteen months after the current local time, with
                // the time of day dropped. AddMonths keeps the day of the month unless the target
                // month is shorter, so the 31st of a month whose counterpart has 30 days lands on
                // the 30th. Being computed, it reaches the view only when its name is raised, as
                // the constructor does.
                DateTime selectableEndDate = DateTime.Now;
                selectableEndDate = selectableEndDate.AddMonths(18);
                return selectableEndDate.Date;
            }
        }

        /// <summary>
        /// Gets or sets the currency list.
        /// </summary>
        /// <value>
        /// The currency list.
        /// </value>
        public List<Lookup> CurrencyList
        {
            // Filled by RefreshItems from the currency lookup service.
            // ValidateSelectedAccountCurrency, which each line built by Create or
            // LineDuplicateAction receives, checks identifiers against it.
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
        /// Gets or sets a value indicating whether this instance is select all.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is select all; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                // The setter carries out the selection itself. Code that only reports select-all
                // state (OnChecked, OnSelectedItemsChanged) therefore writes _isSelectAll directly
                // and raises the notice by hand, so that no lines are reselected.
                Set(() => IsSelectAll, ref _isSelectAll, value);

                // With no lines, the flag is stored but nothing is selected or cleared and the
                // menu is not rebuilt.
                if (Items.Any())
                {
                    if (_isSelectAll)
                    {

                        // Lines before the ledger cut-off are left out of select-all. Only the
                        // others are ticked through Enable, and SetSelectedItems then copies the
                        // same set into the selection.
                        Items.Where(item => !item.IsBeforeCutOff).ToList().ForEach(x => x.Enable = true);
                        SetSelectedItems();
                    }
                    else if (CustomSelectedItems == null)
                    {
                        // Clearing with no selection yet creates an empty one, so later readers
                        // get a collection rather than null.
                        CustomSelectedItems = new SpecialisedObservableCollection<GeneralLedgerAddEditViewModel>();
                        CustomSelectedItems.Clear();
                        // Unticking goes through every line, cut-off lines included.
                        Items.ToList().ForEach(x => x.Enable = false);
                    }
                    else
                    {
                        CustomSelectedItems.Clear();
                        Items.ToList().ForEach(x => x.Enable = false);
                    }

                    // The menu depends on how many lines are selected, so it is rebuilt after
                    // either branch.
                    RefreshContextMenu();
                }
            }
        }

        /// <summary>
        /// Selects all for copy.
        /// </summary>
        public void SelectAllForCopy()
        {
            // Prepares every line to be copied, cut-off lines included. Each line is ticked and
            // loses its recharge code, its recharge account type, the entity's recharge type, its
            // recovery flag and its recovery details, so a copied voucher starts without recharges
            // or recoveries.
            Items.ToList().ForEach(x =>
            {
                x.Enable = true; //Select the line with null recharge and recovery code
                x.RechargeCode = null;
                x.RechargeAccountType = null;
                x.Entity.RechargeType = null;
                x.HasRecoveryLines = false;
                x.RecoveryDetails = null;
            });
            if (Items != null && Items.Any())
            {
                // The whole collection becomes the selection in one step through
                // MarkSelectedItems, which also updates SelectedItemCount.
                MarkSelectedItems(new ObservableCollection<GeneralLedgerAddEditViewModel>(Items));
            }
        }

        /// <summary>
        /// Selection side of select-all: the selection is replaced by the lines that are not before
        /// the cut-off, which are the same lines the setter just ticked.
        /// </summary>
        private void SetSelectedItems()
        {
            if (Items != null && Items.Any())
            {
                MarkSelectedItems(new ObservableCollection<GeneralLedgerAddEditViewModel>(Items.Where(item => !item.IsBeforeCutOff)));
            }
        }

        /// <summary>
        /// Entities of removed lines that had a GLTId on either account. Lines whose ids were
        /// cleared by IsCallingViewCopyVoucher, or never had one, are removed without appearing
        /// here. Cleanup clears the list and sets the field to null.
        /// </summary>
        public List<GeneralLedgerVoucherDetail> DeletedList
        {
            get
            {
                return _deletedList;
            }
        }

        public bool IsRechargeVisible
        {
            get
            {
                // Needs the global recharge switch, a voucher that is neither a reversal nor a
                // previous-year type, and the permission of a Ledger security key.
                // InitialiseLedgerContextMenu lists the Recharge item only when this holds;
                // whether the item is enabled is decided separately by CanRecharge.
                return IsRechargeCommandVisible() && !_isReversal && !IsPreviousYearVoucher && base.VMService.ModuleService.GetSecurityKey("Ledger", "1C472767-12FA-4B96-B410-5CBAD604F68A").Permission;
            }
        }

        public bool IsRecoveryVisible
        {
            get
            {
                // Uses the same voucher and security-key conditions as IsRechargeVisible, with the
                // global recovery switch in place of the recharge one. It controls whether the
                // Recovery menu item is listed.
                return IsRecoveryCommandVisible() && !_isReversal && !IsPreviousYearVoucher && base.VMService.ModuleService.GetSecurityKey("Ledger", "1C472767-12FA-4B96-B410-5CBAD604F68A").Permission;
            }
        }

        public bool IsPreviousYearOrReversal
        {
            get
            {
                // Groups reversal vouchers with both retained-earnings types, which share one menu
                // enumeration and one alternative-rate security key.
                return IsPreviousYearVoucher || _isReversal;
            }
        }

        public bool IsPreviousYearVoucher
        {
            get
            {
                // True for EnteredRetainedEarnings and PreviousYearRetainedEarnings only;
                // PreviousYearReversal, which Create checks, does not count here.
                return TypeOfVoucher == JournalType.EnteredRetainedEarnings || TypeOfVoucher == JournalType.PreviousYearRetainedEarnings;
            }
        }

        public bool IsPreviousYearVoucherAndRRColVisible
        {
            get
            {
                // Shows the recharge/recovery column for any voucher that is neither a reversal
                // nor a previous-year type, as long as recoveries or recharges are switched on
                // globally. For example, a General voucher with only recharges enabled shows it.
                return !IsPreviousYearVoucher && !_isReversal && (base.VMService.ModuleService.GlobalSettings.AccEntityRecoveries || base.VMService.ModuleService.GlobalSettings.AccEntityRecharges);
            }
        }

        public bool IsJournalAlternativeRatesVisible
        {
            get
            {
                // Reversal and previous-year vouchers need one Ledger security key and bank
                // vouchers never show alternative rates. General and any other type need a second
                // key. The same two keys decide IsReadOnlyGridStyleForFunctionalCurrency.
                if (IsPreviousYearOrReversal)
                {
                    return base.VMService.ModuleService.GetSecurityKey("Ledger", "8C4C28FA-3105-44E1-98EE-FB36ECD58452").Permission;
                }
                else if (IsBankVoucher)
                {
                    return false;
                }
                else
                {
                    return base.VMService.ModuleService.GetSecurityKey("Ledger", "8D5C33AC-47DD-4137-AE68-840B7B3795F2").Permission;
                }
            }
        }

        public bool IsReadOnlyGridStyleForFunctionalCurrency
        {
            get
            {
                // The functional-currency column is editable only for General or Bank vouchers
                // with the second key, or Reversal vouchers with the first key.
                // EnteredRetainedEarnings matches neither branch and is always read-only, even
                // though IsJournalAlternativeRatesVisible can be true for it.
                return !(((TypeOfVoucher == JournalType.General || TypeOfVoucher == JournalType.Bank) && base.VMService.ModuleService.GetSecurityKey("Ledger", "8D5C33AC-47DD-4137-AE68-840B7B3795F2").Permission) ||
                    (TypeOfVoucher == JournalType.Reversal && base.VMService.ModuleService.GetSecurityKey("Ledger", "8C4C28FA-3105-44E1-98EE-FB36ECD58452").Permission));
            }
        }

        public bool IsBankVoucher
        {
            get
            {
                return TypeOfVoucher == JournalType.Bank;
            }
        }

        public bool IsSplitVisible
        {
            get
            {
                // False for reversal, both retained-earnings types and bank vouchers; CanSplit and
                // CanEditSplit apply the same exclusions.
                return !IsPreviousYearOrReversal && !IsBankVoucher;
            }
        }

        /// <summary>
        /// Gets the revert alternative rate.
        /// </summary>
        /// <value>
        /// The revert alternative rate.
        /// </value>
        public RelayCommand<GeneralLedgerAddEditViewModel> RevertAlternativeRate
        {
            get
            {
                // Commands are created on first read and cached in their fields. Cleanup nulls the
                // fields, so a read after Cleanup builds a new command. This one is enabled
                // whenever the collection is editable.
                return _revertAlternativeRate ?? (_revertAlternativeRate = new RelayCommand<GeneralLedgerAddEditViewModel>(RevertRate, CanRevertRate));
            }
        }

        /// <summary>
        /// Gets the alternate rate command.
        /// </summary>
        /// <value>
        /// The alternate rate command.
        /// </value>
        public RelayCommand AlternateRateCommand
        {
            get
            {
                // CanAlternateRateApply enables it; it needs the AlternativeRates menu flag and
                // excludes bank vouchers.
                return _alternateRateCommand ?? (_alternateRateCommand = new RelayCommand(ApplyAlternateRateAction, CanAlternateRateApply));
            }
        }

        /// <summary>
        /// Gets the edit date command.
        /// </summary>
        /// <value>
        /// The edit date command.
        /// </value>
        public RelayCommand EditDateCommand
        {
            get
            {
                // CanEditDate decides availability; ApplyEditDateAction receives the date picked
                // in the dialog.
                return _editDateCommand ?? (_editDateCommand = new RelayCommand(EditDateAction, CanEditDate));
            }
        }

        /// <summary>
        /// Gets the edit split command.
        /// </summary>
        /// <value>
        /// The edit split command.
        /// </value>
        public RelayCommand EditSplitCommand
        {
            get
            {
                // Availability comes from CanEditSplit, which also requires a ticked line of
                // linked type S.
                return _editSplitCommand ?? (_editSplitCommand = new RelayCommand(EditSpitAction, CanEditSplit));
            }
        }

        /// <summary>
        /// Gets the line duplication command.
        /// </summary>
        /// <value>
        /// The line duplication command.
        /// </value>
        public RelayCommand LineDuplicationCommand
        {
            get
            {
                // CanLineDuplicate reads the LineDuplication flag from whichever menu enumeration
                // matches the voucher type.
                return _lineDuplicationCommand ?? (_lineDuplicationCommand = new RelayCommand(LineDuplicateAction, CanLineDuplicate));
            }
        }

        /// <summary>
        /// Gets the recharge command.
        /// </summary>
        /// <value>
        /// The recharge command.
        /// </value>
        public RelayCommand RechargeCommand
        {
            get
            {
                // CanRecharge looks only at the first selected line.
                return _rechargeCommand ?? (_rechargeCommand = new RelayCommand(RechargeAction, CanRecharge));
            }
        }

        /// <summary>
        /// Gets the recovery command.
        /// </summary>
        /// <value>
        /// The recovery command.
        /// </value>
        public RelayCommand RecoveryCommand
        {
            get
            {
                // CanRecovery also looks only at the first selected line.
                return _recoveryCommand ?? (_recoveryCommand = new RelayCommand(RecoveryAction, CanRecovery));
            }
        }

        /// <summary>
        /// Gets the split action command.
        /// </summary>
        /// <value>
        /// The split action command.
        /// </value>
        public RelayCommand SplitActionCommand
        {
            get
            {
                // CanSplit needs the Split flag, which CheckContextMenu sets for a single fully
                // accounted non-split line.
                return _splitActionCommand ?? (_splitActionCommand = new RelayCommand(SplitAction, CanSplit));
            }
        }

        /// <summary>
        /// Gets the view document command.
        /// </summary>
        /// <value>
        /// The view document command.
        /// </value>
        public RelayCommand<GeneralLedgerAddEditViewModel> ViewDocumentCommand
        {
            get
            {
                // Built without a can-execute predicate, so it is always enabled;
                // ViewDocumentAction itself ignores lines with no attached document.
                return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(ViewDocumentAction));
            }
        }

        /// <summary>
        /// Gets the open recharge recovery command.
        /// </summary>
        /// <value>
        /// The open recharge recovery command.
        /// </value>
        public RelayCommand<GeneralLedgerAddEditViewModel> OpenRechargeRecoveryCommand
        {
            get
            {
                // Also always enabled. RechargeRecovery opens a recharge or a recovery dialog for
                // the row passed as parameter, depending on what that row already has.
                return _openRechargeRecoveryCommand ?? (_openRechargeRecoveryCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(RechargeRecovery));
            }
        }

        public RelayCommand ExportWithRecoveriesCommand
        {
            get
            {
                // CanExportWithRecoveries enables it and refuses while a line is being added or
                // the context has unsaved changes.
                return _exportWithRecoveriesCommand ?? (_exportWithRecoveriesCommand = new RelayCommand(ExportWithRecoveries, CanExportWithRecoveries));
            }
        }

        #region Values

        /// <summary>
        /// Owner callback passed into each line built by Create and LineDuplicateAction; Cleanup
        /// sets it to null.
        /// </summary>
        public Action _setRecoveryTotalAmount;

        private SpecialisedObservableCollection<GeneralLedgerAddEditViewModel> _customSelectedItems;
        private DataEntryAdditionalDetailsViewModel _detailsView;
        /// <summary>
        /// Set by RechargeRecovery when a dialog is opened from a grid row, and cleared by the
        /// context-menu actions. When it is set, the Messenger reply handlers apply results to the
        /// lines with this item's ID; otherwise they apply them to the first selected line.
        /// </summary>
        private GeneralLedgerAddEditViewModel _selectedRechargeRecoveryItem;
        private DataEntrySummary _summary;
        /// <summary>
        /// Set once in the constructor and true only for Reversal vouchers. It turns off date
        /// editing, splits, recharge, recovery and export.
        /// </summary>
        private bool _isReversal;
        /// <summary>
        /// True only for Reversal vouchers. Create hands it to new lines, while duplicated lines
        /// always get false.
        /// </summary>
        private bool _isEndOfMonthDateRestriction;
        private JournalType _typeOfVoucher;
        private bool _isCallingViewCopyVoucher;
        /// <summary>
        /// One flag per value of the menu enumeration that matches TypeOfVoucher, indexed by the
        /// enum's integer value. CheckContextMenu replaces it with a fresh all-false array on each
        /// call before setting flags. It stays null only for voucher types the constructor does not
        /// list, and each predicate that indexes it checks for null first.
        /// </summary>
        private bool[] _contextMenuList;
        private int _lastSuccessfullyAddedRecordNumber;
        /// <summary>
        /// One-shot flag: LineDuplicateAction sets it just before IncrementLineCounters, which
        /// takes the duplicate branch and clears it.
        /// </summary>
        private bool _isDuplicateRecord;
        private bool _isAddnew;
        private bool _canEditCollection;
        private List<MenuItem> _ledgerContextMenu;
        private AccCompanyDetail _accountingCompany;
        private DateTime? _ledgerCutOffDate;
        private List<Lookup> _currencyList;
        private bool _isSelectAll;
        private List<GeneralLedgerVoucherDetail> _deletedList;
        /// <summary>
        /// Owner's refresh callback, given as onDataEntryCommit; it runs after edits, selection
        /// changes and deletions so the host re-evaluates its commands. RaiseCommandChanges checks
        /// it for null but the other callers do not, so it has to be set before lines change.
        /// </summary>
        public Action DialogRaiseCommandChanges;
        private string _voucherNumber;
        /// <summary>
        /// Recharge account settings of the chart header. SetRechargeParameters fetches them on the
        /// first recharge reply and reuses them afterwards.
        /// </summary>
        private RechargeDetailsFromChartHeaderResponseViewModel _rechargeDetailsFromChartHdr;
        private RelayCommand<GeneralLedgerAddEditViewModel> _revertAlternativeRate;
        private RelayCommand _alternateRateCommand;
        private RelayCommand _editDateCommand;
        private RelayCommand _editSplitCommand;
        private RelayCommand _lineDuplicationCommand;
        private RelayCommand _rechargeCommand;
        private RelayCommand _recoveryCommand;
        private RelayCommand _splitActionCommand;
        private RelayCommand<GeneralLedgerAddEditViewModel> _viewDocumentCommand;
        private RelayCommand<GeneralLedgerAddEditViewModel> _openRechargeRecoveryCommand;
        private RelayCommand _exportWithRecoveriesCommand;
        #endregion

        #region Constructors

        /// <summary>
        /// The given lines are wired to this collection's handlers and added before the voucher
        /// type is read. Summary has to exist before DetailsView is built, because the view
        /// receives it. The accounting company and the voucher header are dereferenced without
        /// checks, so both are required.
        /// </summary>
        public EntityGeneralLedgerAddEditCollectionViewModel(INavigationContext context, List<GeneralLedgerAddEditViewModel> items, AccCompanyDetail accountingCompany, GeneralLedgerVoucherHeaderViewModel voucherHeader, Action onDataEntryCommit, Action setRecoveryTotalAmount, bool canEditCollection = true) : base(context)
        {
            // At design time no service is called and no line is added.
            if (!IsInDesignMode)
            {
                // The HFM auxiliary lookup starts here and is not awaited. Until it completes,
                // GetHfmAuxDetails finds _companyHFMAuxiliaryDetail null and fills nothing.
                Task companyHfmAuxiliaryTask = GetCompanyHFMAux(accountingCompany.CoyId);
                _voucherNumber = voucherHeader.VoucherNumber;
                foreach (var item in items)
                {
                    // Ticking a line runs OnChecked, an amount change refreshes balances and the
                    // host, and a line asking for HFM defaults is served by GetHfmAuxDetails.
                    item._onChecked += OnChecked;
                    item.onAmountChanged += UpdateSummaryAndCollectionState;
                    item.SetHfmDetails += GetHfmAuxDetails;
                    Items.Add(item);
                }
                // Written to the backing field, so the select-all setter's side effects on the
                // lines do not run during construction.
                _isSelectAll = false;
                TypeOfVoucher = voucherHeader.VoucherType;
                DialogRaiseCommandChanges = onDataEntryCommit;
                // Each recognised voucher type sizes the flag array from its own menu enumeration,
                // and only Reversal turns on the reversal state and the end-of-month date
                // restriction. Any other type leaves the array null, which keeps the flag-based
                // predicates false apart from CanEditDate in copy-voucher mode.
                if (TypeOfVoucher == JournalType.General)
                {
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.GLTransactionMenu>().Count()];
                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }
                else if (TypeOfVoucher == JournalType.Reversal)
                {
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];
                    _isReversal = true;
                    _isEndOfMonthDateRestriction = true;
                }
                else if (TypeOfVoucher == JournalType.EnteredRetainedEarnings)
                {
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];
                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }
                else if (TypeOfVoucher == JournalType.PreviousYearRetainedEarnings)
                {
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];
                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }
                else if (TypeOfVoucher == JournalType.Bank)
                {
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.BankVoucherMenu>().Count()];
                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }
                CanEditCollection = canEditCollection;
                _accountingCompany = accountingCompany;
                // The cut-off date is later passed to the edit-date dialog as its limit.
                _ledgerCutOffDate = _accountingCompany.CoyGeneralLedgerCutoffDate;
                // These flags are computed, so their names are raised once the voucher type and
                // cut-off are in place.
                RaisePropertyChanged(() => SelectableEndDate);
                RaisePropertyChanged(() => IsSelectAll);
                RaisePropertyChanged(() => IsPreviousYearOrReversal);
                RaisePropertyChanged(() => IsPreviousYearVoucher);
                // Starts empty; Delete appends the entities of removed lines that carry a GLTId.
                _deletedList = new List<GeneralLedgerVoucherDetail>();
                Summary = new DataEntrySummary();
                Summary.FunctionalCurrency = accountingCompany.CoyCurr;
                // DetailsView receives the shared Summary, the header, the editable flag and a new
                // list holding the lines present at this point.
                DetailsView = new DataEntryAdditionalDetailsViewModel(NavigationContext, Summary, voucherHeader, CanEditCollection, Items.ToList(), default(AccountingCompanyType));
                _setRecoveryTotalAmount = setRecoveryTotalAmount;
            }
        }

        /// <summary>
        /// Design-time constructor: a design navigation context and an empty details view, with no
        /// services, lines or summary.
        /// </summary>
        public EntityGeneralLedgerAddEditCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            DetailsView = new DataEntryAdditionalDetailsViewModel();
        }

        #endregion

        #region Functions

        /// <summary>
        /// The line argument is ignored. Reverting is allowed whenever the collection is editable,
        /// and RevertRate itself refuses split lines.
        /// </summary>
        private bool CanRevertRate(GeneralLedgerAddEditViewModel entityWithRevertedRate)
        {
            return CanEditCollection;
        }

        /// <summary>
        /// Determines whether this instance can delete.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can delete; otherwise, <c>false</c>.
        /// </returns>
        protected override bool CanDelete()
        {
            // Needs the Remove flag from CheckContextMenu and no row in edit mode.
            return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.Remove];
        }

        /// <summary>
        /// Determines whether alternative rates can be applied.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can alternative rate apply; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAlternateRateApply()
        {
            // Bank vouchers are excluded here as well as in IsJournalAlternativeRatesVisible.
            return CanEditCollection && !IsBankVoucher && _contextMenuList != null && _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] && !IsInEditMode;
        }

        /// <summary>
        /// Determines whether [can edit date].
        /// </summary>
        /// <returns>
        ///  <c>true</c> if this instance can edit date; otherwise, <c>false</c>.
        /// </returns>
        private bool CanEditDate()
        {
            // Because && binds tighter than ||, this reads as (the normal conditions plus the
            // EditDate flag) or copy-voucher mode. With IsCallingViewCopyVoucher true, the command
            // is enabled even on a read-only collection.
            return !(_isReversal || IsPreviousYearVoucher) && CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.EditDate] || IsCallingViewCopyVoucher;
        }

        /// <summary>
        /// Determines whether this instance can edit split.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can edit split; otherwise, <c>false</c>.
        /// </returns>
        private bool CanEditSplit()
        {
            // Besides the exclusions and the EditSplit flag, some line in the whole collection
            // must be ticked and have LinkedLineType S after trimming. For example, "S " counts
            // while "SP" does not.
            return !_isReversal && !IsPreviousYearVoucher && !IsBankVoucher && CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.EditSplit] &&
                Items != null && Items.Where(x => x.Enable && !string.IsNullOrWhiteSpace(x.LinkedLineType) && x.LinkedLineType.Trim() == "S").Any();
        }

        /// <summary>
        /// Determines whether this instance can line duplicate.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can line duplicate; otherwise, <c>false</c>.
        /// </returns>
        private bool CanLineDuplicate()
        {
            // Each voucher family keeps its LineDuplication flag at its own index, so the
            // enumeration used to read the array must match the one CheckContextMenu used to size
            // it.
            if (IsPreviousYearOrReversal)
            {
                return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication];
            }
            else if (IsBankVoucher)
            {
                return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.BankVoucherMenu.LineDuplication];
            }
            else return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication];
        }

        /// <summary>
        /// Reads only the global recharge switch; security and voucher type are checked in
        /// IsRechargeVisible and CanRecharge.
        /// </summary>
        public bool IsRechargeCommandVisible()
        {
            return base.VMService.ModuleService.GlobalSettings.AccEntityRecharges;
        }

        /// <summary>
        /// Reads only the global recovery switch, in the same way.
        /// </summary>
        public bool IsRecoveryCommandVisible()
        {
            return base.VMService.ModuleService.GlobalSettings.AccEntityRecoveries;
        }

        /// <summary>
        /// Determines whether this instance can split.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can split; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSplit()
        {
            // Same exclusions as CanEditSplit, but reads the Split flag.
            return !_isReversal && !IsPreviousYearVoucher && !IsBankVoucher && CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.Split];
        }

        /// <summary>
        /// Builds one alternative-rate row per foreign currency among the selected lines, fetches
        /// each currency's rate on its transaction date and on today, then opens the
        /// alternative-rates dialog with those rows. Selected lines in the company currency are
        /// skipped. If nothing selected is in a foreign currency, a warning is shown instead.
        /// </summary>
        private async void ApplyAlternateRateAction()
        {
            var curRateRequest = new List<AmountConversionDetail>();
            if (CustomSelectedItems != null && CustomSelectedItems.Where(x => x.CurrencyId != _accountingCompany.CoyCurr).Any())
            {
                List<AlternativeRates> alternatives = new List<AlternativeRates>();
                foreach (var item in CustomSelectedItems)
                {
                    // The first selected line of each currency supplies the row's date and any
                    // alternate rate it already has. Later lines in the same currency add nothing,
                    // so two USD lines on different dates yield one USD row dated like the first.
                    if (!alternatives.Where(x => x.CurrencyName == item.CurrencyId).Any() && item.CurrencyId != _accountingCompany.CoyCurr)
                    {
                        if (item.AlternateRate == null)
                        {
                            alternatives.Add(new AlternativeRates { TransactionDate = item.TransactionDate, CurrencyName = item.CurrencyId });
                        }
                        else
                        {
                            alternatives.Add(new AlternativeRates { TransactionDate = item.TransactionDate, CurrencyName = item.CurrencyId, ConversionRateString = item.AlternateRate?.ToString() });
                        }
                        // Two rate requests per currency: one at its transaction date and one at
                        // today.
                        curRateRequest.Add(new AmountConversionDetail { FromCurrency = item.CurrencyId, ConversionDate = item.TransactionDate.Value });
                        curRateRequest.Add(new AmountConversionDetail { FromCurrency = item.CurrencyId, ConversionDate = DateTime.Today });
                    }
                }

                AddIsBusy();
                CancellationToken token = CreateCurrentCancelationToken();
                try
                {
                    // Requests are grouped by conversion date so that each date needs one service
                    // call covering all its currencies. For example, USD and EUR lines dated on
                    // one earlier day produce two calls, one for that day and one for today, each
                    // asking for both currencies.
                    foreach (var item in curRateRequest.Distinct().GroupBy(x => x.ConversionDate).ToList())
                    {
                        List<CurrencyHistoryDetail> result = await base.VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(item.ToList().Select(j => j.FromCurrency).ToList(),
                                                                                                                                              item.Key.Date, token);
                        if (result != null)
                        {
                            // A requested currency for which the service returns no row gets a
                            // rate of zero. A cancellation leaves ConversionRate unset,
                            // which the next step then reads.
                            item.ToList().ForEach(x => x.ConversionRate = Convert.ToDecimal(result.Where(dbRates => dbRates.CurId == x.FromCurrency).FirstOrDefault()?.CrhRate));
                        }
                    }
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();
                // Each row takes its current rate from the request dated today and its
                // transaction-date rate from the request matching its own date. When a line's
                // transaction date is today, both rates come from a request with the same date.
                alternatives.ForEach(x => { x.CurrentRate = Convert.ToDecimal(curRateRequest.Where(dbRates => dbRates.FromCurrency == x.CurrencyName && dbRates.ConversionDate.Date == DateTime.Today.Date).FirstOrDefault().ConversionRate); x.TransactionDateRate = Convert.ToDecimal(curRateRequest.Where(dbRates => dbRates.FromCurrency == x.CurrencyName && dbRates.ConversionDate.Date == x.TransactionDate.Value.Date).FirstOrDefault().ConversionRate); });
                // The dialog receives the selected lines, the rows and
                // UpdateSummaryAndCollectionState as its callback.
                base.VMService.ModuleNavigationService.Ledger.LedgerEntryAlternativeRatesView(NavigationContext, CustomSelectedItems.ToList(), alternatives, UpdateSummaryAndCollectionState);
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.CanNotApplyAlternativeRatesMessage);
            }
        }

        /// <summary>
        /// Single refresh path after amounts change: balances first, then the per-date summary,
        /// then the host callback, so the host sees the new totals.
        /// </summary>
        private void UpdateSummaryAndCollectionState()
        {
            UpdateBaseBalance();
            UpdateSummary();
            DialogRaiseCommandChanges();
        }

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        protected override void ExecuteDelete()
        {
            // Removal is refused when any line in the voucher, selected or not, falls before the
            // ledger cut-off.
            if (Items.Where(x => x.IsBeforeCutOff).Any())
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.CannotDeleteEntriesMessage);
            }
            else if (CustomSelectedItems != null && CustomSelectedItems.Any())
            {
                var deleteList = new List<GeneralLedgerAddEditViewModel>();
                deleteList = CustomSelectedItems.ToList();
                if (deleteList.Count > 0)
                {
                    List<GeneralLedgerAddEditViewModel> tempList = new List<GeneralLedgerAddEditViewModel>();
                    // Delete works on its own list, so selection changes caused by the removals
                    // cannot alter the loop.
                    foreach (var item in CustomSelectedItems.ToList())
                    {
                        tempList.Add(item);
                    }
                    Delete(tempList);
                }
            }
        }

        /// <summary>
        /// Removes each given line and records in DeletedList those that carry a GLTId. Both
        /// accounts holding a GLTId lose their AccountId before removal. Totals are recomputed per
        /// line, then selection state, base balance and the host are refreshed once at the end.
        /// </summary>
        public void Delete(List<GeneralLedgerAddEditViewModel> itemsToDelete)
        {
            foreach (var item in itemsToDelete)
            {
                // Lines with no entity are neither removed nor recorded.
                if (item != null && item.Entity != null)
                {
                    // regardless of whether debit/credit were enabled to be edited, will always set the account id null for those have glt id
                    if (item.DebitAccount != null && item.DebitAccount.GLTId != null)
                    {
                        item.DebitAccount.AccountId = null;
                    }
                    if (item.CreditAccount != null && item.CreditAccount.GLTId != null)
                    {
                        item.CreditAccount.AccountId = null;
                    }

                    // Checked after the account ids were cleared; the GLTIds themselves are
                    // untouched, so this test still sees them.
                    if ((item.CreditAccount != null && item.CreditAccount.GLTId != null) || (item.DebitAccount != null && item.DebitAccount.GLTId != null))
                    {
                        // for entity general ledger, only the item that has glt id will add to delete list
                        _deletedList.Add(item.Entity);
                    }
                    // Removal raises OnCollectionChanged, which leaves add mode and refreshes
                    // totals and commands.
                    Remove(item);
                }
                // The summary and the recovery total are recomputed after each line, from the
                // lines still present.
                UpdateSummary();
                Summary.RecoveryTotal = Items.Select(x => x.RecoveryTotal).Sum();
            }
            OnChecked();
            UpdateBaseBalance();
            DialogRaiseCommandChanges();
        }

        /// <summary>
        /// Opens the date dialog limited by the ledger cut-off date. In copy-voucher mode it opens
        /// in CopyVoucher mode and the selection is renumbered.
        /// </summary>
        private void EditDateAction()
        {
            base.VMService.ModuleNavigationService.Ledger.LedgerEntryEditDateView(NavigationContext, _ledgerCutOffDate, ApplyEditDateAction, IsCallingViewCopyVoucher ? Enumerations.MainGridMenu.CopyVoucher : Enumerations.MainGridMenu.EditDate);
            if (IsCallingViewCopyVoucher)
            {
                if (CustomSelectedItems != null)
                {
                    // Selected lines are renumbered from 1 in their present order, so sort orders
                    // 4, 7 and 9 become 1, 2 and 3. Lines outside the selection keep their
                    // numbers.
                    int sortOrder = 1;
                    foreach (var item in CustomSelectedItems.OrderBy(x => x.SortOrderNumber))
                    {
                        item.SortOrderNumber = sortOrder++;
                    }
                }
            }
            // Leaving copy-voucher mode returns CanEditDate to its normal rules; setting false
            // does not touch the lines.
            IsCallingViewCopyVoucher = false;
        }

        private void ApplyEditDateAction(DateTime newDate)
        {
            // Not awaited: the dialog callback returns at once and the rate update finishes later.
            Task updateTask = UpdateDateAndFuncAmount(newDate);
        }

        /// <summary>
        /// Moves every selected line to the new date, then recalculates currency rates and
        /// functional amounts for that date.
        /// </summary>
        private async Task UpdateDateAndFuncAmount(DateTime newDate)
        {
            if (CustomSelectedItems != null)
            {
                foreach (var item in CustomSelectedItems)
                {
                    // IsForBulkUpdate is raised only while the date and split links of each line
                    // are rewritten.
                    item.IsForBulkUpdate = true;
                    item.TransactionDate = newDate;
                    // A new date detaches the line from any split: split type, linked line and
                    // linked line type are cleared.
                    item.IsSplitType = false;
                    item.LinkedLine = null;
                    item.LinkedLineType = null;
                    item.IsForBulkUpdate = false;
                }

                List<CurrencyHistoryDetail> _currencyRates = new List<CurrencyHistoryDetail>();
                // One rate lookup covers all selected currencies together with the company and
                // default currencies.
                _currencyRates = await GetBulkCurrencyList(CustomSelectedItems.Select(x => x.CurrencyId).Distinct().ToList(), newDate);
                CustomSelectedItems.ToList().ForEach(x =>
                {
                    // An empty or missing result is passed on as null; each line then updates its
                    // rate and its functional amount.
                    x.UpdateCurrRate(_currencyRates != null && _currencyRates.Any() ? _currencyRates : null);
                    x.UpdateFunctionalAmount();
                });

            }
            // Menu commands are re-evaluated because CanEditSplit depends on the linked line types
            // that were just cleared.
            RaiseMenuCommandChanges();
        }

        /// <summary>
        /// Gets the currency rates effective on the given date for the given currencies, together with the default,
        /// utility and accounting company currencies.
        /// </summary>
        /// <returns></returns>
        private async Task<List<CurrencyHistoryDetail>> GetBulkCurrencyList(List<string> curIds, DateTime tranDate)
        {
            // A null list becomes empty; otherwise the caller's list is extended in place.
            if (curIds == null)
            {
                curIds = new List<string>();
            }
            // The default currency code and the utility system code are always requested, plus the
            // company and local currencies when a company is known.
            curIds.AddRange(new List<string> { EnumsHelper.GetKeyValue(CurrencyConstants.DefaultCurrencyCodeUsed), EnumsHelper.GetKeyValue(CurrencyConstants.UtilitySystemCode) });
            if (_accountingCompany != null)
            {
                curIds.AddRange(new List<string> { _accountingCompany.CoyCurr, _accountingCompany.CoyLocalCurr });
            }
            List<CurrencyHistoryDetail> _currencyRates = new List<CurrencyHistoryDetail>();
            if (curIds != null && curIds.Any())
            {
                try
                {
                    CancellationToken token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    // Distinct drops repeats, such as a selected currency that is also the company
                    // currency.
                    _currencyRates = await base.VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(curIds.Distinct().ToList(), tranDate, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Returns what the service returned, or an empty list when the call was cancelled.
            return _currencyRates;
        }

        /// <summary>
        /// Opens the split dialog for the selected split group. The parent's split detail is loaded
        /// from the service when it is not already held; without one, the new-split action runs
        /// instead.
        /// </summary>
        private async void EditSpitAction()
        {
            // The predicate is repeated inside the action, so running it while the command is
            // disabled does nothing.
            if (CanEditSplit())
            {
                // Any line in the voucher before the cut-off blocks editing splits.
                if (Items.Where(x => x.IsBeforeCutOff).Any())
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.CannotEditSplitMessage);
                    return;
                }

                if (CustomSelectedItems != null && CustomSelectedItems.Where(x => x.LinkedLineType.Trim() == "S").Any())
                {
                    // The parent of a split group is the selected S line with a blank LinkedLine.
                    GeneralLedgerAddEditViewModel splitParentTransaction = CustomSelectedItems.Where(x => x.LinkedLineType.Trim() == "S" && string.IsNullOrWhiteSpace(x.LinkedLine)).FirstOrDefault();
                    // get all lines relevant to split
                    if (splitParentTransaction.SplitDetail == null || (splitParentTransaction.SplitDetail != null && string.IsNullOrWhiteSpace(splitParentTransaction.SplitDetail.GLTId)))
                    {
                        // The split header is read using the parent's debit GLTId.
                        var splitHeaderEntity = await GetSplitHeaderForSelectedItem(splitParentTransaction);
                        if (splitHeaderEntity != null)
                        {
                            // The header's id, type, calculation method and date range become the
                            // parent's SplitDetail; when that id is not blank, later opens skip
                            // the service call.
                            splitParentTransaction.SplitDetail = new GeneralLedgerTransactionSplitDetailsViewModel(new EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedgerTransactionSplitDetails { GLTId = splitHeaderEntity.GltId, SplitType = splitHeaderEntity.GsdType, CalculationMethod = splitHeaderEntity.GsdCalcMethod, StartDate = splitHeaderEntity.GsdStartDate.Value, EndDate = splitHeaderEntity.GsdEndDate.Value }, NavigationContext);
                        }
                    }

                    if (splitParentTransaction.SplitDetail != null)
                    {
                        base.VMService.ModuleNavigationService.Ledger.EntityLedgerEntrySplitView(NavigationContext, this, _accountingCompany, _voucherNumber, splitParentTransaction.SplitDetail);
                    }
                    else
                    {
                        // Without split details, the user gets the split dialog for a new split.
                        SplitActionCommand.Execute(true);
                    }
                }
            }
        }

        /// <summary>
        /// Lines the duplicate action.
        /// </summary>
        private void LineDuplicateAction()
        {
            // Copies each selected line to the end of the collection, provided every selected line
            // passes validation; if any fails, nothing is copied.
            if (CustomSelectedItems != null && CustomSelectedItems.All(x => x.Validate()))
            {
                // Raises the line-level document busy indicator for this navigation context
                // through the Messenger token; the same token lowers it after the copies.
                Messenger.Default.Send(new LedgerCloudDocumentWrapper { ContextId = base.NavigationContext != null ? base.NavigationContext.ID : string.Empty, MarkIsBusy = true }, "LineLevelDocumentBusyIndicator");

                foreach (var item in CustomSelectedItems.ToList())
                {
                    // Copies get this collection's callbacks and no end-of-month date restriction.
                    var itemToInsert = new GeneralLedgerAddEditViewModel(NavigationContext, _accountingCompany, _voucherNumber, TypeOfVoucher, OnChecked, UpdateSummaryAndCollectionState, ValidateSelectedAccountCurrency, false, _setRecoveryTotalAmount);
                    itemToInsert.CopyTransaction(item);
                    // The flag sends IncrementLineCounters down the duplicate branch. With a
                    // highest sort order of 5, duplicating two lines numbers the copies 6 and 7.
                    _isDuplicateRecord = true;
                    IncrementLineCounters(itemToInsert);
                    InsertItem(Items.Count(), itemToInsert);
                    // Totals are refreshed after each inserted copy.
                    UpdateSummary();
                    UpdateBaseBalance();
                }
                DialogRaiseCommandChanges();
                OnChecked();
                Messenger.Default.Send(new LedgerCloudDocumentWrapper { ContextId = base.NavigationContext != null ? base.NavigationContext.ID : string.Empty, MarkIsBusy = false }, "LineLevelDocumentBusyIndicator");
            }
        }

        /// <summary>
        /// Determines whether this instance can recharge.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can recharge; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRecharge()
        {
            // Recharge needs a General or Bank voucher with its Recharge flag, and it looks only
            // at the first selected line. That line must have no recovery lines and must either
            // already carry both a recharge code and an account type, or allow recharges.
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && ((_typeOfVoucher == JournalType.General && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge]) || (_typeOfVoucher == JournalType.Bank && _contextMenuList[(int)Enumerations.BankVoucherMenu.Recharge])) && CustomSelectedItems != null
                && CustomSelectedItems.Any() && CustomSelectedItems.FirstOrDefault() != null && !CustomSelectedItems.FirstOrDefault().HasRecoveryLines && ((!string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().RechargeCode) && !string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().RechargeAccountType)) || (CustomSelectedItems != null && CustomSelectedItems.FirstOrDefault().IsRechargeEnable));
        }

        /// <summary>
        /// Recharges the action.
        /// </summary>
        private void RechargeAction()
        {
            // Clearing the row target makes SetRechargeParameters apply the reply to the first
            // selected line.
            _selectedRechargeRecoveryItem = null;
            if (CustomSelectedItems != null && CustomSelectedItems.Any())
            {
                // The reply handler is registered on the navigation context id before the dialog
                // opens, and it unregisters itself when the reply arrives.
                Messenger.Default.Register<Dictionary<string, object>>(this, base.NavigationContext.ID, SetRechargeParameters);
                // The first selected line's existing code and type prefill the dialog; the company
                // id is passed when the accounting company has a company.
                base.VMService.ModuleNavigationService.Common.AddEditRechargeLinesDialogView(NavigationContext, CustomSelectedItems.FirstOrDefault().RechargeCode, CustomSelectedItems.FirstOrDefault().RechargeAccountType, true, _accountingCompany != null && _accountingCompany.Company != null ? _accountingCompany.Company.CmpId : null);
            }
        }

        /// <summary>
        /// Determines whether this instance can recovery.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can recovery; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRecovery()
        {
            // Counterpart of CanRecharge: the first selected line must have neither a recharge
            // code nor an account type, and must either already have recovery lines or allow
            // recovery.
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && ((_typeOfVoucher == JournalType.General && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery]) || (_typeOfVoucher == JournalType.Bank && _contextMenuList[(int)Enumerations.BankVoucherMenu.Recovery])) && CustomSelectedItems != null
                && CustomSelectedItems.Any() && (string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().RechargeCode) && string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().RechargeAccountType)) && ((CustomSelectedItems != null && CustomSelectedItems.FirstOrDefault().HasRecoveryLines) || (CustomSelectedItems != null && CustomSelectedItems.FirstOrDefault().IsRecoveryEnable));
        }

        /// <summary>
        /// Recoveries the action.
        /// </summary>
        private void RecoveryAction()
        {
            if (CustomSelectedItems != null && CustomSelectedItems.Any() && _accountingCompany != null) // should not be null if in edit mode
            {
                _selectedRechargeRecoveryItem = null;
                Messenger.Default.Register<GeneralLedgerTransactionDetailRecoveryMain>(this, base.NavigationContext.ID, SetRecoveryParameters);
                // The recovery dialog is keyed by the credit GLTId, falling back to the debit
                // GLTId and then to an empty string.
                string transactionId = !string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().CreditAccount.GLTId) ? CustomSelectedItems.FirstOrDefault().CreditAccount.GLTId : !string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().DebitAccount.GLTId) ? CustomSelectedItems.FirstOrDefault().DebitAccount.GLTId : string.Empty;
                // The dialog receives the first selected line itself, and SetRecoveryParameters
                // later reads that line's RecoveryDetails back.
                base.VMService.ModuleNavigationService.Ledger.AddEditEntityLedgerRecoveryDialogView(NavigationContext, transactionId, CustomSelectedItems.FirstOrDefault(), _accountingCompany.ChhId, _accountingCompany.CoyId, CustomSelectedItems.FirstOrDefault().CurrencyId, _accountingCompany.Company.CmpId, _accountingCompany.CoyCurr, CustomSelectedItems.First().NotValidForRR, !CanRecovery());
            }
        }

        /// <summary>
        /// Recovery reply handler. It unregisters first so it runs once per dialog, marks the
        /// context dirty, updates the target line's recovery flag and total, then recalculates
        /// every line's recovery total and the summary.
        /// </summary>
        private void SetRecoveryParameters(GeneralLedgerTransactionDetailRecoveryMain recoveryLines)
        {
            Messenger.Default.Unregister<GeneralLedgerTransactionDetailRecoveryMain>(this, base.NavigationContext.ID, SetRecoveryParameters);
            AddIsDirty();
            if (CustomSelectedItems != null && CustomSelectedItems.Any() && _selectedRechargeRecoveryItem == null)
            {
                GeneralLedgerAddEditViewModel selectedRecoveryLine = CustomSelectedItems.FirstOrDefault();
                if (selectedRecoveryLine != null)
                {
                    // The flag and total come from the line's own RecoveryDetails list. For
                    // example, details of 100 and 50 in transaction currency give 150, and an
                    // empty or null list clears the flag and gives 0.
                    selectedRecoveryLine.HasRecoveryLines = selectedRecoveryLine.RecoveryDetails != null && selectedRecoveryLine.RecoveryDetails.Any();
                    selectedRecoveryLine.RaiseNotvalidForRR();
                    selectedRecoveryLine.RecoveryTotal = selectedRecoveryLine.RecoveryDetails != null && selectedRecoveryLine.RecoveryDetails.Any() ? selectedRecoveryLine.RecoveryDetails.Select(x => x.AmountCurrency).Sum() : 0;
                }
            }
            else if (_selectedRechargeRecoveryItem != null)
            {
                // Row-opened dialog: the lines matching the row's ID take its recovery state, then
                // the row target is cleared.
                Items.ToList().Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                {
                    x.HasRecoveryLines = _selectedRechargeRecoveryItem.RecoveryDetails != null && _selectedRechargeRecoveryItem.RecoveryDetails.Any();
                    x.RaiseNotvalidForRR();
                    x.RecoveryTotal = _selectedRechargeRecoveryItem.RecoveryDetails != null && _selectedRechargeRecoveryItem.RecoveryDetails.Any() ? _selectedRechargeRecoveryItem.RecoveryDetails.Select(y => y.AmountCurrency).Sum() : 0;
                });
                _selectedRechargeRecoveryItem = null;
            }

            if (Items != null && Items.Any() && Summary != null)
            {
                Items.ToList().ForEach(x =>
                {
                    if (x != null && x.RecoveryDetails != null && x.RecoveryDetails.Any())
                    {
                        // Every line with details is then recalculated through
                        // UpdateRecoveryAmount, which replaces the plain sum set above for those
                        // lines. The summary takes the sum over all lines.
                        x.RecoveryTotal = x.UpdateRecoveryAmount(x.RecoveryDetails.Select(y => y.AmountCurrency).Sum());
                    }
                });
                Summary.RecoveryTotal = Items.Select(x => x.RecoveryTotal).Sum();
            }
            // Re-evaluating commands matters here, because CanRecharge and CanRecovery depend on
            // HasRecoveryLines.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Recharges the recovery.
        /// </summary>
        private void RechargeRecovery(GeneralLedgerAddEditViewModel selectedItem)
        {
            if (selectedItem != null && _accountingCompany != null) // should not be null if in edit mode
            {
                // The row becomes the reply target. A recharge code opens the recharge dialog;
                // otherwise, recovery lines open the recovery dialog. A row with neither opens
                // nothing but stays recorded as the target.
                _selectedRechargeRecoveryItem = selectedItem;
                if (!string.IsNullOrEmpty(selectedItem.RechargeCode))
                {
                    Messenger.Default.Register<Dictionary<string, object>>(this, base.NavigationContext.ID, SetRechargeParameters);
                    base.VMService.ModuleNavigationService.Common.AddEditRechargeLinesDialogView(NavigationContext, _selectedRechargeRecoveryItem.RechargeCode, _selectedRechargeRecoveryItem.RechargeAccountType, true, _accountingCompany.Company.CmpId);
                }
                else if (selectedItem.HasRecoveryLines)
                {
                    Messenger.Default.Register<GeneralLedgerTransactionDetailRecoveryMain>(this, base.NavigationContext.ID, SetRecoveryParameters);
                    string transactionId = !string.IsNullOrEmpty(selectedItem.CreditAccount.GLTId) ? selectedItem.CreditAccount.GLTId : !string.IsNullOrEmpty(selectedItem.DebitAccount.GLTId) ? selectedItem.DebitAccount.GLTId : string.Empty;
                    // Empty lists are created so the dialog has somewhere to add recovery lines
                    // and to record deleted ones.
                    if (selectedItem.RecoveryDetails == null)
                    {
                        selectedItem.RecoveryDetails = new List<GeneralLedgerTransactionDetailRecoveryMain>();
                    }
                    if (selectedItem.Entity.DeletedRecoveryLinesId == null)
                    {
                        selectedItem.Entity.DeletedRecoveryLinesId = new List<string>();
                    }
                    // The dialog opens read-only when the collection is not editable.
                    base.VMService.ModuleNavigationService.Ledger.AddEditEntityLedgerRecoveryDialogView(NavigationContext, transactionId, selectedItem, _accountingCompany.ChhId, _accountingCompany.CoyId, selectedItem.CurrencyId, _accountingCompany.Company.CmpId, _accountingCompany.CoyCurr, selectedItem.NotValidForRR, !CanEditCollection);
                }
            }
        }

        /// <summary>
        /// Recharge reply handler. The dictionary carries RechargeCompanyType and
        /// RechargeCompanyCode, and on the context-menu path also CustomerId.
        /// </summary>
        private async void SetRechargeParameters(Dictionary<string, object> recharge)
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, base.NavigationContext.ID, SetRechargeParameters);
            if (recharge != null)
            {
                // The chart header's recharge accounts are fetched on the first reply and then
                // cached. If that fetch yields nothing, the field stays null and the reply falls
                // to the warning branch.
                if (_rechargeDetailsFromChartHdr == null)
                {
                    await GetRechargeDetailsFromChartHeader(_accountingCompany.ChhId);
                }
                if (recharge != null && CustomSelectedItems != null && CustomSelectedItems.Any() && _selectedRechargeRecoveryItem == null)
                {
                    CompanyTypeEnum? companyType = (CompanyTypeEnum)recharge["RechargeCompanyType"];
                    // True only when the line has a debit account id and no credit account id. In
                    // that case the recharge account replaces the debit selection; in every other
                    // case it replaces the credit selection.
                    bool isDebitAccount = CustomSelectedItems.FirstOrDefault().DebitAccount != null && !string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().DebitAccount.AccountId) && CustomSelectedItems.FirstOrDefault().DebitAccount != null && string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().CreditAccount.AccountId);
                    CustomSelectedItems.FirstOrDefault().RechargeCode = (string)recharge["RechargeCompanyCode"];
                    // The account type is the TypeCode of the RechargeRecoveryType metadata
                    // attached to the company type.
                    CustomSelectedItems.FirstOrDefault().RechargeAccountType = companyType != null && companyType.HasValue ? EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(companyType.Value).TypeCode : null;
                    CustomSelectedItems.FirstOrDefault().CustomerId = (string)recharge["CustomerId"];
                    // Vessel, InterCompanyGroup and Client each use their own chart-header
                    // account, currency type and currency, provided the chart header defines that
                    // account.
                    if (companyType == CompanyTypeEnum.Vessel && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                    {
                        SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId, isDebitAccount);
                    }
                    else if (companyType == CompanyTypeEnum.InterCompanyGroup && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                    {
                        SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId, isDebitAccount);
                    }
                    else if (companyType == CompanyTypeEnum.Client && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                    {
                        SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId, isDebitAccount);
                    }
                    else
                    {
                        // With no matching account, the line's recharge fields are cleared and a
                        // warning names the company type. Returning here skips the recharge total
                        // and the command refresh.
                        CustomSelectedItems.FirstOrDefault().RechargeCode = null;
                        CustomSelectedItems.FirstOrDefault().RechargeAccountType = null;
                        CustomSelectedItems.FirstOrDefault().CustomerId = null;
                        base.VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format( "{0} recharge missing in chart header", EnumsHelper.GetDescription(companyType.Value)));
                        return;
                        
                    }
                }
                else if (_selectedRechargeRecoveryItem != null)
                {
                    // Row-opened dialog: the same account choice is applied through
                    // SetRechargeAccounts to the lines with the row's ID.
                    GeneralLedgerAddEditViewModel selectedRechargeLine = Items.ToList().Where(x => x.ID == _selectedRechargeRecoveryItem.ID).FirstOrDefault();
                    bool isDebitAccount = selectedRechargeLine.DebitAccount != null && !string.IsNullOrEmpty(selectedRechargeLine.DebitAccount.AccountId) && selectedRechargeLine.DebitAccount != null && string.IsNullOrEmpty(selectedRechargeLine.CreditAccount.AccountId);
                    CompanyTypeEnum? companyType = (CompanyTypeEnum)recharge["RechargeCompanyType"];
                    if (companyType == CompanyTypeEnum.Vessel && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                    {
                        SetRechargeAccounts((string)recharge["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId, isDebitAccount);
                    }
                    else if (companyType == CompanyTypeEnum.InterCompanyGroup && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                    {
                        SetRechargeAccounts((string)recharge["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId, isDebitAccount);
                    }
                    else if (companyType == CompanyTypeEnum.Client && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                    {
                        SetRechargeAccounts((string)recharge["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId, isDebitAccount);
                    }
                    else
                    {
                        Items.ToList().Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x => { x.RechargeCode = null; x.RechargeAccountType = null; });
                        base.VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} recharge missing in chart header", EnumsHelper.GetDescription(companyType.Value)));
                        return;
                    }
                    _selectedRechargeRecoveryItem = null;
                }
            }
            if (Items != null && Items.Any() && Summary != null)
            {
                // Recharge total: the base amounts of lines with a recharge code, positive for
                // lines with no credit account id and negated otherwise. For example, a debit line
                // of 200 and a credit line of 50 give 150; null amounts add nothing.
                Summary.RechargeTotal = Items.Where(x => x.RechargeCode!=null).Sum(y => string.IsNullOrWhiteSpace(y.CreditAccountId) ? y.AmountBase : (y.AmountBase == null ? null : -y.AmountBase));
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Row variant of SetAccountForRecharge: it also writes the recharge code and the account
        /// type, and it changes every line with the target row's ID.
        /// </summary>
        private void SetRechargeAccounts(string rechargeCode, Nullable<CompanyTypeEnum> rechargeCompanyType, string rechargeAccountId, string rechargeAccountName, string chhId, ChartDetailCurrencyType rechargeCurrencyType, string rechargeCurrencyId, bool isDebitAccount)
        {
            if (isDebitAccount)
            {

                Items.ToList().Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                {
                    x.RechargeCode = rechargeCode;
                    x.RechargeAccountType = rechargeCompanyType != null && rechargeCompanyType.HasValue ? EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(rechargeCompanyType.Value).TypeCode : null;
                    x.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = rechargeAccountId, ChartDescription = rechargeAccountName, ChartHeaderId = chhId, ChartCurrencyType = rechargeCurrencyType, ChartCurrencyId = rechargeCurrencyId }, NavigationContext);
                });
            }
            else
            {
                Items.ToList().Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                {
                    x.RechargeCode = rechargeCode;
                    x.RechargeAccountType = rechargeCompanyType != null && rechargeCompanyType.HasValue ? EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(rechargeCompanyType.Value).TypeCode : null;
                    x.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = rechargeAccountId, ChartDescription = rechargeAccountName, ChartHeaderId = chhId, ChartCurrencyType = rechargeCurrencyType, ChartCurrencyId = rechargeCurrencyId }, NavigationContext);
                });
            }

        }

        /// <summary>
        /// Function to set account in the debit/credit account lookup control given the relevant recharge details.
        /// </summary>
        /// <param name="rechargeAccountId"></param>
        /// <param name="rechargeAccountName"></param>
        /// <param name="chhId"></param>
        /// <param name="rechargeCurrencyType"></param>
        /// <param name="rechargeCurrencyId"></param>
        /// <param name="isDebitAccount"></param>
        private void SetAccountForRecharge(string rechargeAccountId, string rechargeAccountName, string chhId, ChartDetailCurrencyType rechargeCurrencyType, string rechargeCurrencyId, bool isDebitAccount)
        {
            // Only the first selected line changes; SetRechargeParameters has already written its
            // code and type.
            if (CustomSelectedItems != null)
            {
                if (isDebitAccount)
                {
                    CustomSelectedItems.FirstOrDefault().DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = rechargeAccountId, ChartDescription = rechargeAccountName, ChartHeaderId = chhId, ChartCurrencyType = rechargeCurrencyType, ChartCurrencyId = rechargeCurrencyId }, NavigationContext);
                }
                else
                {
                    // The credit branch takes the chart header id from the accounting company,
                    // which is the same id the callers pass.
                    CustomSelectedItems.FirstOrDefault().CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = rechargeAccountId, ChartDescription = rechargeAccountName, ChartHeaderId = _accountingCompany.ChhId, ChartCurrencyType = rechargeCurrencyType, ChartCurrencyId = rechargeCurrencyId }, NavigationContext);
                }

            }
        }

        /// <summary>
        /// Will return & set the Recharge Account Details.
        /// </summary>
        /// <param name="chhId"></param>
        private async Task GetRechargeDetailsFromChartHeader(string chhId)
        {
            // The previous token is released before a new one is created for this call; the busy
            // state covers the fetch.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            base.AddIsBusy();
            RechargeDetailsFromChartHeaderResponse _rechargeDetailsFromChartHeader = null;
            try
            {
                _rechargeDetailsFromChartHeader = await base.VMService.DataService.AccountsServiceCoreAPI.GetRechargeDetailsFromChartHdr(chhId, token);
            }
            catch (OperationCanceledException) { }
            // A cancelled or empty response keeps the earlier cached details, which are null on
            // the first call.
            if (_rechargeDetailsFromChartHeader != null)
            {
                _rechargeDetailsFromChartHdr = new RechargeDetailsFromChartHeaderResponseViewModel(_rechargeDetailsFromChartHeader, NavigationContext);
            }

            RemoveIsBusy();
        }

        private void SplitAction()
        {
            // Opens the split dialog for a new split when at least one selected line is not of
            // linked type S; this comparison uses the untrimmed value.
            if (CustomSelectedItems != null && CustomSelectedItems.Where(x => x.LinkedLineType != "S").Any())
            {
                base.VMService.ModuleNavigationService.Ledger.EntityLedgerEntrySplitView(NavigationContext, this, _accountingCompany, _voucherNumber);
            }
        }

        /// <summary>
        /// This method will prompt the user as to whether he wants to overwrite the existing documents and then will bring the add attachment dialog.
        /// </summary>
        private void OpenDialogWithOverrideConfirmation(List<GeneralLedgerAddEditViewModel> selectedItems)
        {
            // Asks before replacing documents. The text mentions "some of the selected lines" only
            // when more than one line is passed, and only a Yes answer goes on to the file dialog.
            DialogParameters parameters = new DialogParameters()
            {
                Content = "Document is already attached" + ((selectedItems.Count > 1 ? " to some of the selected lines" : string.Empty)) + ".\nDo you want to override?",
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
            base.VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// Browse file and will invoke the ledger navigation service to open the AddAttachement module, passing all the parameters needed for the document.
        /// </summary>
        private void BrowseFile(List<GeneralLedgerAddEditViewModel> selectedItems)
        {
            // Opens a file dialog with the ledger document parameters. When the user confirms with
            // at least one file, it hands the company id, the selected lines and the file names to
            // the attachment navigation.
            base.VMService.DialogService.OpenFileDialog(LedgerCloudDocumentWrapper.GetDialogParameters(true),
                (b, result) =>
                {
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        base.VMService.ModuleNavigationService.Ledger.AddAttachmentLedgerNavigation(base.NavigationContext, _accountingCompany.CoyId, string.Empty, selectedItems, result.FileNames);
                    }
                });
        }

        /// <summary>
        /// Will view the attached document for the transaction. The account (debit or credit account) invoking the function needs to be associated
        /// with a valid glt id to enable documentation and this function will view the relevant document
        /// </summary>
        /// <param name="item"></param>
        private async void ViewDocumentAction(GeneralLedgerAddEditViewModel item)
        {
            // Shows the first cloud document matching the line's transaction. The debit GLTId is
            // used when the debit side has an attachment and an id; otherwise the credit side's is
            // used.
            if (item != null && ((item.DebitAccount != null && item.DebitAccount.IsDocumentAttached) || (item.CreditAccount != null && item.CreditAccount.IsDocumentAttached)))
            {
                string gltId = null;
                if (item != null && item.DebitAccount != null && item.DebitAccount.IsDocumentAttached && !string.IsNullOrWhiteSpace(item.DebitAccount.GLTId))
                {
                    gltId = item.DebitAccount.GLTId;
                }
                else if (item != null && item.CreditAccount != null && item.CreditAccount.IsDocumentAttached && !string.IsNullOrWhiteSpace(item.CreditAccount.GLTId))
                {
                    gltId = item.CreditAccount.GLTId;
                }
                CloudDocumentDetailsSearchResponse result = null;
                base.AddIsBusy();
                try
                {
                    // The search asks for uploaded documents of the ProductItemDocuments category
                    // in this company. It runs on a new CancellationToken that nothing signals, so
                    // the view model's own cancellation does not stop it.
                    result = await base.VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(new CloudDocumentDetailsSearchRequest { MatchedIdentifiers = new List<string> { gltId }, DocumentCategories = new List<string> { EnumsHelper.GetKeyValue(DocumentCategory.ProductItemDocuments) }, CloudUploadStatus = Convert.ToInt16(EnumsHelper.GetKeyValue(CloudUploadStatus.UploadedToCloud)), CoyId = _accountingCompany.CoyId }, new CancellationToken());
                }
                catch (OperationCanceledException) { }
                base.RemoveIsBusy();
                if (result != null)
                {
                    // Response fields are copied one to one. A missing or unknown upload status
                    // becomes ReadyForUploadToCloud, and the category is parsed from its
                    // description.
                    CloudDocumentSearchResponseViewModel vm = new CloudDocumentSearchResponseViewModel(new CloudDocumentSearchResponse
                    {
                        CloudDocumentIdentifier = result.CloudDocumentIdentifier,
                        CloudUploadStatus = result.CloudUploadStatus == null || !EnumsHelper.HasValidEnumById<CloudUploadStatus>(result.CloudUploadStatus.Value.ToString()) ? CloudUploadStatus.ReadyForUploadToCloud : EnumsHelper.TryGetEnumById<CloudUploadStatus>(result.CloudUploadStatus.Value.ToString()).GetValueOrDefault(),
                        CompanyId = result.CompanyId,
                        CoyId = result.CoyId,
                        CrewId = result.CrewId,
                        DocumentCateogoryDescription = result.DocumentCateogoryDescription,
                        DocumentCateogoryId = result.DocumentCateogoryId,
                        DocumentCategory = (DocumentCategory)Enum.Parse(typeof(DocumentCategory), EnumsHelper.GetEnumItemFromKeyValue(typeof(DocumentCategory), result.DocumentCateogoryDescription)),
                        MatchedId = result.MatchedId,
                        ThumbnailIdentifier = result.ThumbnailIdentifier,
                        VesselId = result.VesselId,
                        DocumentFilename = result.DocumentFilename,
                        DocumentSizeInBytes = result.DocumentSizeInBytes,
                        UploadDate = result.UploadDate,
                        DocumentDescription = result.DocumentDescription,
                        UploadBy = result.UploadBy,
                        EntityReference2 = result.EntityReference2,
                        EntityReference1 = result.EntityReference1,
                        IsFileSync = result.IsFileSync,
                        CanRequestDocument = result.CanRequestDocument
                    }, NavigationContext, false, false);
                    // The file type is the enum value whose key equals Path.GetExtension of the
                    // file name, which includes the leading dot ("invoice.pdf" gives ".pdf"). No
                    // match gives the enum's default value.
                    vm.FileType = EnumsHelper.GetValues<DocumentFileType>().FirstOrDefault(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(vm.DocumentFilename));
                    await vm.ViewFile();
                    // The temporary view model is cleaned up once viewing has been awaited.
                    vm.Cleanup();
                }
            }
        }

        private void RevertRate(GeneralLedgerAddEditViewModel item)
        {
            // Split lines keep their alternate rate and get a warning; other lines need the user's
            // confirmation.
            if (item != null && item.IsSplitType)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.CanNotRevertAlternativeRateMessage);
            }
            else
            {
                DialogParameters parameters = new DialogParameters()
                {
                    Content = Messages.RevertAlternativeMessage,
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // The rate is cleared only when an alternate rate, an amount and a base
                        // amount are all present; Amount is then assigned again and the host is
                        // refreshed.
                        if (value == true && item.AlternateRate.HasValue && item.Amount.HasValue && item.AmountBase.HasValue)
                        {
                            item.AlternateRate = null;
                            item.Amount = item.Amount;
                            DialogRaiseCommandChanges();
                        }
                    }
                };
                base.VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Runs on each tick or untick of a line and after deletions and add-state changes. It
        /// keeps split groups ticked together, recomputes select-all, rebuilds the menu and
        /// refreshes the host. The argument is the line that changed, or null.
        /// </summary>
        private void OnChecked(GeneralLedgerAddEditViewModel item = null)
        {
            SelectCorrespondingSplitTransactions(item);
            int count = Items.Where(listItem => !listItem.IsBeforeCutOff).Count();
            // Select-all is reported when every line outside the cut-off is selected and there is
            // at least one such line. With three lines, one of them before the cut-off, selecting
            // the other two reports it; with only cut-off lines it stays false.
            _isSelectAll = CustomSelectedItems != null && (CustomSelectedItems.Where(x => !x.IsBeforeCutOff).Count() == count && count > 0);
            RaisePropertyChanged(() => IsSelectAll);
            RefreshContextMenu();
            DialogRaiseCommandChanges();
        }

        private void SelectCorrespondingSplitTransactions(GeneralLedgerAddEditViewModel item)
        {
            // A split line's tick spreads to every line whose SortOrderNumber, cast to int, equals
            // its own.
            if (item != null && item.IsSplitType)
            {
                Items.Where(x => x.SortOrderNumber.HasValue && (int)x.SortOrderNumber.Value == (int)item.SortOrderNumber.Value).ToList().ForEach(y => y.CheckSplitChild(item.Enable));
            }
        }

        private void RefreshAttachDocumentDetailTab()
        {
            if (DetailsView != null)
            {
                // The attach-document tab shows a line only when no line is being added, nothing
                // is unsaved, and the selection is one line or lines of one sort-order group. It
                // then shows the selected line with the lowest sort order; anything else clears
                // the tab.
                if (!IsAddnew && !base.NavigationContext.IsDirty && CustomSelectedItems != null && (CustomSelectedItems.Count() == 1 || CustomSelectedItems.Where(x => x.SortOrderNumber.HasValue).ToList().Select(x => (int)x.SortOrderNumber.Value).Distinct().Count() == 1))
                {
                    DetailsView.Refresh(CustomSelectedItems.OrderBy(x => x.SortOrderNumber).FirstOrDefault());
                }
                else
                {
                    DetailsView.Refresh(null);
                }
            }
        }

        private void RefreshContextMenu()
        {
            // Read-only collections keep their menu as it is. Order matters: flags first, then
            // command re-evaluation against them, then the menu items.
            if (CanEditCollection)
            {
                CheckContextMenu();
                RaiseCommandChanges();
                LedgerContextMenu = InitialiseLedgerContextMenu();
            }
        }

        private void UpdateBaseBalance()
        {
            if (Summary != null)
            {
                // The debit total sums base amounts of lines with a debit account, and the credit
                // total does the same for lines with a credit account. Each is rounded to two
                // places with Math.Round's default half-to-even rule, so 10.125 becomes 10.12. A
                // line with both accounts counts on both sides. BaseBalance is debit minus credit,
                // so 250.00 and 200.00 give 50.00.
                Summary.DebitBalance = Math.Round(Items.Where(gl => gl.DebitAccount != null && gl.DebitAccount.AccountId != null).Sum(gl => gl.AmountBase.HasValue ? gl.AmountBase.Value : 0.0m), 2);
                Summary.CreditBalance = Math.Round(Items.Where(gl => gl.CreditAccount != null && gl.CreditAccount.AccountId != null).Sum(gl => gl.AmountBase.HasValue ? gl.AmountBase.Value : 0.00m), 2);
                Summary.BaseBalance = Summary.DebitBalance - Summary.CreditBalance;
                Summary.Count = Count;
                Summary.RechargeTotal = Items.Where(x => x.RechargeCode != null).Sum(y => string.IsNullOrWhiteSpace(y.CreditAccountId) ? y.AmountBase : (y.AmountBase == null ? null : -y.AmountBase));
            }
        }

        private void UpdateSummary()
        {
            List<GeneralLedgerAddEditViewModel> transactions = null;
            transactions = Items.ToList();
            foreach (var item in Items)
            {
                RaisePropertyChanged(() => item.AllowFunctionalCurrencyToBeManuallyEntered);
            }

            // Per-date debit totals of lines with a debit account, keyed by the date part of
            // TransactionDate.
            List<BalanceByDateSummary> debitSummaries = transactions.Where(item => item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId))
                .GroupBy(item => item.TransactionDate.Value.Date)
                .Select(grp => new BalanceByDateSummary
                {
                    SummaryDate = grp.Key,
                    TotalDebitBalance = grp.Sum(gl => gl.AmountBase.HasValue ? gl.AmountBase.Value : 0.00m),
                    TotalCreditBalance = 0,
                    SummaryBalance = 0
                }).ToList();

            BalanceByDateSummary[] creditSummaries = transactions.Where(item => item.CreditAccount != null && !string.IsNullOrEmpty(item.CreditAccount.AccountId))
                .GroupBy(item => item.TransactionDate.Value.Date)
                .Select(grp => new BalanceByDateSummary
                {
                    SummaryDate = grp.Key,
                    TotalDebitBalance = 0,
                    TotalCreditBalance = grp.Sum(gl => gl.AmountBase.HasValue ? gl.AmountBase.Value : 0.00m),
                    SummaryBalance = 0
                }).ToArray();

            // Dates that have credits but no debits, found as credit rows whose group join finds
            // no debit row.
            List<BalanceByDateSummary> creditOnlySummaries = creditSummaries
                .GroupJoin(debitSummaries, credit => credit.SummaryDate, debit => debit.SummaryDate, (credit, grp) => new { credit, grp })
                .Where(b => !b.grp.Any())
                .Select(b => b.credit)
                .ToList();

            var matchedSummaries = debitSummaries
                .Join(creditSummaries, debit => debit.SummaryDate, credit => credit.SummaryDate, (debit, credit) => new { DebitSummary = debit, CreditSummary = credit })
                .ToList();
            // For dates with both, the credit total is copied into the debit row, which becomes
            // the single row for that date.
            matchedSummaries.ForEach(c => c.DebitSummary.TotalCreditBalance = c.CreditSummary.TotalCreditBalance);

            debitSummaries.AddRange(creditOnlySummaries);
            // Each row's balance is debit minus credit. A day with debit 100 and credit 100 gives
            // 0, and a day with only a credit of 40 gives -40. IsBalanceByDateValid reads these
            // balances.
            debitSummaries.ForEach(bd => bd.SummaryBalance = bd.TotalDebitBalance - bd.TotalCreditBalance);

            if (Summary != null)
            {
                if (Summary.SummaryCollection == null)
                {
                    Summary.SummaryCollection = new SpecialisedObservableCollection<BalanceByDateSummary>(debitSummaries);
                }
                // The contents are replaced and then a new collection instance is assigned, so
                // bindings to SummaryCollection see a property change as well as the item changes.
                Summary.SummaryCollection.RemoveRange(Summary.SummaryCollection);
                Summary.SummaryCollection.AddRange(debitSummaries);
                Summary.SummaryCollection = new SpecialisedObservableCollection<BalanceByDateSummary>(Summary.SummaryCollection);
            }
        }

        protected List<MenuItem> InitialiseLedgerContextMenu()
        {
            // Builds menu items for the voucher type. General gets its full list, with Recharge
            // and Recovery only when visible; Bank gets three items; reversal and
            // retained-earnings types get three others. An empty list comes back when the flags
            // were never sized. Whether an item is enabled comes from its command's can-execute,
            // not from this list.
            List<MenuItem> contextMenu = new List<MenuItem>();
            if (_contextMenuList != null)
            {
                if (TypeOfVoucher == JournalType.General)
                {
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.AlternativeRates), Command = AlternateRateCommand, Icon = new ResourceIcon("AlternateRateGeometry") });
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Remove), Command = DeleteCommand, Icon = new ResourceIcon("RemoveGeometry") });
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.EditDate), Command = EditDateCommand, Icon = new ResourceIcon("EditGeometry") });
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.LineDuplication), Command = LineDuplicationCommand, Icon = new ResourceIcon("CopyGeometry") });
                    if (IsRechargeVisible)
                    {
                        contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Recharge), Command = RechargeCommand, Icon = new ResourceIcon("RechargeGeometry") });
                    }
                    if (IsRecoveryVisible)
                    {
                        contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Recovery), Command = RecoveryCommand, Icon = new ResourceIcon("RecoveryGeometry") });
                    }
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Split), Command = SplitActionCommand, Icon = new ResourceIcon("SplitGeometry") });
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.EditSplit), Command = EditSplitCommand, Icon = new ResourceIcon("EditGeometry") });
                }
                else if (TypeOfVoucher == JournalType.Bank)
                {
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.BankVoucherMenu.LineDuplication), Command = LineDuplicationCommand, Icon = new ResourceIcon("CopyGeometry") });
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.BankVoucherMenu.Remove), Command = DeleteCommand, Icon = new ResourceIcon("RemoveGeometry") });
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.BankVoucherMenu.EditDate), Command = EditDateCommand, Icon = new ResourceIcon("EditGeometry") });
                }
                else
                {
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.AlternativeRates), Command = AlternateRateCommand, Icon = new ResourceIcon("AlternateRateGeometry") });
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.Remove), Command = DeleteCommand, Icon = new ResourceIcon("RemoveGeometry") });
                    contextMenu.Add(new MenuItem { Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication), Command = LineDuplicationCommand, Icon = new ResourceIcon("CopyGeometry") });
                }
            }
            return contextMenu;
        }

        protected override void RaiseCommandChanges()
        {
            // Order: menu commands first, then the host callback when set, the add-button flag,
            // and finally the base class commands.
            RaiseMenuCommandChanges();
            if (DialogRaiseCommandChanges != null)
            {
                DialogRaiseCommandChanges();
            }
            RaisePropertyChanged(() => ShowAddButton);
            base.RaiseCommandChanges();
        }

        protected void RaiseMenuCommandChanges()
        {
            // Reading each property creates its command on first use, so each menu command here
            // gets re-evaluated.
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
            if (ExportWithRecoveriesCommand != null)
            {
                ExportWithRecoveriesCommand.RaiseCanExecuteChanged();
            }
        }

        private void CheckContextMenu()
        {
            // Recomputes the flags from scratch on each call, starting all false. For General
            // vouchers, one selected line (when not adding) enables Remove, LineDuplication,
            // AlternativeRates, Recharge and Recovery. Split is added when both account lookups
            // hold an account and the line is not a split line.
            int selectedCount = CustomSelectedItems != null ? CustomSelectedItems.Count() : 0;
            if (TypeOfVoucher == JournalType.General)
            {
                _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.GLTransactionMenu>().Count()];
                if (selectedCount == 1)
                {
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Remove] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery] = true;
                        GeneralLedgerAddEditViewModel selectedLine = CustomSelectedItems.FirstOrDefault();
                        if (selectedLine != null && selectedLine.DebitAccountLookup != null && selectedLine.DebitAccountLookup.SelectedItem != null && !string.IsNullOrWhiteSpace(selectedLine.DebitAccountLookup.SelectedItem.AccountId)
                            && selectedLine.CreditAccountLookup != null && selectedLine.CreditAccountLookup.SelectedItem != null && !string.IsNullOrWhiteSpace(selectedLine.CreditAccountLookup.SelectedItem.AccountId) && !selectedLine.IsSplitType)
                        {
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.Split] = true;
                        }
                    }
                }
                else if (selectedCount > 1 && !_isAddnew && CustomSelectedItems != null && CustomSelectedItems.Any())
                {
                    // Several lines enable Remove. EditSplit also needs each selected line with
                    // both account selections to be a split line, and all selected lines to share
                    // one sort-order group. AlternativeRates, EditDate and LineDuplication need no
                    // such line to be a split line. Two lines of split group 4 therefore enable
                    // Remove and EditSplit only.
                    _contextMenuList[(int)Enumerations.GLTransactionMenu.Remove] = true;
                    if (CustomSelectedItems.Where(x => x.CreditAccountLookup != null && x.CreditAccountLookup.SelectedItem != null && x.DebitAccountLookup != null && x.DebitAccountLookup.SelectedItem != null).All(x => x.IsSplitType)
                        && CustomSelectedItems.Where(x => x.SortOrderNumber.HasValue).Select(y => (int)y.SortOrderNumber.Value).Distinct().Count() == 1)
                    {
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.EditSplit] = true;
                    }
                    if (!CustomSelectedItems.Where(x => x.CreditAccountLookup != null && x.CreditAccountLookup.SelectedItem != null && x.DebitAccountLookup != null && x.DebitAccountLookup.SelectedItem != null && x.IsSplitType).Any())
                    {
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.EditDate] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication] = true;
                    }
                }

                // Recharge and Recovery are switched off again when the global switches are off.
                if (!IsRechargeCommandVisible() && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge])
                {
                    _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge] = false;
                }
                if (!IsRecoveryCommandVisible() && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery])
                {
                    _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery] = false;
                }
            }
            else if (TypeOfVoucher == JournalType.Reversal || TypeOfVoucher == JournalType.EnteredRetainedEarnings || TypeOfVoucher == JournalType.PreviousYearRetainedEarnings)
            {
                // Reversal and retained-earnings vouchers enable the same three actions for one or
                // several lines, and none while adding.
                _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];
                if (selectedCount == 1)
                {
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.Remove] = true;
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication] = true;
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.AlternativeRates] = true;
                    }
                }
                else if (selectedCount > 1 && !_isAddnew)
                {
                    _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.Remove] = true;
                    _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication] = true;
                    _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.AlternativeRates] = true;
                }
            }
            else if (TypeOfVoucher == JournalType.Bank)
            {
                // For Bank vouchers, one line enables Remove, LineDuplication, Recharge and
                // Recovery; several lines also enable EditDate, so bank voucher dates are only
                // edited for a multi-line selection.
                _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.BankVoucherMenu>().Count()];
                if (selectedCount == 1 && !_isAddnew)
                {
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.Remove] = true;
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.LineDuplication] = true;
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.Recharge] = true;
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.Recovery] = true;
                }
                else if (selectedCount > 1 && !_isAddnew)
                {
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.Remove] = true;
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.LineDuplication] = true;
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.EditDate] = true;
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.Recharge] = true;
                    _contextMenuList[(int)Enumerations.BankVoucherMenu.Recovery] = true;
                }
            }
        }
        #endregion


        #region Currency

        /// <summary>
        /// Loads the currency lookup and formats each description as identifier, dash, description,
        /// e.g. "USD - US Dollar". Returns null when the call is cancelled or the service returns
        /// nothing.
        /// </summary>
        public async Task<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetCurrencies(CancellationToken token)
        {
            try
            {
                var lookups = await base.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                if (lookups != null)
                {
                    return lookups.Select(l => new EvraTo.DataServices.Shared.Contracts.Common.Lookup
                    {
                        Identifier = l.Identifier,
                        Description = l.Identifier + " - " + l.Description
                    }).ToList();
                }
            }
            catch (OperationCanceledException) { }

            return null;
        }

        /// <summary>
        /// Validates the selected account currency. This method checks the currency id against the
        /// currency id of the selected debit/credit account.
        /// </summary>
        /// <param name="currencyId">The currency id.</param>
        /// <returns></returns>
        private bool ValidateSelectedAccountCurrency(string currencyId)
        {
            // Given to lines built by Create and LineDuplicateAction. It is true when the
            // identifier is in CurrencyList, which RefreshItems has to have filled first.
            if (CurrencyList.Any(x => x.Identifier == currencyId))
            {
                return true;
            }
            else
                return false;
        }

        #endregion

        /// <summary>
        /// Determines whether [is balance by date valid].
        /// </summary>
        public bool IsBalanceByDateValid()
        {
            // Valid when no date has a positive balance, that is more debit than credit. Debit 100
            // and credit 60 on one day gives 40 and fails, while a negative balance passes.
            // UpdateSummary must have built SummaryCollection first.
            return !Summary.SummaryCollection.Any(sc => sc.SummaryBalance > 0);
        }

        private async Task<GeneralLedgerSplitDetail> GetSplitHeaderForSelectedItem(GeneralLedgerAddEditViewModel item)
        {
            // Only the debit GLTId is used, and without it the result is null. After a
            // cancellation, the empty detail created before the call is returned rather than null.
            if (item != null && item.DebitAccount != null && item.DebitAccount.GLTId != null)
            {
                GeneralLedgerSplitDetail splitHeader = new GeneralLedgerSplitDetail();
                CancellationToken token = CreateCurrentCancelationToken();
                try
                {
                    splitHeader = await base.VMService.DataService.AccountsServiceCoreAPI.GetSplitDetailByGltId(item.DebitAccount.GLTId, token);
                }
                catch (OperationCanceledException) { }
                return splitHeader;
            }
            return null;
        }

        #region Methods

        private void AssignSortOrderNumber(GeneralLedgerAddEditViewModel item)
        {
            // Pre-increment: with the counter at 7, the line gets 8 as both its record number and
            // its sort order number.
            item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;
            item.SortOrderNumber = item.RecordNumber;
        }

        protected override void ResetItems()
        {
            // Totals are rebuilt first, then the counter is resynced to the highest sort order,
            // with null counting as 0; sort orders 1, 2 and 5 set it to 5. An empty collection
            // keeps the previous counter.
            UpdateBaseBalance();
            UpdateSummary();
            // on load of the form, referring to the max value of the sortordernumber
            if (Items.Any())
            {
                _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber != null ? vm.SortOrderNumber : 0);
            }
        }

        public override void Reset()
        {
            // A reset only recomputes totals and the counter; lines are left in place.
            ResetItems();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // A refresh loads only the currency list; a cancelled load leaves it null.
            CurrencyList = await GetCurrencies(token);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }

        public override object Create()
        {
            // Add mode is entered first, and through OnChecked this turns the context actions off
            // before the new line is built.
            IsAddnew = true;
            // The new line gets this collection's callbacks and the Reversal end-of-month
            // restriction; its HFM hook is attached right after.
            SelectedItem = new GeneralLedgerAddEditViewModel(NavigationContext, _accountingCompany, _voucherNumber, TypeOfVoucher, OnChecked, UpdateSummaryAndCollectionState, ValidateSelectedAccountCurrency, _isEndOfMonthDateRestriction, _setRecoveryTotalAmount);
            if (SelectedItem != null)
            {
                SelectedItem.SetHfmDetails += GetHfmAuxDetails;
            }
            if (Items != null && Items.Any())
            {
                var lastItem = Items.Where(x => x.RecordNumber == Items.Where(z => z.RecordNumber.HasValue).Max(y => y.RecordNumber.Value)).FirstOrDefault();
                if (lastItem != null && SelectedItem != null)
                {
                    SelectedItem.TransactionDate = lastItem.TransactionDate;
                    SelectedItem.Remarks = lastItem.Remarks;
                    SelectedItem.Reference = lastItem.Reference;
                }
            }
            else
            {
                if (SelectedItem != null)
                {
                    // The first line of a Reversal or PreviousYearReversal voucher starts without
                    // a date, and every first line starts without remarks or reference.
                    if (TypeOfVoucher == JournalType.Reversal || TypeOfVoucher == JournalType.PreviousYearReversal)
                    {
                        SelectedItem.TransactionDate = null;
                    }
                    SelectedItem.Remarks = null;
                    SelectedItem.Reference = null;
                }
            }
            DialogRaiseCommandChanges();
            return SelectedItem;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Remove events carry no NewItems, so this branch runs on each removal: add mode ends
            // and totals and commands are refreshed before the base handling.
            if (e.Action == NotifyCollectionChangedAction.Remove)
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

        protected override void UpdateItem(GeneralLedgerAddEditViewModel item)
        {
            // Commits an edited or new line. Add mode ends, the line gets a number if it lacks
            // one, selection and menu are refreshed, account auxiliaries are written back to the
            // entity and snapshotted, and totals are refreshed last.
            IsAddnew = false;
            // if there is no previous record number update to the next in the list.
            IncrementLineCounters(item);
            OnChecked(item);
            // The entity takes the auxiliary entity objects of the debit and credit account view
            // models. CloneAuxiliary here is paired with RestoreAuxiliary in RevertAccounts.
            item.Entity.DebitAccount.Auxiliary = item.DebitAccount.Auxiliary.Entity;
            if (item.DebitAuxiliaryLookups != null)
            {
                item.DebitAuxiliaryLookups.CloneAuxiliary();
            }
            item.Entity.CreditAccount.Auxiliary = item.CreditAccount.Auxiliary.Entity;
            if (item.CreditAuxiliaryLookups != null)
            {
                item.CreditAuxiliaryLookups.CloneAuxiliary();
            }
            UpdateSummaryAndCollectionState();
        }

        protected override void Cancel(GeneralLedgerAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            // Account selections are put back before the base class cancels the edit.
            RevertAccounts(item, oldValues);
            base.Cancel(item, oldValues);
        }

        protected override bool ValidateItem(GeneralLedgerAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            // Validates the edited line. A valid line that asks for confirmation about removing an
            // account with an attachment returns false at once, whatever the user later answers,
            // so the row stays in edit.
            bool isValid = item.Validate();

            if (isValid && (item.DebitAccount.CanAskConfirmationForAccountRemovalHavingAttachment || item.CreditAccount.CanAskConfirmationForAccountRemovalHavingAttachment))
            {
                // No puts the accounts back. Yes clears the attachment flag on the side whose
                // account id is now empty, checking the debit side first.
                base.VMService.DialogService.Confirm("A document has been attached for this account. Do you want to continue by removing the document alongwith the account?",
                    (res) =>
                    {
                        if (res == false)
                        {
                            RevertAccounts(item, oldValues);
                        }
                        else
                        {
                            if (item.DebitAccount.AccountId == null)
                            {
                                item.DebitAccount.IsDocumentAttached = false;
                            }
                            else if (item.CreditAccount.AccountId == null)
                            {
                                item.CreditAccount.IsDocumentAttached = false;
                            }
                        }
                    });
                return false;
            }
            if (isValid) // only if there are no validation errors can we perform the update
            {
                UpdateSummaryAndCollectionState();

            }
            return isValid;
        }

        /// <summary>
        ///  Reversal of the account information so that the dummy accounts are not added to wrong lines
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        private void RevertAccounts(GeneralLedgerAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            // The old values must contain DebitAccountId and CreditAccountId; a null old id leaves
            // that side unchanged.
            string debitAccountId = (string)oldValues["DebitAccountId"];
            if (debitAccountId != null && item.DebitAccount != null && item.DebitAccountLookup != null)
            {
                // An old id equal to the current one sets IsDebitAuxValuesRevert before the id is
                // written back; the credit side does the same with its own flag.
                if (string.Equals(debitAccountId, item.DebitAccount.AccountId))
                {
                    item.IsDebitAuxValuesRevert = true;
                }
                item.DebitAccount.AccountId = debitAccountId;
                if (item.DebitAuxiliaryLookups != null)
                {
                    item.DebitAuxiliaryLookups.RestoreAuxiliary();
                    var revertedDebitAuxiliary = item.DebitAuxiliaryLookups.Entity.Auxiliary;
                    if (item.DebitAccount.Auxiliary != null && revertedDebitAuxiliary != null)
                    {
                        item.DebitAccount.Auxiliary.Entity = revertedDebitAuxiliary.Clone();
                    }
                }

                // The lookup gets a new selection built from the old id, the chart header and the
                // account's currency type parsed by name; an empty type gives null.
                item.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = debitAccountId, ChartHeaderId = _accountingCompany.ChhId, ChartCurrencyType = string.IsNullOrEmpty(item.DebitAccount.CurrencyType) ? null : (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), item.DebitAccount.CurrencyType) ,ChartCurrencyId = item.CurrencyId }, NavigationContext);
            }

            string creditAccountId = (string)oldValues["CreditAccountId"];
            if (creditAccountId != null && item.CreditAccount != null && item.CreditAccountLookup != null)
            {
                if (string.Equals(creditAccountId, item.CreditAccount.AccountId))
                {
                    item.IsCreditAuxValuesRevert = true;
                }
                item.CreditAccount.AccountId = creditAccountId;
                if (item.CreditAuxiliaryLookups != null)
                {
                    item.CreditAuxiliaryLookups.RestoreAuxiliary();
                    var revertedCreditAuxiliary = item.CreditAuxiliaryLookups.Entity.Auxiliary;
                    if (item.CreditAccount.Auxiliary != null && revertedCreditAuxiliary != null)
                    {
                        item.CreditAccount.Auxiliary.Entity = revertedCreditAuxiliary.Clone();
                    }
                    item.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = creditAccountId, ChartHeaderId = _accountingCompany.ChhId, ChartCurrencyType = string.IsNullOrEmpty(item.CreditAccount.CurrencyType) ? null : (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), item.CreditAccount.CurrencyType), ChartCurrencyId = item.CurrencyId  }, NavigationContext);
                }
            }
        }

        private void IncrementLineCounters(GeneralLedgerAddEditViewModel item)
        {
            // Duplicates always get the next number above the highest sort order. Other non-split
            // lines get a number only when they have no RecordNumber yet; split lines and lines
            // that already have a number keep theirs. With sort orders 1, 2 and 3, a new line gets
            // 4.
            if (_isDuplicateRecord)
            {
                // a duplicated line takes the next number after the highest sort order number
                _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber != null ? vm.SortOrderNumber : 0);
                item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;
                item.SortOrderNumber = _lastSuccessfullyAddedRecordNumber;
                _isDuplicateRecord = false;
            }
            else if (!_isDuplicateRecord && !item.IsSplitType)
            {
                if (item.RecordNumber == null)
                {
                    _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber != null ? vm.SortOrderNumber : 0);
                    item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;
                    item.SortOrderNumber = _lastSuccessfullyAddedRecordNumber;
                }
            }

            if (item != null)
            {
                RaisePropertyChanged(() => item.LineNumber);
            }
        }

        #endregion

        #region NavigationSequence

        public override string GetDeleteConfirmationMessage()
        {
            // Confirmation text shown before removing the selected lines.
            return "Are you sure you want to remove selected item(s)?";

        }

        #endregion

        #region Select


        public void TypeCastSelectedItems(IEnumerable selectedItems)
        {
            // Takes the grid's untyped selection, each element of which must be a line view model,
            // and makes it the selection without raising this property's change notice.
            _customSelectedItems = null;
            _customSelectedItems = new SpecialisedObservableCollection<GeneralLedgerAddEditViewModel>(selectedItems.Cast<GeneralLedgerAddEditViewModel>());
            SelectedItemsChanged(_customSelectedItems);
            RefreshAttachDocumentDetailTab();// to make sure when select items happens, the attach document tab is also updated accordingly.

        }


        public void MarkSelectedItems(ObservableCollection<GeneralLedgerAddEditViewModel> selectedItems)
        {
            // Programmatic selection: a new collection goes through the property setter so
            // bindings are notified, then the count is updated and the selected-item change runs.
            _customSelectedItems = null;
            CustomSelectedItems = new SpecialisedObservableCollection<GeneralLedgerAddEditViewModel>();
            CustomSelectedItems.AddRange(selectedItems);
            SelectedItemCount = selectedItems.Count();
            OnSelectedItemChanged();
        }


        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            // Handles the grid's selection change. Split groups are added or removed as a whole,
            // select-all state is recomputed and the menu flags are reset before the base class
            // runs.
            var itemsType = new SpecialisedObservableCollection<GeneralLedgerAddEditViewModel>(items.Cast<GeneralLedgerAddEditViewModel>());

            // When a split line is selected, its related lines are selected too, and vice versa
            if (CustomSelectedItems != null && itemsType != null && itemsType.Any(x => x.IsSplitType))
            {
                itemsType.Where(x => x.IsSplitType).ToList().ForEach(y =>
                {
                    if (y.Enable)
                    {
                        // remove so that can add the child item also.
                        if (CustomSelectedItems.Where(x => x.SortOrderNumber.HasValue && (int)x.SortOrderNumber.Value == (int)y.SortOrderNumber.Value).Any())
                        {
                            CustomSelectedItems.RemoveRange(CustomSelectedItems.Where(x => x.SortOrderNumber.HasValue && (int)x.SortOrderNumber.Value == (int)y.SortOrderNumber.Value));
                        }
                        // The whole group is taken from Items, so its unselected members join the
                        // selection too.
                        CustomSelectedItems.AddRange(Items.Where(x => x.SortOrderNumber.HasValue && (int)x.SortOrderNumber.Value == (int)y.SortOrderNumber.Value));
                    }
                    else
                    {
                        if (CustomSelectedItems.Where(x => x.SortOrderNumber.HasValue && (int)x.SortOrderNumber.Value == (int)y.SortOrderNumber.Value).Any())
                        {
                            CustomSelectedItems.RemoveRange(CustomSelectedItems.Where(x => x.SortOrderNumber.HasValue && (int)x.SortOrderNumber.Value == (int)y.SortOrderNumber.Value));
                        }
                    }
                });
            }

            // Same select-all rule as OnChecked; writing the backing field avoids the setter's
            // reselection.
            int count = Items.Where(listItem => !listItem.IsBeforeCutOff).Count();
            _isSelectAll = CustomSelectedItems != null && (CustomSelectedItems.Where(x => !x.IsBeforeCutOff).Count() == count && count > 0);
            RaisePropertyChanged(() => IsSelectAll);

            // Only the flags are recomputed here; the menu list itself is rebuilt by
            // RefreshContextMenu.
            CheckContextMenu();
            base.OnSelectedItemsChanged(items);
        }

        private bool CanExportWithRecoveries()
        {
            // Export needs a General or Bank voucher with lines, no line being added and no
            // unsaved changes; the request itself carries only the company id and the voucher
            // number.
            return !_isReversal && !IsPreviousYearVoucher && (_typeOfVoucher == JournalType.General || _typeOfVoucher == JournalType.Bank) && Items != null && Items.Any() && !IsAddnew && !base.NavigationContext.IsDirty;
        }

        private async void ExportWithRecoveries()
        {
            string requestId = null;
            var request = new GeneralLedgerVoucherRequest
            {
                AccountingCompanyId = _accountingCompany.CoyId,
                VoucherNumber = _voucherNumber
            };

            AddIsBusy();
            try
            {
                // The service returns a request id. A blank id, which includes the cancelled case,
                // is reported to the user as a failed request.
                requestId = await base.VMService.DataService.AccountsServiceCoreAPI.ExportTransactionDetailsWithRecoveriesReport(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(requestId))
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "A request for generating report has been initiated.");
                // A successful request is followed by a queue message carrying its id.
                SendRequestMessenger(requestId);
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Warning, "The request could not be completed. Please try again.");
            }
        }
        private void SendRequestMessenger(string requestId)
        {
            // Announces the queued report request on this navigation context as an Add change,
            // asking not to open the file or show a download message when it completes.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(new CustomQueueRequest { RequestId = requestId, OpenDownloadedFile = false, ShowFileDownloadedMessage = false }, ChangeTypes.Add, base.NavigationContext.ID));
        }
        #endregion

        public override void Cleanup()
        {
            // Detaches the HFM handler from each line, cleans and drops the summary collection,
            // lists, details view and cached recharge details, nulls the commands and callback,
            // and calls the base cleanup last.
            if (Items != null)
            {
                foreach (GeneralLedgerAddEditViewModel vmobj in Items)
                {
                    vmobj.SetHfmDetails -= GetHfmAuxDetails;
                }
            }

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
            if (_companyHFMAuxiliaryDetail != null)
            {
                _companyHFMAuxiliaryDetail = null;
            }
            if (_setRecoveryTotalAmount != null)
            {
                _setRecoveryTotalAmount = null;
            }
            _exportWithRecoveriesCommand = null;
            base.Cleanup();
        }

        #region For Auxiliary Adding
        /// <summary>
        /// Company HFM defaults: null until GetCompanyHFMAux completes, and null after a cancelled
        /// call.
        /// </summary>
        CompanyHFMAuxDetails _companyHFMAuxiliaryDetail = null;

        /// <summary>
        /// Gets the default HFM auxiliary details of the accounting company.
        /// </summary>
        /// <param name="coyid">The accounting company id.</param>
        public async Task GetCompanyHFMAux(string coyid)
        {
            // Replaces the current token, then requests the defaults by accounting company id with
            // no company id.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            base.AddIsBusy();
            #region API Request
            GetCompanyHFMAuxDetailsRequest request = new GetCompanyHFMAuxDetailsRequest { CmpId = null, CmpCoyId = coyid };
            #endregion
            try
            {
                _companyHFMAuxiliaryDetail = await base.VMService.DataService.PurchasingDataserviceAPI.GetCompanyHFMAuxDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fills the company's default HFM auxiliaries into the account where they are applicable and not yet set.
        /// </summary>
        /// <param name="generalLedgerVoucher"></param>
        /// <param name="applicableAccountAuxiliaries">Availability of auxiliary fileds Hfmc1 Hfmc3</param>
        public void GetHfmAuxDetails(GeneralLedgerVoucherAccountViewModel generalLedgerVoucher, ApplicableAccountAuxiliariesViewModel applicableAccountAuxiliaries)
        {
            // Nothing is filled until the defaults have loaded, or when the account has no
            // auxiliary entity or no applicability data.
            if (_companyHFMAuxiliaryDetail != null && generalLedgerVoucher != null &&
                generalLedgerVoucher.Entity != null && generalLedgerVoucher.Entity.Auxiliary != null &&
                applicableAccountAuxiliaries != null)
            {
                // Hfmc1 and Hfmc3 are each filled only when applicable and their short code is
                // blank, and the short code and id are set together. An applicable blank Hfmc1 and
                // an applicable but already set Hfmc3 change Hfmc1 only.
                if (applicableAccountAuxiliaries.Hfmc1 == true && string.IsNullOrWhiteSpace(generalLedgerVoucher.Entity.Auxiliary.Hfmc1ShortCode))
                {
                    generalLedgerVoucher.Entity.Auxiliary.Hfmc1ShortCode = _companyHFMAuxiliaryDetail.Hfmc1ShortCode;
                    generalLedgerVoucher.Entity.Auxiliary.Hfmc1Id = _companyHFMAuxiliaryDetail.DefaultHfmc1;
                }
                if (applicableAccountAuxiliaries.Hfmc3 == true && string.IsNullOrWhiteSpace(generalLedgerVoucher.Entity.Auxiliary.Hfmc3ShortCode))
                {
                    generalLedgerVoucher.Entity.Auxiliary.Hfmc3ShortCode = _companyHFMAuxiliaryDetail.Hfmc3ShortCode;
                    generalLedgerVoucher.Entity.Auxiliary.Hfmc3Id = _companyHFMAuxiliaryDetail.DefaultHfmc3;
                }
            }
        }

        #endregion
    }
}

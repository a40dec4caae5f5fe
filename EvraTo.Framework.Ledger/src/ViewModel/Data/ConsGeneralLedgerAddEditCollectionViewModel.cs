/*
 * Manages the editable grid of general-ledger voucher lines for one voucher. It keeps debit and
 * credit totals in base currency, both overall and per transaction date, and decides which
 * context-menu actions are enabled for the lines currently checked. Each line reports checkbox
 * changes through OnChecked and amount changes through UpdateSummaryAndCollectionState; these
 * recompute the select-all state, the per-action flags in _contextMenuList, the balances and the
 * owning dialog's command state through DialogRaiseCommandChanges. Menu actions open further
 * dialogs through the navigation service and get their results back either by callbacks or by
 * one-shot Messenger registrations keyed by the navigation context ID. New lines get their record
 * and sort numbers from a counter that is re-read from the current highest sort order, and Cleanup
 * releases the held lists, child view models and commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.DataAttributes;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts.DtoClasses;
using System.Threading;
using EvraTo.Contracts.Base;
using EvraTo.Framework.Common.Helpers;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Module.ViewModel.Reports;
using System.Data;
using System.Diagnostics;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using Messages = EvraTo.Framework.Ledger.Model.Messages;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Editable collection of voucher lines. Outside design mode it needs a voucher header and an
    /// accounting company from its constructor. Until RefreshItems has loaded CurrencyList, the
    /// currency check that new lines call back into has nothing to compare against.
    /// </summary>
    public class ConsGeneralLedgerAddEditCollectionViewModel : BaseEditableCollection<GeneralLedgerAddEditViewModel>
    {
        #region Private Variables

        /// <summary>
        /// Additional-details panel. RefreshAttachDocumentDetailTab refreshes it with the first
        /// checked line, or with null when the selection is not a single line or a single split
        /// group.
        /// </summary>
        private DataEntryAdditionalDetailsViewModel _detailsView;

        /// <summary>
        /// Line whose recharge or recovery icon was clicked through OpenRechargeRecoveryCommand.
        /// While it is set, SetRechargeParameters and SetRecoveryParameters update the line with
        /// this ID instead of the first checked line, and then reset it to null. RechargeAction and
        /// RecoveryAction clear it first so their dialog results go to the selection.
        /// </summary>
        private GeneralLedgerAddEditViewModel _selectedRechargeRecoveryItem;

        /// <summary>
        /// Totals shown under the grid. UpdateBaseBalance fills the overall figures and
        /// UpdateSummary fills the per-date collection.
        /// </summary>
        private DataEntrySummary _summary;

        /// <summary>
        /// True only for Reversal vouchers, as set in the constructor. It turns off edit date, edit
        /// split, split, recharge and recovery.
        /// </summary>
        private bool _isReversal;

        /// <summary>
        /// Passed to every line made by Create. The constructor sets it to true only for Reversal
        /// vouchers.
        /// </summary>
        private bool _isEndOfMonthDateRestriction;

        private JournalType _typeOfVoucher;

        private bool _isCallingViewCopyVoucher;

        /// <summary>
        /// One flag per context-menu action, indexed by casting a menu enum value to int. The array
        /// is sized from GLTransactionMenu for Journal, TransactionAdjusment and GeneralElimination
        /// vouchers, and from ReversalOrPreviousYearTransactionMenu for Reversal,
        /// PreviousYearJournal and GRNIRevJournal vouchers. For any other voucher type it stays
        /// null, which is why every Can method checks for null before indexing it.
        /// </summary>
        private bool[] _contextMenuList;

        /// <summary>
        /// Highest record number handed out so far. IncrementLineCounters and ResetItems re-read it
        /// from the current highest SortOrderNumber before using it, so deleted or renumbered lines
        /// are taken into account.
        /// </summary>
        private int _lastSuccessfullyAddedRecordNumber;

        /// <summary>
        /// Set by LineDuplicateAction just before IncrementLineCounters. This makes the copied line
        /// always get a fresh number, even if it already carries a RecordNumber.
        /// IncrementLineCounters clears the flag after use.
        /// </summary>
        private bool _isDuplicateRecord;

        /// <summary>
        /// True from Create until the new line is committed, removed or inserted by InsertFrRecord.
        /// While it is true, CheckContextMenu leaves every action flag off.
        /// </summary>
        private bool _isAddnew;

        private bool _canEditCollection;

        private List<MenuItem> _ledgerContextMenu;

        /// <summary>
        /// Source of the functional currency, the chart header id, the company ids and the company
        /// type. The constructor dereferences it outside design mode, so it must not be null there.
        /// </summary>
        private AccCompanyDetail _accountingCompany;

        /// <summary>
        /// Taken from the company's own general-ledger cut-off date or, failing that, from the
        /// vessel management start dates. It is handed to the edit-date dialog.
        /// </summary>
        private DateTime? _ledgerCutOffDate;

        /// <summary>
        /// Currency lookups loaded by RefreshItems. ValidateSelectedAccountCurrency searches this
        /// list.
        /// </summary>
        private List<Lookup> _currencyList;

        /// <summary>
        /// Lines the view reports as selected. Delete, recharge, recovery and their Can checks act
        /// on the first element of this list.
        /// </summary>
        private SpecialisedObservableCollection<GeneralLedgerAddEditViewModel> _customSelectedItems;

        /// <summary>
        /// OnChecked writes this field directly instead of going through IsSelectAll, because the
        /// IsSelectAll setter would check or uncheck every line.
        /// </summary>
        private bool _isSelectAll;

        /// <summary>
        /// Entities of removed lines that had already been saved, meaning either account side
        /// carried a GLTId. Lines that were never saved are dropped without a trace.
        /// </summary>
        private List<GeneralLedgerVoucherDetail> _deletedList;

        /// <summary>
        /// The onDataEntryCommit callback from the constructor. Only RaiseCommandChanges tests it
        /// for null; UpdateSummaryAndCollectionState, Delete, OnChecked, Create and others invoke
        /// it directly, so those calls need it to be assigned.
        /// </summary>
        public Action DialogRaiseCommandChanges;

        private string _voucherNumber;

        /// <summary>
        /// Set in the constructor to true when the accounting company's type is anything other than
        /// Vessel. It stays false when no company is given. It selects between two security keys in
        /// IsJournalAlternativeRatesVisible and is part of
        /// IsReadOnlyGridStyleForFunctionalCurrency.
        /// </summary>
        private bool _isVessel;

        /// <summary>
        /// Recharge accounts configured on the chart header. They are fetched on the first recharge
        /// dialog result and reused afterwards, and they stay null if the service returns nothing.
        /// </summary>
        private RechargeDetailsFromChartHeaderResponseViewModel _rechargeDetailsFromChartHdr;

        /// <summary>
        /// Backing fields for the commands below. Each command is created lazily by its property on
        /// first access and set back to null in Cleanup.
        /// </summary>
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

        #endregion

        #region Public Properties

        /// <summary>
        /// Hides the add button while a line is being edited or the collection is read-only.
        /// RaiseCommandChanges raises this property so the view notices when the edit mode changes.
        /// </summary>
        public bool ShowAddButton { get { return CanEditCollection && !IsInEditMode; } }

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

        public bool IsCallingViewCopyVoucher
        {
            get
            {
                return _isCallingViewCopyVoucher;
            }

            set
            {
                Set(() => IsCallingViewCopyVoucher, ref _isCallingViewCopyVoucher, value);

                // Entering copy mode clears GLTId on both account sides of every line. Delete then
                // treats these lines as unsaved and does not queue them in DeletedList.
                // CanEditDate also returns true for as long as the flag is set.
                if (IsCallingViewCopyVoucher)
                {
                    if (base.Items != null && base.Items.Any())
                    {
                        // The foreach casts every line to GeneralLedgerVoucherDetailViewModel.
                        foreach (GeneralLedgerVoucherDetailViewModel item in base.Items)
                        {
                            if (item != null && item.DebitAccount != null)
                            {
                                item.DebitAccount.GLTId = null;
                            }

                            if (item != null && item.CreditAccount != null)
                            {
                                item.CreditAccount.GLTId = null;
                            }
                        }
                    }
                }
            }
        }

        public bool IsAddnew
        {
            get { return _isAddnew; }
            set
            {
                Set(() => IsAddnew, ref _isAddnew, value);
                // Calling OnChecked with no line recomputes the select-all state and the context
                // menu. With no line it also resets the details panel to empty and propagates no
                // split selection.
                OnChecked();
            }
        }

        public bool CanEditCollection
        {
            get
            {
                return _canEditCollection;
            }

            set
            {
                Set(() => CanEditCollection, ref _canEditCollection, value);
            }
        }

        /// <summary>
        /// Gets and sets the context action menu.
        /// </summary>
        public List<MenuItem> LedgerContextMenu
        {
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
        /// Gets and Sets the Lookup for Currencies.
        /// </summary>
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
        /// Get and sets the custom selected item.
        /// </summary>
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
        /// Get and sets the select all checkbox.
        /// </summary>
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }

            set
            {
                Set(() => IsSelectAll, ref _isSelectAll, value);

                // Both branches change Enable directly on the lines. Lines dated before the
                // cut-off are never checked by select-all, but unselecting clears every line,
                // including those.
                if (Items != null && Items.Any())
                {
                    if (_isSelectAll)
                    {
                        SetSelectedItems();
                        Items.Where(item => !item.IsBeforeCutOff).ToList().ForEach(x => x.Enable = true);
                    }
                    else
                    {
                        CustomSelectedItems.Clear();
                        Items.ToList().ForEach(x => x.Enable = false);
                    }

                    RefreshContextMenu();
                }
            }
        }

        /// <summary>
        /// Checks every line, including those before the cut-off, and strips recharge codes,
        /// recharge types and recovery data. A copied voucher therefore carries none of them.
        /// </summary>
        public void SelectAllForCopy()
        {
            Items.ToList().ForEach(x =>
            {
                x.Enable = true;
                x.RechargeCode = null;
                x.RechargeAccountType = null;
                x.Entity.RechargeType = null;
                x.HasRecoveryLines = false;
                x.RecoveryDetails = null;
            });

            if (base.Items != null && base.Items.Any())
            {
                // Marks all lines as selected through the base class. SetSelectedItems instead
                // marks only the lines after the cut-off.
                base.MarkSelectedItems(new ObservableCollection<GeneralLedgerAddEditViewModel>(base.Items));
            }
        }

        /// <summary>
        /// Selection used by IsSelectAll. It covers the lines that are not before the cut-off,
        /// matching the lines it sets to Enable.
        /// </summary>
        private void SetSelectedItems()
        {
            if (base.Items != null && base.Items.Any())
            {
                base.MarkSelectedItems(new ObservableCollection<GeneralLedgerAddEditViewModel>(base.Items.Where(item => !item.IsBeforeCutOff)));
            }
        }

        /// <summary>
        /// Latest date the date pickers allow: today plus 18 months, with the time part removed.
        /// </summary>
        public DateTime SelectableEndDate
        {
            get
            {
                DateTime EndDate = DateTime.Now;
                // This is so important, it is done to limit the access of start date from today. Now it limits to next 18 months. 
                EndDate = EndDate.AddMonths(18);
                return EndDate.Date;
            }
        }

        public List<GeneralLedgerVoucherDetail> DeletedList
        {
            get
            {
                return _deletedList;
            }
        }

        /// <summary>
        /// Is Recharge Menu Item Visible.
        /// </summary>
        public bool IsRechargeVisible
        {
            get
            {
                // The Recharge menu item appears only when all of these hold: the global recharge
                // setting is on, the voucher is neither a reversal nor a previous-year or GRNI
                // reversal type, the company is a Vessel, and the user holds the named Ledger
                // security key.
                return IsRechargeCommandVisible() && !_isReversal && !IsPreviousYearVoucher && _accountingCompany != null && _accountingCompany.CoyCoyType == AccountingCompanyType.Vessel && VMService.ModuleService.GetSecurityKey("Ledger", "1C472767-12FA-4B96-B410-5CBAD604F68A").Permission;
            }
        }

        /// <summary>
        /// Is Recovery Menu Item Visible.
        /// </summary>
        public bool IsRecoveryVisible
        {
            get
            {
                // Same conditions as IsRechargeVisible, except that it starts with
                // IsRecoveryCommandVisible. That method returns false, so this property is false
                // as the code stands.
                return IsRecoveryCommandVisible() && !_isReversal && !IsPreviousYearVoucher && _accountingCompany != null && _accountingCompany.CoyCoyType == AccountingCompanyType.Vessel && VMService.ModuleService.GetSecurityKey("Ledger", "1C472767-12FA-4B96-B410-5CBAD604F68A").Permission;
            }
        }

        /// <summary>
        /// Gets is Previous year or Reversal.
        /// </summary>
        public bool IsPreviousYearOrReversal
        {
            get { return IsPreviousYearVoucher || _isReversal; }
        }

        /// <summary>
        /// Gets is previous year voucher.
        /// </summary>
        public bool IsPreviousYearVoucher
        {
            // GRNIRevJournal is counted as a previous-year voucher here. It therefore gets the
            // same restrictions on edit date, split and recharge.
            get { return this.TypeOfVoucher == JournalType.PreviousYearJournal || this.TypeOfVoucher == JournalType.GRNIRevJournal; }
        }

        public bool IsPreviousYearVoucherAndRRColVisible
        {
            // Decides whether the recharge/recovery column is shown. It needs a non-previous-year
            // voucher, a Vessel company, and at least one of the two global entity recharge or
            // recovery settings.
            get { return !IsPreviousYearVoucher && _accountingCompany != null && _accountingCompany.CoyCoyType == AccountingCompanyType.Vessel && ( this.VMService.ModuleService.GlobalSettings.AccEntityRecoveries || this.VMService.ModuleService.GlobalSettings.AccEntityRecharges ); }
        }

        public bool IsJournalAlternativeRatesVisible
        {
            get
            {
                // Four different Ledger security keys gate alternative rates. The choice depends
                // on whether the voucher is a reversal or previous-year type and on the _isVessel
                // flag.
                if (IsPreviousYearOrReversal)
                {
                    return _isVessel ? VMService.ModuleService.GetSecurityKey(
                        "Ledger",
                        "FBE9604C-414B-49AD-9E89-3E1F2BB40235").Permission :
                        VMService.ModuleService.GetSecurityKey(
                        "Ledger",
                        "8C4C28FA-3105-44E1-98EE-FB36ECD58452").Permission;
                }
                else
                {
                    return _isVessel ? VMService.ModuleService.GetSecurityKey(
                        "Ledger",
                        "56A50D95-94DE-4D67-8EA6-9DBE7D2B0FC9").Permission :
                    VMService.ModuleService.GetSecurityKey(
                    "Ledger",
                    "8D5C33AC-47DD-4137-AE68-840B7B3795F2").Permission;
                }
            }
        }

        public bool IsReadOnlyGridStyleForFunctionalCurrency
        {
            get
            {
                // The functional-currency column stays read-only unless _isVessel is set and the
                // user holds the journal key for Journal or TransactionAdjusment vouchers, or the
                // reversal key for Reversal vouchers.
                return !(_isVessel &&
                (((TypeOfVoucher == JournalType.Journal || TypeOfVoucher == JournalType.TransactionAdjusment) &&
                VMService.ModuleService.GetSecurityKey(
                        "Ledger",
                        "56A50D95-94DE-4D67-8EA6-9DBE7D2B0FC9").Permission) ||
                 (TypeOfVoucher == JournalType.Reversal &&
                 VMService.ModuleService.GetSecurityKey(
                        "Ledger",
                        "FBE9604C-414B-49AD-9E89-3E1F2BB40235").Permission)));
            }
        }

        public bool IsInterVesselJournal
        {
            get
            {
                return TypeOfVoucher == JournalType.GeneralElimination;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Command to Revert Alternative Rates to Default.
        /// </summary>
        public RelayCommand<GeneralLedgerAddEditViewModel> RevertAlternativeRate
        {
            get
            {
                // Can execute only while the collection is editable. The line to revert arrives as
                // the command parameter.
                return _revertAlternativeRate ??
                       (_revertAlternativeRate = new RelayCommand<GeneralLedgerAddEditViewModel>(RevertRate, CanRevertRate));
            }
        }

        /// <summary>
        /// Gets the alternate rate Command.
        /// </summary>
        public RelayCommand AlternateRateCommand
        {
            get
            {
                return _alternateRateCommand ?? (_alternateRateCommand = new RelayCommand(ApplyAlternateRateAction, CanAlternateRateApply));
            }
        }

        /// <summary>
        /// Gets the edit date Command.
        /// </summary>
        public RelayCommand EditDateCommand
        {
            get { return _editDateCommand ?? (_editDateCommand = new RelayCommand(EditDateAction, CanEditDate)); }
        }

        /// <summary>
        /// Gets the edit split Command.
        /// </summary>
        public RelayCommand EditSplitCommand
        {
            get
            {
                return _editSplitCommand ?? (_editSplitCommand = new RelayCommand(EditSpitAction, CanEditSplit));
            }
        }

        /// <summary>
        /// Gets the line duplication Command.
        /// </summary>
        public RelayCommand LineDuplicationCommand
        {
            get
            {
                return _lineDuplicationCommand ?? (_lineDuplicationCommand = new RelayCommand(LineDuplicateAction, CanLineDuplicate));
            }
        }

        /// <summary>
        /// Gets the re-charge Command.
        /// </summary>
        public RelayCommand RechargeCommand
        {
            get
            {
                return _rechargeCommand ?? (_rechargeCommand = new RelayCommand(RechargeAction, CanRecharge));
            }
        }

        /// <summary>
        /// Gets the recovery Command.
        /// </summary>
        public RelayCommand RecoveryCommand
        {

            get
            {
                return _recoveryCommand ?? (_recoveryCommand = new RelayCommand(RecoveryAction, CanRecovery));
            }
        }

        /// <summary>
        /// Gets the split action Command.
        /// </summary>
        public RelayCommand SplitActionCommand
        {
            get
            {
                return _splitActionCommand ?? (_splitActionCommand = new RelayCommand(SplitAction, CanSplit));
            }
        }

        public RelayCommand<GeneralLedgerAddEditViewModel> ViewDocumentCommand
        {
            get
            {
                // Created without a can-execute check, so it always runs. ViewDocumentAction
                // itself returns quietly when the line has no attached document.
                return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(ViewDocumentAction));
            }
        }

        /// <summary>
        /// Gets the open re-charge or recovery Command.
        /// </summary>
        public RelayCommand<GeneralLedgerAddEditViewModel> OpenRechargeRecoveryCommand
        {
            get
            {
                // Opens the recharge or recovery dialog for the line passed as the parameter. It
                // has no can-execute check.
                return _openRechargeRecoveryCommand ?? (_openRechargeRecoveryCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(RechargeRecovery));
            }
        }

        #endregion

        #region Constructor
        public ConsGeneralLedgerAddEditCollectionViewModel(INavigationContext context, List<GeneralLedgerAddEditViewModel> items, AccCompanyDetail accountingCompany, GeneralLedgerVoucherHeaderViewModel voucherHeader, Action onDataEntryCommit, bool canEditCollection = true)
            : base(context)
        {
            // The view keeps the grid's selected lines in this list.
            CustomSelectedItems = new SpecialisedObservableCollection<GeneralLedgerAddEditViewModel>(context);

            if (accountingCompany != null)
            {
                // The result is the inverse of a Vessel check: any non-Vessel company type sets
                // _isVessel to true.
                _isVessel = accountingCompany.CoyCoyType == AccountingCompanyType.Vessel ? false : true;
            }

            if (!base.IsInDesignMode)
            {
                // Outside design mode voucherHeader is dereferenced at once, so callers must
                // always supply it.
                _voucherNumber = voucherHeader.VoucherNumber;

                foreach (var item in items)
                {
                    // Subscribes each line to checkbox and amount changes before it is added, so
                    // edits made later feed back into OnChecked and
                    // UpdateSummaryAndCollectionState.
                    item._onChecked += OnChecked;
                    item.onAmountChanged += UpdateSummaryAndCollectionState;
                    base.Items.Add(item);
                }
                // Writes the backing field so the IsSelectAll setter does not change every line's
                // Enable state during construction.
                _isSelectAll = false;
                TypeOfVoucher = voucherHeader.VoucherType;
                // Stored before any path that may invoke it. RefreshContextMenu and OnChecked call
                // it directly.
                DialogRaiseCommandChanges = onDataEntryCommit;

                // Picks which menu enum sizes _contextMenuList and sets the reversal and
                // end-of-month flags. A voucher type outside these four branches leaves
                // _contextMenuList null, which disables every menu action.
                if (TypeOfVoucher == JournalType.Journal || TypeOfVoucher == JournalType.TransactionAdjusment || TypeOfVoucher == JournalType.GeneralElimination)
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
                else if (TypeOfVoucher == JournalType.PreviousYearJournal)
                {
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];
                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }
                else if (TypeOfVoucher == JournalType.GRNIRevJournal)
                {
                    _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];
                    _isReversal = false;
                    _isEndOfMonthDateRestriction = false;
                }

                // Assigned after TypeOfVoucher and the flags, because the Can checks read all of
                // them.
                CanEditCollection = canEditCollection;

                _accountingCompany = accountingCompany;

                // When vessel management details exist and the company has no explicit cut-off
                // date, the earliest management start is used if it is today or earlier. Otherwise
                // the earliest purchase start is used under the same test, and otherwise there is
                // no cut-off.
                if (_accountingCompany.VesselManagementDetail != null)
                {
                    // Min over nullable dates skips nulls. It returns null when the list is empty
                    // or every entry is null, and the HasValue tests below then fall through.
                    DateTime? _minWelnerenManageStart = _accountingCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart);

                    DateTime? _minWelnerenPurchStart = _accountingCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart);

                    // For example, with no company cut-off, a management start in the future and a
                    // purchase start in the past, the purchase start becomes the cut-off. If both
                    // are in the future, the cut-off is null.
                    _ledgerCutOffDate = _accountingCompany.CoyGeneralLedgerCutoffDate ?? (_minWelnerenManageStart.HasValue && _minWelnerenManageStart <= DateTime.Today ? _minWelnerenManageStart : (_minWelnerenPurchStart.HasValue && _minWelnerenPurchStart <= DateTime.Today ? _minWelnerenPurchStart : null));
                }
                else
                {
                    _ledgerCutOffDate = _accountingCompany.CoyGeneralLedgerCutoffDate;
                }

                // Raises notifications for properties the view binds to that depend on the voucher
                // type and the flags set above.
                this.RaisePropertyChanged(() => SelectableEndDate);
                this.RaisePropertyChanged(() => IsSelectAll);
                this.RaisePropertyChanged(() => IsPreviousYearOrReversal);
                this.RaisePropertyChanged(() => IsInterVesselJournal);
                this.RaisePropertyChanged(() => IsPreviousYearVoucher);

                _deletedList = new List<GeneralLedgerVoucherDetail>();

                Summary = new DataEntrySummary();

                // Summary gets the company's functional currency before DetailsView is built from
                // it.
                Summary.FunctionalCurrency = accountingCompany.CoyCurr;

                // The details panel receives the same Summary instance and a snapshot list of the
                // current lines.
                DetailsView = new DataEntryAdditionalDetailsViewModel(NavigationContext, Summary, voucherHeader, CanEditCollection, this.Items.ToList(), _accountingCompany.CoyCoyType);
            }
        }

        /// <summary>
        /// Design-time constructor. It only creates an empty details panel; the fields set by the
        /// main constructor stay at their defaults.
        /// </summary>
        public ConsGeneralLedgerAddEditCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            DetailsView = new DataEntryAdditionalDetailsViewModel();
        }

        #endregion

        #region Methods


        /// <summary>
        /// Ignores the line argument; only whether the collection is editable decides.
        /// </summary>
        private bool CanRevertRate(GeneralLedgerAddEditViewModel entityWithRevertedRate)
        {
            return CanEditCollection;
        }

        /// <summary>
        /// This method determines whether delete should execute or not.
        /// </summary>
        /// <returns>returns bool value.</returns>
        protected override bool CanDelete()
        {
            // Delete needs the Remove flag set by CheckContextMenu, which requires at least one
            // checked line outside add mode.
            return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.Remove];
        }

        private bool CanAlternateRateApply()
        {
            return CanEditCollection && _contextMenuList != null && _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] && !IsInEditMode;
        }

        private bool CanEditDate()
        {
            // Copy mode overrides every other condition. While IsCallingViewCopyVoucher is true,
            // Edit Date is available even on read-only collections.
            return ((!_isReversal)
                    && (!IsPreviousYearVoucher)
                    && CanEditCollection
                    && _contextMenuList != null
                    && !IsInEditMode
                    && _contextMenuList[(int)Enumerations.GLTransactionMenu.EditDate])
                    || (IsCallingViewCopyVoucher);
        }

        private bool CanEditSplit()
        {
            // Besides the EditSplit flag, at least one checked line must carry a LinkedLineType of
            // "S", compared after trimming.
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.EditSplit]
                && Items != null && Items.Any(x => x.Enable == true && !string.IsNullOrWhiteSpace(x.LinkedLineType) && x.LinkedLineType.Trim() == "S");
        }

        private bool CanLineDuplicate()
        {
            // The index comes from the menu enum that matches the voucher kind, because
            // _contextMenuList was sized from that enum.
            if (IsPreviousYearOrReversal)
            {
                return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication];
            }
            else return CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication];
        }

        /// <summary>
        /// Gets is Recharge menu item visible.
        /// </summary>
        /// <returns>returns true or false.</returns>
        public bool IsRechargeCommandVisible()
        {
            return this.VMService.ModuleService.GlobalSettings.AccEntityRecharges;
        }

        /// <summary>
        /// Gets is Recovery menu item visible.
        /// </summary>
        /// <returns>returns true or false.</returns>
        public bool IsRecoveryCommandVisible()
        {
            return false;
        }


        /// <summary>
        /// Determines whether recharge command to be shown or not.
        /// </summary>
        /// <returns>returns bool value.</returns>
        private bool CanRecharge()
        {
            // Only the first selected line is tested. It must have no recovery lines, and it must
            // either already have both a recharge code and type or be marked IsRechargeEnable.
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge] && CustomSelectedItems != null
                   && CustomSelectedItems.Any() && CustomSelectedItems.FirstOrDefault() != null && !CustomSelectedItems.FirstOrDefault().HasRecoveryLines
                   && ((!string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().RechargeCode) && !string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().RechargeAccountType))
                   || CustomSelectedItems.FirstOrDefault().IsRechargeEnable);
        }

        /// <summary>
        /// Determines whether recovery command to be shown or not.
        /// </summary>
        /// <returns>returns bool value.</returns>
        private bool CanRecovery()
        {
            // The mirror of CanRecharge: the first selected line must have no recharge code or
            // type, and must either already have recovery lines or be marked IsRecoveryEnable.
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery] && CustomSelectedItems != null
                    && CustomSelectedItems.Any() && string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().RechargeCode) && string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().RechargeAccountType)
                    && (CustomSelectedItems.FirstOrDefault().HasRecoveryLines || CustomSelectedItems.FirstOrDefault().IsRecoveryEnable);
        }

        /// <summary>
        /// Determines whether split command to be shown or not.
        /// </summary>
        /// <returns>returns bool value.</returns>
        private bool CanSplit()
        {
            return !_isReversal && !IsPreviousYearVoucher && CanEditCollection && _contextMenuList != null && !IsInEditMode && _contextMenuList[(int)Enumerations.GLTransactionMenu.Split];
        }

        /// <summary>
        /// Applies the alternate rate.
        /// </summary>
        private async void ApplyAlternateRateAction()
        {

            List<AmountConversionDetail> curRateRequest = new List<AmountConversionDetail>();
            // Runs only when at least one checked line is in a currency other than the company's
            // functional currency. Otherwise it shows an info message.
            if (Items.Where(item => item.Enable == true && item.CurrencyId != _accountingCompany.CoyCurr).Any())
            {
                List<AlternativeRates> alternatives = new List<AlternativeRates>();

                foreach (GeneralLedgerAddEditViewModel item in Items)
                {
                    if (item.Enable)
                    {
                        // Builds one entry per distinct foreign currency. The transaction date and
                        // any existing alternate rate come from the first checked line in that
                        // currency.
                        if (!alternatives.Where(x => x.CurrencyName == item.CurrencyId).Any() && item.CurrencyId != _accountingCompany.CoyCurr)
                        {
                            alternatives.Add(new AlternativeRates
                            {
                                TransactionDate = item.TransactionDate,
                                CurrencyName = item.CurrencyId,
                                ConversionRateString = item.AlternateRate == null ? null : item.AlternateRate.ToString()
                            });

                            // Each currency needs two rates, one at its transaction date and one
                            // for today. Both are requested here and matched back after the calls.
                            curRateRequest.Add(new AmountConversionDetail { FromCurrency = item.CurrencyId, ConversionDate = item.TransactionDate.Value });
                            curRateRequest.Add(new AmountConversionDetail { FromCurrency = item.CurrencyId, ConversionDate = DateTime.Today });
                        }
                    }
                }


                AddIsBusy();
                // The busy indicator and the cancellation token wrap all the service calls below.
                var token = CreateCurrentCancelationToken();

                try
                {
                    // Requests are grouped by conversion date, so there is one service call per
                    // distinct date. For example, currency A dated D1 and currency B dated D2
                    // produce three calls: D1 for A, D2 for B, and today for A and B together. If
                    // D1 is today, only two calls are made.
                    foreach (var grp in curRateRequest.Distinct().GroupBy(x => x.ConversionDate).ToList())
                    {
                        var result = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(grp.ToList().Select(j => j.FromCurrency).ToList(), grp.Key.Date, token);

                        if (result != null)
                        {
                            // Each requested currency is expected to appear in the service result;
                            // a currency missing from it gets a rate of zero.
                            grp.ToList().ForEach(x => x.ConversionRate = Convert.ToDecimal(result.Where(dbRates => dbRates.CurId == x.FromCurrency).FirstOrDefault()?.CrhRate));
                        }
                    }

                }
                catch (OperationCanceledException)
                {
                }

                RemoveIsBusy();


                // Each rate is read back by currency and date. For an entry whose transaction date
                // is today, both rates come from the same request.
                alternatives.ForEach(x =>
                {
                    x.CurrentRate = Convert.ToDecimal(curRateRequest.Where(dbRates => dbRates.FromCurrency == x.CurrencyName && dbRates.ConversionDate.Date == DateTime.Today.Date).FirstOrDefault().ConversionRate);
                    x.TransactionDateRate = Convert.ToDecimal(curRateRequest.Where(dbRates => dbRates.FromCurrency == x.CurrencyName && dbRates.ConversionDate.Date == x.TransactionDate.Value.Date).FirstOrDefault().ConversionRate);
                }
                );

                // Opens the alternative-rates dialog for the checked lines.
                // UpdateSummaryAndCollectionState is passed in so totals refresh when new rates
                // are applied.
                VMService.ModuleNavigationService.Ledger.LedgerEntryAlternativeRatesView(NavigationContext, Items.Where(x => x.Enable == true).ToList(), alternatives, UpdateSummaryAndCollectionState);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, Messages.CanNotApplyAlternativeRatesMessage);
            }
        }

        /// <summary>
        /// Updates the balance and the collection validations.
        /// </summary>
        private void UpdateSummaryAndCollectionState()
        {
            // Base totals are refreshed first, then the per-date summary, and finally the owning
            // dialog re-evaluates its commands with the new figures.
            UpdateBaseBalance();
            UpdateSummary();
            DialogRaiseCommandChanges();
        }

        /// <summary>
        /// Delete method to be executed.
        /// </summary>
        protected override void ExecuteDelete()
        {
            // Deletion is refused when any line in the whole grid lies before the cut-off, not
            // only when a selected one does.
            if (Items.Where(x => x.IsBeforeCutOff).Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, Messages.CannotDeleteEntriesMessage);
            }
            else
            {
                List<GeneralLedgerAddEditViewModel> lstItemsPerCompany = new List<GeneralLedgerAddEditViewModel>();

                // The checked lines only decide whether anything happens; the lines actually
                // removed are those in CustomSelectedItems.
                lstItemsPerCompany = Items.Where(x => x.Enable).ToList();

                if (lstItemsPerCompany.Count > 0)
                {
                    Delete(CustomSelectedItems.ToList());
                }
            }
        }

        public void Delete(List<GeneralLedgerAddEditViewModel> itemsToDelete)
        {
            // Lines with no entity are skipped and stay in the grid.
            foreach (var item in itemsToDelete)
            {
                if (item != null && item.Entity != null)
                {
                    // For each account side that already has a GLTId, the AccountId is cleared
                    // before the entity is queued in _deletedList.
                    if (item.DebitAccount != null && item.DebitAccount.GLTId != null)
                    {
                        item.DebitAccount.AccountId = null;
                    }

                    if (item.CreditAccount != null && item.CreditAccount.GLTId != null)
                    {
                        item.CreditAccount.AccountId = null;
                    }

                    // Only lines saved earlier, meaning either side carries a GLTId, are recorded
                    // for deletion. Unsaved lines are simply removed.
                    if ((item.CreditAccount != null && item.CreditAccount.GLTId != null) || (item.DebitAccount != null && item.DebitAccount.GLTId != null))
                    {
                        _deletedList.Add(item.Entity);
                    }

                    this.Remove(item);
                }
                // The per-date summary is recomputed after every line. The base balance and the
                // dialog commands are refreshed once after the loop.
                UpdateSummary();
            }

            OnChecked();
            UpdateBaseBalance();
            DialogRaiseCommandChanges();
        }


        /// <summary>
        /// Edit date method to be executed.
        /// </summary>
        private void EditDateAction()
        {
            // The cut-off date limits the dates the dialog accepts, and ApplyEditDateAction
            // receives the chosen date. The menu kind tells the dialog whether this is a copy or a
            // plain date edit.
            VMService.ModuleNavigationService.Ledger.LedgerEntryEditDateView(
                NavigationContext,
                _ledgerCutOffDate,
                ApplyEditDateAction,
                IsCallingViewCopyVoucher ? Enumerations.MainGridMenu.CopyTransactionDuplication : Enumerations.MainGridMenu.EditDateTransaction,
                false);

            // In copy mode the checked lines are renumbered from 1 in their existing order once
            // the dialog call returns. For example, sort numbers 4, 7 and 9 become 1, 2 and 3.
            if (IsCallingViewCopyVoucher)
            {
                int sortNumber = 1;

                foreach (var item in Items.Where(x => x.Enable).OrderBy(x => x.SortOrderNumber))
                {
                    item.SortOrderNumber = sortNumber++;
                }
            }
            // Leaving copy mode here stops CanEditDate from being forced to true.
            IsCallingViewCopyVoucher = false;

        }

        /// <summary>
        /// Apply Edit Date
        /// </summary>
        /// <param name="newDate">new date needs to be assign </param>
        private void ApplyEditDateAction(DateTime newDate)
        {
            // Every checked line gets the new date and is detached from any split: the split flag
            // and both linked-line fields are cleared.
            foreach (GeneralLedgerAddEditViewModel item in Items.Where(x => x.Enable))
            {
                item.TransactionDate = newDate;
                item.IsSplitType = false;
                item.LinkedLine = null;
                item.LinkedLineType = null;
            }
            // Detaching splits changes what EditSplit and Split allow, so the menu commands are
            // re-queried.
            RaiseMenuCommandChanges();
        }

        /// <summary>
        /// Edit split action to be executed.
        /// </summary>
        private async void EditSpitAction()
        {
            // The same guard as the command's can-execute check is repeated inside the action.
            if (CanEditSplit())
            {
                // As with delete, any line before the cut-off anywhere in the grid blocks editing
                // a split.
                if (Items.Where(x => x.IsBeforeCutOff).Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, Messages.CannotEditSplitMessage);
                    return;
                }

                if (Items.Where(x => x.Enable == true && x.LinkedLineType.Trim() == "S").Any())
                {
                    // The split parent is the checked "S" line whose LinkedLine is empty. The
                    // other lines of the group point to it through LinkedLine.
                    GeneralLedgerAddEditViewModel splitParentTransaction = Items.Where(x => x.Enable == true).Where(x => x.LinkedLineType.Trim() == "S" && string.IsNullOrWhiteSpace(x.LinkedLine)).FirstOrDefault();

                    // When the parent has no split details, or they have no GLTId, the saved split
                    // header is fetched by the parent's debit GLTId.
                    if (splitParentTransaction.SplitDetail == null || (splitParentTransaction.SplitDetail != null && string.IsNullOrWhiteSpace(splitParentTransaction.SplitDetail.GLTId)))
                    {
                        GeneralLedgerSplitDetail splitHeaderEntity = await GetSplitHeaderForSelectedItem(splitParentTransaction);
                        if (splitHeaderEntity != null)
                        {
                            // Wraps the fetched header into split details for the dialog. Start
                            // and end dates are read with .Value, so the header must carry both.
                            splitParentTransaction.SplitDetail = new GeneralLedgerTransactionSplitDetailsViewModel(new EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedgerTransactionSplitDetails { GLTId = splitHeaderEntity.GltId, SplitType = splitHeaderEntity.GsdType, CalculationMethod = splitHeaderEntity.GsdCalcMethod, StartDate = splitHeaderEntity.GsdStartDate.Value, EndDate = splitHeaderEntity.GsdEndDate.Value }, NavigationContext);
                        }
                    }

                    if (splitParentTransaction.SplitDetail != null)
                    {
                        // An existing split opens the split editor with its details.
                        VMService.ModuleNavigationService.Ledger.LedgerEntrySplitView(NavigationContext, this, _accountingCompany, _voucherNumber, splitParentTransaction.SplitDetail);
                    }
                    else
                    {
                        // Without split details the action falls back to the plain split flow. A
                        // parameterless RelayCommand does not use the argument passed to Execute.
                        SplitActionCommand.Execute(true);
                    }
                }
            }
        }

        /// <summary>
        /// Line duplicate action to be executed.
        /// </summary>
        private void LineDuplicateAction()
        {
            // Nothing is copied unless every checked line passes its own validation.
            if (Items.Where(x => x.Enable == true).All(x => x.Validate()))
            {
                // The busy indicator is raised and later cleared through a Messenger message with
                // the "LineLevelDocumentBusyIndicator" token, scoped by the context ID.
                Messenger.Default.Send(new LedgerCloudDocumentWrapper() { ContextId = NavigationContext != null ? NavigationContext.ID : string.Empty, MarkIsBusy = true }, "LineLevelDocumentBusyIndicator");

                // ToList takes a snapshot first. InsertItem adds to Items inside the loop, and
                // enumerating Items directly while it changes would throw.
                foreach (GeneralLedgerAddEditViewModel item in Items.Where(x => x.Enable == true).ToList())
                {
                    // The copy gets the same callbacks as lines made by Create, so its checkbox
                    // and amount changes report back to this collection.
                    var newItem = new GeneralLedgerAddEditViewModel(NavigationContext, _accountingCompany, _voucherNumber, TypeOfVoucher, OnChecked, UpdateSummaryAndCollectionState, ValidateSelectedAccountCurrency);
                    newItem.CopyTransaction(item);

                    // Setting this flag makes IncrementLineCounters give the copy the next number
                    // after the current highest sort order. For example, with a highest sort order
                    // of 7, copies become 8, then 9.
                    _isDuplicateRecord = true;

                    IncrementLineCounters(newItem);

                    // Copies are appended at the end of the grid, in the same order as their
                    // source lines.
                    this.InsertItem(Items.Count(), newItem);

                    UpdateSummary();
                    UpdateBaseBalance();
                }

                DialogRaiseCommandChanges();
                OnChecked();

                Messenger.Default.Send(new LedgerCloudDocumentWrapper() { ContextId = NavigationContext != null ? NavigationContext.ID : string.Empty, MarkIsBusy = false }, "LineLevelDocumentBusyIndicator");
            }
        }

        /// <summary>
        /// Re-Charge command to be executed.
        /// </summary>
        private void RechargeAction()
        {
            // Clearing the clicked-line marker makes SetRechargeParameters apply the dialog result
            // to the first selected line.
            _selectedRechargeRecoveryItem = null;

            if (CustomSelectedItems != null && CustomSelectedItems.Any())
            {
                // A one-shot subscription keyed by the context ID. SetRechargeParameters
                // unregisters it as soon as a result arrives, so each dialog delivers one result.
                Messenger.Default.Register<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);

                // The dialog opens with the line's current recharge code and type, so an existing
                // recharge can be edited.
                VMService.ModuleNavigationService.Common.AddEditRechargeLinesDialogView(NavigationContext, CustomSelectedItems.FirstOrDefault().RechargeCode, CustomSelectedItems.FirstOrDefault().RechargeAccountType, true, _accountingCompany.Company.CmpId);
            }
        }

        private void RecoveryAction()
        {
            if (CustomSelectedItems != null && CustomSelectedItems.Any())
            {
                _selectedRechargeRecoveryItem = null;

                Messenger.Default.Register<GeneralLedgerTransactionDetailRecoveryMain>(this, NavigationContext.ID, SetRecoveryParameters);

                // The id passed to the dialog is the credit side's GLTId when present, otherwise
                // the debit side's, otherwise an empty string.
                var debitAccountId = !string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().CreditAccount.GLTId) ? CustomSelectedItems.FirstOrDefault().CreditAccount.GLTId
                           : !string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().DebitAccount.GLTId) ? CustomSelectedItems.FirstOrDefault().DebitAccount.GLTId : string.Empty;

                VMService.ModuleNavigationService.Ledger.AddEditLedgerRecoveryDialogView(NavigationContext, debitAccountId, CustomSelectedItems.FirstOrDefault(), _accountingCompany.ChhId, _accountingCompany.CoyId, CustomSelectedItems.FirstOrDefault().CurrencyId, _accountingCompany.Company.CmpId);
            }
        }

        private void SetRecoveryParameters(GeneralLedgerTransactionDetailRecoveryMain recoveryLines)
        {
            // Unregistering first makes this handler run once per dialog, even if more messages
            // arrive on the same context ID.
            Messenger.Default.Unregister<GeneralLedgerTransactionDetailRecoveryMain>(this, NavigationContext.ID, SetRecoveryParameters);

            // Any recovery result marks the context dirty.
            base.AddIsDirty();

            if (CustomSelectedItems != null && CustomSelectedItems.Any() && _selectedRechargeRecoveryItem == null)
            {
                // HasRecoveryLines becomes true only when the line's RecoveryDetails list holds at
                // least one entry.
                CustomSelectedItems.FirstOrDefault().HasRecoveryLines = CustomSelectedItems.FirstOrDefault().RecoveryDetails != null
                 && CustomSelectedItems.FirstOrDefault().RecoveryDetails.Any();
            }
            else if (_selectedRechargeRecoveryItem != null)
            {
                // The clicked line is found by ID, so the flag lands on the line currently in the
                // grid with that ID.
                Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                {
                    x.HasRecoveryLines = _selectedRechargeRecoveryItem.RecoveryDetails != null
                         && _selectedRechargeRecoveryItem.RecoveryDetails.Any();
                });
                _selectedRechargeRecoveryItem = null;
            }

            RaiseCommandChanges();
        }


        private void RechargeRecovery(GeneralLedgerAddEditViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                _selectedRechargeRecoveryItem = selectedItem;

                // A line with a recharge code opens the recharge dialog. Only a line without one,
                // but with recovery lines, opens the recovery dialog.
                if (!string.IsNullOrEmpty(selectedItem.RechargeCode))
                {
                    Messenger.Default.Register<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);

                    VMService.ModuleNavigationService.Common.AddEditRechargeLinesDialogView(NavigationContext, _selectedRechargeRecoveryItem.RechargeCode, _selectedRechargeRecoveryItem.RechargeAccountType, true, _accountingCompany.Company.CmpId);
                }
                else if (selectedItem.HasRecoveryLines)
                {
                    Messenger.Default.Register<GeneralLedgerTransactionDetailRecoveryMain>(this, NavigationContext.ID, SetRecoveryParameters);

                    var debitAccountId = !string.IsNullOrEmpty(selectedItem.CreditAccount.GLTId) ? selectedItem.CreditAccount.GLTId
                           : !string.IsNullOrEmpty(selectedItem.DebitAccount.GLTId) ? selectedItem.DebitAccount.GLTId : string.Empty;

                    // The recovery dialog gets an empty details list and an empty deleted-id list
                    // when the line has none, so it never receives null lists.
                    if (selectedItem.RecoveryDetails == null)
                    {
                        selectedItem.RecoveryDetails = new List<GeneralLedgerTransactionDetailRecoveryMain>();
                    }

                    if (selectedItem.Entity.DeletedRecoveryLinesId == null)
                    {
                        selectedItem.Entity.DeletedRecoveryLinesId = new List<string>();
                    }

                    VMService.ModuleNavigationService.Ledger.AddEditLedgerRecoveryDialogView(NavigationContext, debitAccountId, selectedItem, _accountingCompany.ChhId, _accountingCompany.CoyId, selectedItem.CurrencyId, _accountingCompany.Company.CmpId);
                }
            }
        }

        private async void SetRechargeParameters(Dictionary<string, object> recharge)
        {
            // Removed before any await so a second message cannot re-enter while the chart header
            // is still loading.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);
            if (recharge != null)
            {
                // The chart-header recharge accounts are fetched only once. A failed or cancelled
                // fetch leaves the cache null, and the next result tries again.
                if (this._rechargeDetailsFromChartHdr == null)
                {
                    await GetRechargeDetailsFromChartHeader(_accountingCompany.ChhId);
                }

                if (recharge != null && CustomSelectedItems != null && CustomSelectedItems.Any() && _selectedRechargeRecoveryItem == null)
                {
                    // The dialog result is a dictionary with the keys RechargeCompanyType,
                    // RechargeCompanyCode and CustomerId. RechargeCompanyType must hold a
                    // CompanyTypeEnum value.
                    CompanyTypeEnum? companyType = (CompanyTypeEnum)recharge["RechargeCompanyType"];

                    // The recharge account goes on the debit side only when the debit account is
                    // set and the credit account is empty; in every other case it goes on the
                    // credit side.
                    bool isDebitAccount = CustomSelectedItems.FirstOrDefault().DebitAccount != null && !string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().DebitAccount.AccountId) && CustomSelectedItems.FirstOrDefault().DebitAccount != null && string.IsNullOrEmpty(CustomSelectedItems.FirstOrDefault().CreditAccount.AccountId);

                    CustomSelectedItems.FirstOrDefault().RechargeCode = (string)recharge["RechargeCompanyCode"];
                    // The recharge account type is the TypeCode from the RechargeRecoveryType
                    // metadata attached to the chosen company type.
                    CustomSelectedItems.FirstOrDefault().RechargeAccountType = companyType != null && companyType.HasValue ? EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(companyType.Value).TypeCode : null;
                    CustomSelectedItems.FirstOrDefault().CustomerId = (string)recharge["CustomerId"];

                    // Vessel, Group and Client each use their own chart-header recharge account,
                    // name, currency type and currency. The currency type is read with .Value, so
                    // it must be present when the account id is.
                    if (companyType == CompanyTypeEnum.Vessel && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                    {
                        SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId, isDebitAccount);
                    }
                    else if (companyType == CompanyTypeEnum.Group && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                    {
                        SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId, isDebitAccount);
                    }
                    else if (companyType == CompanyTypeEnum.Client && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                    {
                        SetAccountForRecharge(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId, isDebitAccount);
                    }
                    else
                    {
                        // When the chart header has no account for the chosen type, the code, type
                        // and customer just written are cleared again. An alert names the missing
                        // type, and the method returns without refreshing the commands.
                        CustomSelectedItems.FirstOrDefault().RechargeCode = null;
                        CustomSelectedItems.FirstOrDefault().RechargeAccountType = null;
                        CustomSelectedItems.FirstOrDefault().CustomerId = null;
                        VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("{0} recharge missing in chart header", EnumsHelper.GetDescription(companyType.Value)));
                        return;
                    }
                }
                else if (_selectedRechargeRecoveryItem != null)
                {
                    // The clicked line is looked up again by ID in the current items.
                    GeneralLedgerAddEditViewModel selectedRechargeLine = Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).FirstOrDefault();
                    bool isDebitAccount = selectedRechargeLine.DebitAccount != null && !string.IsNullOrEmpty(selectedRechargeLine.DebitAccount.AccountId) && selectedRechargeLine.DebitAccount != null && string.IsNullOrEmpty(selectedRechargeLine.CreditAccount.AccountId);

                    CompanyTypeEnum? companyType = (CompanyTypeEnum)recharge["RechargeCompanyType"];

                    if (companyType == CompanyTypeEnum.Vessel && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                    {
                        SetRechargeAccounts((string)recharge["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId, isDebitAccount);
                    }
                    else if (companyType == CompanyTypeEnum.Group && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                    {
                        SetRechargeAccounts((string)recharge["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId, isDebitAccount);
                    }
                    else if (companyType == CompanyTypeEnum.Client && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                    {
                        SetRechargeAccounts((string)recharge["RechargeCompanyCode"], companyType, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId, _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName, _accountingCompany.ChhId, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType.Value, _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId, isDebitAccount);
                    }
                    else
                    {
                        // Only the recharge code and type are cleared on this path; unlike the
                        // selection path, CustomerId is not touched.
                        Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                        {
                            x.RechargeCode = null;
                            x.RechargeAccountType = null;
                        });
                        VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("{0} recharge missing in chart header", EnumsHelper.GetDescription(companyType.Value)));
                        return;
                    }
                    // The clicked-line marker is cleared only after a successful assignment. The
                    // early return above leaves it set.
                    _selectedRechargeRecoveryItem = null;
                }
            }

            RaiseCommandChanges();
        }

        private void SetRechargeAccounts(string rechargeCode, CompanyTypeEnum? rechargeCompanyType, string rechargeAccountId, string rechargeAccountName, string chhId, ChartDetailCurrencyType rechargeCurrencyType, string rechargeCurrencyId, bool isDebitAccount)
        {
            // Applies to every line whose ID matches _selectedRechargeRecoveryItem, so that field
            // must be set when this is called. The chart account goes into the debit or the credit
            // lookup depending on isDebitAccount.
            if (isDebitAccount)
            {
                Items.Where(x => x.ID == _selectedRechargeRecoveryItem.ID).ToList().ForEach(x =>
                {
                    x.RechargeCode = rechargeCode;
                    x.RechargeAccountType = rechargeCompanyType != null && rechargeCompanyType.HasValue ? EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(rechargeCompanyType.Value).TypeCode : null;
                    // Setting the lookup's SelectedItem to a new chart account entry is how the
                    // line's account on that side is replaced.
                    x.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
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
                    x.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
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
        /// Applies to the first selected line only. The recharge code, type and customer are set by
        /// the caller beforehand.
        /// </summary>
        private void SetAccountForRecharge(string rechargeAccountId, string rechargeAccountName, string chhId, ChartDetailCurrencyType rechargeCurrencyType, string rechargeCurrencyId, bool isDebitAccount)
        {
            if (isDebitAccount)
            {
                CustomSelectedItems.FirstOrDefault().DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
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
                // This branch reads _accountingCompany.ChhId instead of the chhId parameter. The
                // only caller passes that same value.
                CustomSelectedItems.FirstOrDefault().CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = rechargeAccountId,
                    ChartDescription = rechargeAccountName,
                    ChartHeaderId = _accountingCompany.ChhId,
                    ChartCurrencyType = rechargeCurrencyType,
                    ChartCurrencyId = rechargeCurrencyId
                }, NavigationContext);
            }
        }

        private async Task GetRechargeDetailsFromChartHeader(string chhId)
        {
            // The previous cancellation token is released before a new one is created, so the new
            // call runs under a fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            RechargeDetailsFromChartHeaderResponse _rechargeDetailsFromChartHeader = null;

            try
            {
                _rechargeDetailsFromChartHeader = await VMService.DataService.AccountsServiceCoreAPI.GetRechargeDetailsFromChartHdr(chhId, token);
            }
            catch (OperationCanceledException)
            {
            }

            // The cache is filled only when the service returns data. A cancelled call leaves it
            // null.
            if (_rechargeDetailsFromChartHeader != null)
            {
                _rechargeDetailsFromChartHdr = new RechargeDetailsFromChartHeaderResponseViewModel(_rechargeDetailsFromChartHeader, NavigationContext);
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Split command to be executed.
        /// </summary>
        private void SplitAction()
        {
            // The split dialog opens only when at least one checked line is not already of linked
            // type "S". This comparison does not trim, unlike CanEditSplit.
            if (Items.Where(x => x.Enable == true && x.LinkedLineType != "S").Any())
            {
                VMService.ModuleNavigationService.Ledger.LedgerEntrySplitView(NavigationContext, this, _accountingCompany, _voucherNumber);
            }
        }



        /// <summary>
        /// The parameter hides the CustomSelectedItems property inside this method. The
        /// confirmation text adds "to some of the selected lines" when more than one line is
        /// passed.
        /// </summary>
        private void OpenDialogWithOverrideConfirmation(List<GeneralLedgerAddEditViewModel> CustomSelectedItems)
        {
            DialogParameters dp = new DialogParameters
            {
                Content = "Document is already attached" + (CustomSelectedItems.Count > 1 ? " to some of the selected lines" : string.Empty) + ".\nDo you want to override?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (userResult) =>
                {
                    if (userResult == true)
                    {
                        // The file picker opens only after a "Yes". Any other answer leaves the
                        // existing attachments as they are.
                        BrowseFile(CustomSelectedItems);
                    }
                }
            };

            VMService.DialogService.Confirm(dp);
        }

        private void BrowseFile(List<GeneralLedgerAddEditViewModel> CustomSelectedItems)
        {
            // The attachment flow starts only when the picker was confirmed and at least one file
            // was chosen. All chosen files are attached to every line passed in.
            VMService.DialogService.OpenFileDialog(LedgerCloudDocumentWrapper.GetDialogParameters(true), (b, result) =>
            {
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    VMService.ModuleNavigationService.Ledger.AddAttachmentLedgerNavigation(NavigationContext, _accountingCompany.CoyId, string.Empty, CustomSelectedItems, result.FileNames);
                }
            });
        }

        private async void ViewDocumentAction(GeneralLedgerAddEditViewModel item)
        {
            // Does nothing unless one of the line's sides has a document attached.
            if (item != null && ((item.DebitAccount != null && item.DebitAccount.IsDocumentAttached) || (item.CreditAccount != null && item.CreditAccount.IsDocumentAttached)))
            {
                string gltId = null;

                // The debit side's GLTId is preferred. The credit side's is used only when the
                // debit side has no attachment or no GLTId.
                if (item != null && item.DebitAccount != null && item.DebitAccount.IsDocumentAttached && !string.IsNullOrWhiteSpace(item.DebitAccount.GLTId))
                {
                    gltId = item.DebitAccount.GLTId;
                }
                else if (item != null && item.CreditAccount != null && item.CreditAccount.IsDocumentAttached && !string.IsNullOrWhiteSpace(item.CreditAccount.GLTId))
                {
                    gltId = item.CreditAccount.GLTId;
                }


                CloudDocumentDetailsSearchResponse result = null;

                AddIsBusy();
                try
                {
                    // Looks up the first general-ledger document matched to that GLTId that has
                    // completed cloud upload for this company.
                    result = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(new CloudDocumentDetailsSearchRequest
                    {
                        MatchedIdentifiers = new List<string> { gltId },
                        DocumentCategories = new List<string> { EnumsHelper.GetKeyValue(DocumentCategory.GeneralLedger) },
                        CloudUploadStatus = Convert.ToInt16(EnumsHelper.GetKeyValue(CloudUploadStatus.Completed)),
                        CoyId = _accountingCompany.CoyId
                    }, default(CancellationToken));
                }
                catch (OperationCanceledException)
                {

                }
                RemoveIsBusy();


                if (result != null)
                {
                    string path = string.Empty;

                    // The download runs under a fresh token that replaces the current one.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    var progress = new ProgressIndicator();

                    AddIsBusy();
                    try
                    {

                        path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest
                        {
                            EttId = result.CloudDocumentIdentifier,
                            EtxId = result.DocumentCateogoryId
                        }, null, GetCurrentCancellationToken());

                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            // Process.Start on a file path opens the downloaded file with the
                            // program associated with its type.
                            Process.Start(path);
                        }
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    RemoveIsBusy();
                }
            }
        }

        private void RevertRate(GeneralLedgerAddEditViewModel item)
        {
            // Lines that belong to a split cannot have their alternate rate reverted; an info
            // message is shown instead.
            if (item != null && item.IsSplitType)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, Messages.CanNotRevertAlternativeRateMessage);
            }
            else
            {
                var dp = new DialogParameters
                {
                    Content = Messages.RevertAlternativeMessage,
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        if (value == true)
                        {
                            // A rate is reverted only when the line has an alternate rate, an
                            // amount and a base amount; otherwise the "Yes" answer changes
                            // nothing.
                            if (item.AlternateRate != null && item.Amount != null && item.AmountBase != null)
                            {
                                item.AlternateRate = null;
                                // Assigning Amount to itself runs its setter again now that the
                                // alternate rate is cleared.
                                item.Amount = item.Amount;
                                DialogRaiseCommandChanges();
                            }
                        }
                    }
                };

                VMService.DialogService.Confirm(dp);
            }

        }

        private void OnChecked(GeneralLedgerAddEditViewModel item = null)
        {
            // Split propagation runs first, so the counts and menu below already see the whole
            // split group checked or unchecked.
            SelectCorrespondingSplitTransactions(item);

            RefreshAttachDocumentDetailTab(item);

            int count = Items.Where(listItem => !listItem.IsBeforeCutOff).Count();
            // Select-all is ticked only when every line after the cut-off is checked and there is
            // at least one such line. For example, with five lines of which one is before the
            // cut-off, checking the other four ticks it; with no eligible lines it stays off.
            _isSelectAll = Items.Where(x => !x.IsBeforeCutOff && x.Enable).Count() == count && count > 0;
            this.RaisePropertyChanged(() => IsSelectAll);

            RefreshAttachDocumentDetailTab(item);

            // The menu is rebuilt after the selection state settles. The owning dialog is notified
            // last.
            RefreshContextMenu();

            DialogRaiseCommandChanges();
        }

        private void SelectCorrespondingSplitTransactions(GeneralLedgerAddEditViewModel item)
        {
            if (item != null && item.IsSplitType)
            {
                // Lines whose sort numbers share the same integer part form one split group. For
                // example, 3.0, 3.1 and 3.5 all truncate to 3 and follow the clicked line's
                // checked state.
                Items.Where(x => x.SortOrderNumber.HasValue && (int)x.SortOrderNumber.Value == (int)item.SortOrderNumber.Value).ToList().ForEach(y => y.CheckSplitChild(item.Enable));
            }
        }

        private void RefreshAttachDocumentDetailTab(GeneralLedgerAddEditViewModel item)
        {
            if (DetailsView != null)
            {
                // New attachment list for the new selected entry.
                if (item != null && !IsAddnew && !NavigationContext.IsDirty &&
                    (Items.Where(x => x.Enable).Count() == 1 || Items.Where(x => x.Enable == true && x.SortOrderNumber != null).ToList().Select(x => (int)x.SortOrderNumber).Distinct().Count() == 1))
                {
                    DetailsView.Refresh(Items.Where(x => x.Enable).OrderBy(x => x.SortOrderNumber).FirstOrDefault());

                }
                else
                {
                    DetailsView.Refresh(null);
                }
            }
        }

        private void RefreshContextMenu()
        {
            // Read-only collections keep their menu as it is. Otherwise the flags are rebuilt, the
            // commands re-queried and the menu items recreated, in that order.
            if (CanEditCollection)
            {
                CheckContextMenu();
                RaiseCommandChanges();

                LedgerContextMenu = InitialiseLedgerContextMenu();
            }
        }

        /// <summary>
        /// UpDate Base Balance.
        /// </summary>
        private void UpdateBaseBalance()
        {
            if (Summary != null)
            {
                // Sums AmountBase over lines with a debit account, treating a missing base amount
                // as zero. A line with both accounts counts on both sides.
                Summary.DebitBalance = Math.Round(Items
                                                   .Where(gl => gl.DebitAccount != null && gl.DebitAccount.AccountId != null)
                                                   .Sum(gl => gl.AmountBase.HasValue ? gl.AmountBase.Value : (decimal)0.0),
                                                   2);

                Summary.CreditBalance = Math.Round(Items
                                                    .Where(gl => gl.CreditAccount != null && gl.CreditAccount.AccountId != null)
                                                    .Sum(gl => gl.AmountBase.HasValue ? gl.AmountBase.Value : (decimal)0.0),
                                                    2);

                // Positive means debits exceed credits. For example, debits of 150.00 and credits
                // of 100.00 give 50.00.
                Summary.BaseBalance = Summary.DebitBalance - Summary.CreditBalance;

                Summary.Count = this.Count;
            }
        }

        /// <summary>
        /// Method to update the Balnce by Date.
        /// </summary>
        private void UpdateSummary()
        {
            List<GeneralLedgerAddEditViewModel> items = null;
            // A snapshot of the lines used for the per-date grouping below.
            items = Items.ToList();

            foreach (var item in Items)
            {
                // Raises a change notification named AllowFunctionalCurrencyToBeManuallyEntered
                // once per line.
                RaisePropertyChanged(() => item.AllowFunctionalCurrencyToBeManuallyEntered);
            }

            // Debit totals grouped by calendar date. TransactionDate is read with .Value, so every
            // line with a debit account needs a date.
            var debitSummary = items.Where(item => item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId))
                .GroupBy(item => item.TransactionDate.Value.Date)
                .Select(grp =>
                {
                    var dbsummary = new BalanceByDateSummary { SummaryDate = grp.Key };

                    dbsummary.TotalDebitBalance = grp.Sum(gl => gl.AmountBase.HasValue ? gl.AmountBase.Value : 0);
                    dbsummary.TotalCreditBalance = 0;
                    decimal dec;
                    dec = default(decimal);
                    dbsummary.SummaryBalance = dec;
                    return dbsummary;
                }).ToList();


            var creditSummary = items.Where(item => item.CreditAccount != null && !string.IsNullOrEmpty(item.CreditAccount.AccountId))
                .GroupBy(item => item.TransactionDate.Value.Date)
                .Select(grp => new BalanceByDateSummary
                {
                    SummaryDate = grp.Key,
                    TotalDebitBalance = 0,
                    TotalCreditBalance = grp.Sum(gl => gl.AmountBase.HasValue ? gl.AmountBase.Value : (decimal)0.0),
                    SummaryBalance = 0
                }).ToArray();

            // Collects the dates that have credits but no debits, so they still get a summary row.
            List<BalanceByDateSummary> BalanceByDate = creditSummary.GroupJoin(debitSummary, credit => credit.SummaryDate, debit => debit.SummaryDate, (credit, grp) => new { credit, grp }).Where(b => !b.grp.Any()).Select(b => b.credit).ToList();

            var balanceByDateLinq = from debit in debitSummary
                                    join credit in creditSummary on debit.SummaryDate equals credit.SummaryDate
                                    select new { debit, credit };

            // Dates present on both sides take the credit total into the debit-side row.
            balanceByDateLinq.ToList().ForEach(c => c.debit.TotalCreditBalance = c.credit.TotalCreditBalance);

            debitSummary.AddRange(BalanceByDate);

            // Worked example: a debit of 100 and a credit of 60 on day A, plus a credit of 40 on
            // day B, give rows A (100, 60, balance 40) and B (0, 40, balance −40).
            debitSummary.ForEach(bd => bd.SummaryBalance = bd.TotalDebitBalance - bd.TotalCreditBalance);

            if (Summary != null)
            {
                if (Summary.SummaryCollection == null)
                {
                    Summary.SummaryCollection = new SpecialisedObservableCollection<BalanceByDateSummary>(debitSummary);
                }

                // The existing collection is emptied and refilled. It is then replaced with a new
                // collection so a binding on SummaryCollection sees a changed reference.
                Summary.SummaryCollection.RemoveRange(Summary.SummaryCollection);

                Summary.SummaryCollection.AddRange(debitSummary);
                Summary.SummaryCollection = new SpecialisedObservableCollection<BalanceByDateSummary>(Summary.SummaryCollection);
            }
        }

        /// <summary>
        /// Initialize the ledger Context Menu.
        /// </summary>
        /// <returns>returns the Ledger Context menu List.</returns>
        protected List<MenuItem> InitialiseLedgerContextMenu()
        {
            // An empty menu is returned when _contextMenuList is null. Items are always added for
            // their voucher kind, and whether they are enabled comes from each command's
            // can-execute check.
            List<MenuItem> ledgerContextMenu = new List<MenuItem>();

            if (_contextMenuList != null)
            {
                if (TypeOfVoucher == JournalType.Journal || TypeOfVoucher == JournalType.TransactionAdjusment || TypeOfVoucher == JournalType.GeneralElimination)
                {
                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.AlternativeRates),
                        Command = AlternateRateCommand,
                        Icon = new ResourceIcon("AlternateRateGeometry"),
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Remove),
                        Command = DeleteCommand,
                        Icon = new ResourceIcon("RemoveGeometry"), // Common icon
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.EditDate),
                        Command = EditDateCommand,
                        Icon = new ResourceIcon("EditGeometry"),// Common icon
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.LineDuplication),
                        Command = LineDuplicationCommand,
                        Icon = new ResourceIcon("CopyGeometry"),// Common icon
                    });

                    // Recharge and Recovery items are added only when their visibility rules hold,
                    // so the menu may have fewer entries than there are flags.
                    if (IsRechargeVisible)
                    {
                        ledgerContextMenu.Add(new MenuItem
                        {
                            Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Recharge),
                            Command = RechargeCommand,
                            Icon = new ResourceIcon("RechargeGeometry"),
                        });
                    }

                    if (IsRecoveryVisible)
                    {
                        ledgerContextMenu.Add(new MenuItem
                        {
                            Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Recovery),
                            Command = RecoveryCommand,
                            Icon = new ResourceIcon("RecoveryGeometry"),
                        });
                    }

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.Split),
                        Command = SplitActionCommand,
                        Icon = new ResourceIcon("SplitGeometry"),
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.GLTransactionMenu.EditSplit),// Common Menu
                        Command = EditSplitCommand,
                        Icon = new ResourceIcon("EditGeometry"),
                    });
                }
                else
                {
                    // Reversal, previous-year and GRNI reversal vouchers get only alternative
                    // rates, remove and line duplication.
                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.AlternativeRates),
                        Command = AlternateRateCommand,
                        Icon = new ResourceIcon("AlternateRateGeometry"),
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.Remove),
                        Command = DeleteCommand,
                        Icon = new ResourceIcon("RemoveGeometry"), // Common icon
                    });

                    ledgerContextMenu.Add(new MenuItem
                    {
                        Label = EnumsHelper.GetDescription(Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication),
                        Command = LineDuplicationCommand,
                        Icon = new ResourceIcon("CopyGeometry"),// Common icon
                    });
                }
            }

            return ledgerContextMenu;
        }

        /// <summary>
        /// Raise Command changes to all the methods to be executed 
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The menu commands are re-queried first, then the owning dialog and the add button,
            // and finally the base class commands.
            RaiseMenuCommandChanges();
            if (DialogRaiseCommandChanges != null)
            {
                DialogRaiseCommandChanges();
            }
            this.RaisePropertyChanged(() => ShowAddButton);

            base.RaiseCommandChanges();
        }


        protected void RaiseMenuCommandChanges()
        {
            // Each command is re-queried so bound menu items pick up the new flags from
            // CheckContextMenu.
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
        /// Method to select and disable Context Menu.
        /// </summary>
        private void CheckContextMenu()
        {
            int count = Items.Where(x => x.Enable == true).Count();
            if (TypeOfVoucher == JournalType.Journal || TypeOfVoucher == JournalType.TransactionAdjusment || TypeOfVoucher == JournalType.GeneralElimination)
            {
                // The flags are rebuilt from scratch on every call, so anything not set below is
                // off.
                _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.GLTransactionMenu>().Count()];
                // With exactly one checked line outside add mode, remove, duplicate, alternative
                // rates, recharge and recovery are enabled. Edit Date is not enabled here; it is
                // enabled only in the multi-line branch.
                if (count == 1)
                {
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Remove] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] = true;

                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge] = true;
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery] = true;

                        GeneralLedgerAddEditViewModel editTransaction = Items.Where(x => x.Enable == true).FirstOrDefault();
                        // Split also needs both accounts chosen on the line and the line not
                        // already part of a split.
                        if (editTransaction.DebitAccountLookup.SelectedItem != null && !string.IsNullOrWhiteSpace(editTransaction.DebitAccountLookup.SelectedItem.AccountId)
                            && editTransaction.CreditAccountLookup.SelectedItem != null && !string.IsNullOrWhiteSpace(editTransaction.CreditAccountLookup.SelectedItem.AccountId)
                            && !editTransaction.IsSplitType)
                        {
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.Split] = true;
                        }
                    }
                }
                else if (count > 1)
                {
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.GLTransactionMenu.Remove] = true;
                        // Edit Split is enabled when every checked line with both accounts chosen
                        // is a split line and all checked lines share one integer sort number,
                        // which means one split group.
                        if (Items.Where(x => x.Enable == true
                            && x.CreditAccountLookup != null && x.CreditAccountLookup.SelectedItem != null
                            && x.DebitAccountLookup != null && x.DebitAccountLookup.SelectedItem != null).All(x => x.IsSplitType)
                            && Items.Where(x => x.Enable == true && x.SortOrderNumber.HasValue).Select(y => (int)y.SortOrderNumber.Value).Distinct().Count() == 1)
                        {
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.EditSplit] = true;
                        }

                        // Alternative rates, Edit Date and duplication stay off as soon as any
                        // checked line with both accounts chosen belongs to a split.
                        if (!Items.Where(x => x.Enable == true
                            && x.CreditAccountLookup != null && x.CreditAccountLookup.SelectedItem != null
                            && x.DebitAccountLookup != null && x.DebitAccountLookup.SelectedItem != null).Any(x => x.IsSplitType))
                        {
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.AlternativeRates] = true;
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.EditDate] = true;
                            _contextMenuList[(int)Enumerations.GLTransactionMenu.LineDuplication] = true;
                        }
                    }
                }

                // The global recharge and recovery settings override the flags set above.
                if (!IsRechargeCommandVisible() && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge])
                {
                    _contextMenuList[(int)Enumerations.GLTransactionMenu.Recharge] = false;
                }

                if (!IsRecoveryCommandVisible() && _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery])
                {
                    _contextMenuList[(int)Enumerations.GLTransactionMenu.Recovery] = false;
                }
            }
            else if (TypeOfVoucher == JournalType.Reversal || TypeOfVoucher == JournalType.PreviousYearJournal || TypeOfVoucher == JournalType.GRNIRevJournal)
            {
                _contextMenuList = new bool[EnumsHelper.GetValues<Enumerations.ReversalOrPreviousYearTransactionMenu>().Count()];
                // For these voucher kinds the same three actions are enabled whether one line or
                // several are checked.
                if (count == 1)
                {
                    if (!_isAddnew)
                    {
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.Remove] = true;
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.LineDuplication] = true;
                        _contextMenuList[(int)Enumerations.ReversalOrPreviousYearTransactionMenu.AlternativeRates] = true;
                    }
                }
                else if (count > 1)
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

        public async Task<List<Lookup>> GetCurrencies(CancellationToken token)
        {
            try
            {
                var lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                if (lookups != null)
                {
                    // Each lookup's description is prefixed with its identifier, giving a form
                    // such as "ID - Description".
                    return lookups.Select(l => new Lookup()
                    {
                        Identifier = l.Identifier,
                        Description = l.Identifier + " - " + l.Description
                    }).ToList();
                }
            }
            catch (OperationCanceledException)
            {

            }

            // Returns null when the call is cancelled or the service returns nothing, which leaves
            // CurrencyList null after RefreshItems.
            return null;
        }

        private bool ValidateSelectedAccountCurrency(string currencyId)
        {
            // Passed to each line as its currency check. It is true only when the currency is in
            // the loaded CurrencyList.
            if (CurrencyList.Any(x => x.Identifier == currencyId))
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Method to check the Each Entry before Save.
        /// </summary>
        /// <returns>returns the boolean value.</returns>
        public bool IsBalanceByDateValid()
        {
            // Valid when no date has a positive balance, meaning debits never exceed credits on
            // any date. A negative balance on a date still passes.
            return !Summary.SummaryCollection.Any(sc => sc.SummaryBalance > 0);
        }

        /// <summary>
        /// Getting split header based on the selected Split line entry(DebitAccount).
        /// </summary>
        /// <returns>returns the gl Split header.</returns>
        private async Task<GeneralLedgerSplitDetail> GetSplitHeaderForSelectedItem(GeneralLedgerAddEditViewModel item)
        {
            // Returns null unless the line's debit side has a GLTId.
            if (item != null && item.DebitAccount != null && item.DebitAccount.GLTId != null)
            {
                GeneralLedgerSplitDetail splitHeader = new GeneralLedgerSplitDetail();

                var token = CreateCurrentCancelationToken();
                try
                {
                    splitHeader = await VMService.DataService.AccountsServiceCoreAPI.GetSplitDetailByGltId(item.DebitAccount.GLTId, token);
                }
                catch (OperationCanceledException)
                {

                }
                // When the call is cancelled, the empty instance created beforehand is returned
                // rather than null.
                return splitHeader;
            }
            return null;
        }

        /// <summary>
        /// Lines Assignment Method.
        /// </summary>
        /// <param name="item">Item parameter</param>
        private void AssignSortOrderNumber(GeneralLedgerAddEditViewModel item)
        {
            item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;
            item.SortOrderNumber = _lastSuccessfullyAddedRecordNumber;
        }

        /// <summary>
        /// This will Reset the Summary and Base balance.
        /// </summary>
        protected override void ResetItems()
        {
            UpdateBaseBalance();
            UpdateSummary();
            if (Items.Any())
            {
                // The counter becomes the highest sort number truncated to an int, with unnumbered
                // lines counting as zero; 4.5 gives 4. An empty grid leaves the counter unchanged.
                _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber == null ? (decimal)0.0 : vm.SortOrderNumber);
            }
        }

        public override void Reset()
        {
            ResetItems();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // Loads the currency lookups that ValidateSelectedAccountCurrency relies on.
            CurrencyList = await GetCurrencies(token);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }

        public override object Create()
        {
            // Add mode starts before the new line exists, so the menu flags turn off through the
            // IsAddnew setter.
            this.IsAddnew = true;

            // New lines get the same callbacks as existing ones, plus the end-of-month date
            // restriction chosen in the constructor.
            base.SelectedItem = new GeneralLedgerAddEditViewModel(NavigationContext, _accountingCompany, _voucherNumber, TypeOfVoucher, OnChecked, UpdateSummaryAndCollectionState, ValidateSelectedAccountCurrency, _isEndOfMonthDateRestriction);

            if (base.Items != null && base.Items.Any())
            {
                // The line with the highest RecordNumber provides the date, remarks and reference,
                // so consecutive entries continue from the last one.
                GeneralLedgerAddEditViewModel previousEntry = Items.Where(x => x.RecordNumber == Items.Where(z => z.RecordNumber != null).Max(y => y.RecordNumber.Value)).FirstOrDefault();
                if (previousEntry != null && base.SelectedItem != null)
                {
                    base.SelectedItem.TransactionDate = previousEntry.TransactionDate;
                    base.SelectedItem.Remarks = previousEntry.Remarks;
                    base.SelectedItem.Reference = previousEntry.Reference;
                }
            }
            else
            {
                if (base.SelectedItem != null)
                {
                    // The first line of a Reversal or AccrualReversal voucher starts with no
                    // transaction date. Remarks and reference always start empty.
                    if (TypeOfVoucher == JournalType.Reversal || TypeOfVoucher == JournalType.AccrualReversal)
                    {
                        base.SelectedItem.TransactionDate = null;
                    }
                    base.SelectedItem.Remarks = null;
                    base.SelectedItem.Reference = null;
                }
            }

            DialogRaiseCommandChanges();
            return base.SelectedItem;
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // Any removal leaves add mode and refreshes the totals and commands. For a Remove
                // action NewItems is normally null, so this branch runs.
                if (e.NewItems == null || (e.NewItems != null && !(e.NewItems.Count > 0)))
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
            // Committing a line leaves add mode first, so OnChecked below rebuilds the menu with
            // actions enabled.
            IsAddnew = false;
            IncrementLineCounters(item);
            OnChecked(item);

            // The auxiliary entities edited through the view models are copied into the line's
            // entity for saving.
            item.Entity.DebitAccount.Auxiliary = item.DebitAccount.Auxiliary.Entity;
            if (item.DebitAuxiliaryLookups != null)
            {
                // The committed auxiliary values are cloned so RevertAccounts can restore them if
                // a later edit is cancelled.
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
            // The accounts are restored before the base class cancels the edit with the old
            // values.
            RevertAccounts(item, oldValues);
            base.Cancel(item, oldValues);
        }

        protected override bool ValidateItem(GeneralLedgerAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            var result = item.Validate();
            // When a changed account still has a document attached, the user is asked, and false
            // is returned immediately, so the edit is not committed on this pass whatever the
            // answer.
            if (result && (item.DebitAccount.CanAskConfirmationForAccountRemovalHavingAttachment || item.CreditAccount.CanAskConfirmationForAccountRemovalHavingAttachment))
            {
                VMService.DialogService.Confirm("A document has been attached for this account. Do you want to continue by removing the document alongwith the account?", res =>
                {
                    if (res.HasValue && !res.Value)
                    {
                        // "No" restores the previous accounts and auxiliary values.
                        RevertAccounts(item, oldValues);
                    }
                    else
                    {
                        // User has chosen to discard the DebitAccount if it is a negative test case.
                        if (item.DebitAccount.AccountId == null)
                        {
                            item.DebitAccount.IsDocumentAttached = false;
                        }
                        // User has chosen to discard the CreditAccount if it is a negative test case.
                        else if (item.CreditAccount.AccountId == null)
                        {
                            item.CreditAccount.IsDocumentAttached = false;
                        }
                    }
                });

                return false;
            }
            else
            {
                if (result)
                {
                    // Only a line that validates refreshes the totals and the dialog commands.
                    UpdateSummaryAndCollectionState();
                }
                return result;
            }
        }

        private void RevertAccounts(GeneralLedgerAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            // Revert Debit Account Details
            if ((string)oldValues["DebitAccountId"] != null && item.DebitAccount != null
                && item.DebitAccountLookup != null)
            {
                if (string.Equals((string)oldValues["DebitAccountId"], item.DebitAccount.AccountId))
                {
                    // When the account id did not change, the line is told to revert its debit
                    // auxiliary values.
                    item.IsDebitAuxValuesRevert = true;
                }

                item.DebitAccount.AccountId = (string)oldValues["DebitAccountId"];

                if (item.DebitAuxiliaryLookups != null)
                {
                    // Restores the auxiliary snapshot that UpdateItem cloned, then copies a clone
                    // of it back into the account's auxiliary view model.
                    item.DebitAuxiliaryLookups.RestoreAuxiliary();

                    var tmpAuxi = item.DebitAuxiliaryLookups.Entity.Auxiliary;

                    if (item.DebitAccount.Auxiliary != null && tmpAuxi != null)
                    {
                        item.DebitAccount.Auxiliary.Entity = tmpAuxi.Clone();
                    }
                }

                // The lookup is reselected with the old account id. The currency type is parsed by
                // name from the account's CurrencyType string, so that string must match a
                // ChartDetailCurrencyType name.
                item.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = (string)oldValues["DebitAccountId"],
                    ChartHeaderId = _accountingCompany.ChhId,
                    ChartCurrencyType = (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), item.DebitAccount.CurrencyType),
                    ChartCurrencyId = item.CurrencyId,
                }, NavigationContext);
            }
            // Revert Credit Account Details
            if ((string)oldValues["CreditAccountId"] != null && item.CreditAccount != null
                && item.CreditAccountLookup != null)
            {
                if (string.Equals((string)oldValues["CreditAccountId"], item.CreditAccount.AccountId))
                {
                    // The credit side follows the same steps as the debit side above.
                    item.IsCreditAuxValuesRevert = true;
                }

                item.CreditAccount.AccountId = (string)oldValues["CreditAccountId"];

                if (item.CreditAuxiliaryLookups != null)
                {
                    item.CreditAuxiliaryLookups.RestoreAuxiliary();

                    var tmpAuxi = item.CreditAuxiliaryLookups.Entity.Auxiliary;

                    if (item.CreditAccount.Auxiliary != null && tmpAuxi != null)
                    {
                        item.CreditAccount.Auxiliary.Entity = tmpAuxi.Clone();
                    }

                    // This reselection is inside the auxiliary-lookups block, so the credit lookup
                    // is reset only when the line has credit auxiliary lookups.
                    item.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                    {
                        AccountId = (string)oldValues["CreditAccountId"],
                        ChartHeaderId = _accountingCompany.ChhId,
                        ChartCurrencyType = (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), item.CreditAccount.CurrencyType),
                        ChartCurrencyId = item.CurrencyId,
                    }, NavigationContext);
                }
            }
        }

        private void IncrementLineCounters(GeneralLedgerAddEditViewModel item)
        {
            // Duplicates always get the next number after the current highest sort order. The flag
            // is then cleared so the next call behaves normally.
            if (_isDuplicateRecord)
            {
                _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber == null ? (decimal)0.0 : vm.SortOrderNumber.Value);
                item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;

                item.SortOrderNumber = _lastSuccessfullyAddedRecordNumber;
                _isDuplicateRecord = false; // Guards execution in both UI entry and Tempelating Entry.
            }
            else if (!_isDuplicateRecord && !item.IsSplitType)
            {
                // Validation for the multiple entries repeated.
                if (!item.RecordNumber.HasValue)
                {
                    _lastSuccessfullyAddedRecordNumber = (int)Items.Max(vm => vm.SortOrderNumber == null ? (decimal)0.0 : vm.SortOrderNumber.Value);
                    item.RecordNumber = ++_lastSuccessfullyAddedRecordNumber;

                    item.SortOrderNumber = _lastSuccessfullyAddedRecordNumber;
                }
            }

            if (item != null)
            {
                // Raises the line-number notification so the grid redraws the number column.
                this.RaisePropertyChanged(() => item.LineNumber);
            }
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item(s)?";
        }

        public void InsertFrRecord(FRDetailsForVocuherResponse response, Action dirtyclean)
        {
            // Create puts the collection into add mode and prepares a line with the usual
            // callbacks and defaults.
            GeneralLedgerAddEditViewModel entry = Create() as GeneralLedgerAddEditViewModel;
            entry.Cleandirty = dirtyclean;

            response.CreditAccount.ChartHeaderId = _accountingCompany.ChhId;
            response.DebitAccount.ChartHeaderId = _accountingCompany.ChhId;

            // A negative amount swaps the accounts: the credit lookup gets the response's debit
            // account and the debit lookup its credit account. The amount itself is stored
            // unchanged, for example −500 stays −500.
            entry.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(response.Amount < 0 ? response.DebitAccount : response.CreditAccount, NavigationContext);
            entry.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(response.Amount < 0 ? response.CreditAccount : response.DebitAccount, NavigationContext);

            entry.TransactionDate = DateTime.Now;
            entry.Reference = response.RefNumber;
            // The debit account's chart currency is used when it has one; otherwise the response's
            // currency.
            entry.CurrencyId = !string.IsNullOrWhiteSpace(response.DebitAccount.ChartCurrencyId) ? response.DebitAccount.ChartCurrencyId : response.Currency;
            entry.Amount = response.Amount;
            // Remarks read "Funds Received" followed by the abbreviated month name and the year of
            // the fund request date.
            entry.Remarks = "Funds Received " + response.FundRequestDate.ToString("MMM") + " " + response.FundRequestDate.Year.ToString();
            // The sort number is zeroed before insertion. IncrementLineCounters then numbers the
            // line from the highest sort order if it has no RecordNumber.
            entry.SortOrderNumber = (decimal)0.0;

            this.InsertItem(Items.Count(), entry);
            IncrementLineCounters(entry);

            UpdateSummary();
            UpdateBaseBalance();

            DialogRaiseCommandChanges();
            // Leaving add mode here also runs OnChecked through the IsAddnew setter, which
            // rebuilds the menu.
            IsAddnew = false;
        }

        public override void Cleanup()
        {
            // The summary collection and its items are cleaned up before the reference is dropped.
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

            // Child view models held here are cleaned up before being released.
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

            if (_revertAlternativeRate != null)
            {
                _revertAlternativeRate = null;
            }

            if (_openRechargeRecoveryCommand != null)
            {
                _openRechargeRecoveryCommand = null;
            }

            // The base class cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }



        #endregion
    }
}

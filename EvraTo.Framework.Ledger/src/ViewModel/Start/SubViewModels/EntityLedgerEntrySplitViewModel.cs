/*
 * Runs a dialog that splits one ledger line into several dated lines, either creating a new split
 * or editing one that already exists. Refresh takes the host line collection, company, voucher
 * number and optional split header from a dictionary, picks the original line, and seeds the
 * dates, split type and method; in edit mode it also prefills the grid from the existing lines.
 * Changes to the dates, split type or method pass through
 * DisplaySplitParameterChangeConfirmationMessage, then FillGrid rebuilds SplitDataItems. Save
 * validates, then writes the rows back into the shared _items collection, puts the first row on
 * the original line and stores the split header before closing.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using ENUM = EvraTo.DataServices.Shared.LLBL.Constants.EnumLLBLConstantsHelper;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    /// <summary>
    /// ViewModel for Splitting Entry.
    /// </summary>
    public class EntityLedgerEntrySplitViewModel : BaseNavigationViewModel
    {
        #region fields

        /// <summary>
        /// True when Refresh received no split header. Chooses between the create and edit paths in
        /// CanSave, Save and ResetGrid, and whether a parameter change is confirmed.
        /// </summary>
        private bool _isNewMode;
        /// <summary>
        /// Holds the user's last answer to the parameter-change prompt. Once it is true, the prompt
        /// is not shown again, and in edit mode it alone is enough to enable Save.
        /// </summary>
        private bool _splitParameterChangeConfirmationMessageResult;

        private AccCompanyDetail _accountingCompany;

        /// <summary>
        /// Set in Refresh only for non-vessel companies, from the company's cut-off date or derived
        /// from its vessel management details.
        /// </summary>
        private DateTime _ledgerCutOffDate;

        /// <summary>
        /// Host ledger line collection shared with the caller. SaveNewSplit and SaveEditedSplit
        /// change it in place by setting, inserting, updating and deleting rows.
        /// </summary>
        private EntityGeneralLedgerAddEditCollectionViewModel _items;
        /// <summary>
        /// Passed to the constructor of every ledger line that the save paths create.
        /// </summary>
        private string _voucherNumber;

        private bool _isSplitFrequencyMonthly;

        /// <summary>
        /// Inclusive day count from start to end date. For example, the 1st to the 10th of one
        /// month gives 10.
        /// </summary>
        private double _totalDays;

        /// <summary>
        /// StartDate as it stands at the end of Refresh. SelectableStartDate is the first day of
        /// its month, and changing the split type or method resets StartDate to this value.
        /// </summary>
        private DateTime _defaultStartDate;

        /// <summary>
        /// Null means not chosen yet or rejected by the setter's checks.
        /// </summary>
        private DateTime? _startDate;

        private DateTime? _endDate;

        private SplitDataAddEditCollectionViewModel _splitDataItems;

        /// <summary>
        /// The line being split. In new mode it is the first enabled row; in edit mode it is the
        /// enabled row with the smallest sort order number.
        /// </summary>
        private GeneralLedgerAddEditViewModel _originalTransaction;

        /// <summary>
        /// Edit mode only: every enabled row of _items, in collection order. Its count sets how
        /// many existing lines are updated or deleted.
        /// </summary>
        private List<GeneralLedgerAddEditViewModel> _transactionsForEdit;

        private List<SplitType> _splitTypes;

        private SplitType? _selectedSplitType;

        private List<CalculationMethod> _calculationMethods;

        private CalculationMethod? _selectedCalculationMethod;

        /// <summary>
        /// The amount to distribute. In new mode it is the original line's amount, or 0 if null; in
        /// edit mode it is the sum of all existing split lines.
        /// </summary>
        private decimal _originalTransactionTotalAmount;

        /// <summary>
        /// Created on first read of SaveCommand and set back to null in Cleanup, so
        /// RaiseCommandChanges checks it for null.
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion fields

        #region Properties

        public AccCompanyDetail AccountingCompany
        {
            get { return _accountingCompany; }
            set { Set(() => AccountingCompany, ref _accountingCompany, value); }
        }

        /// <summary>
        /// True when the split type is Monthly. A calculation method is required only when this is
        /// true, and SaveEditedSplit fills blank references with dates only when it is false.
        /// </summary>
        public bool IsSplitFrequencyMonthly
        {
            get
            {
                return _isSplitFrequencyMonthly;
            }
            set
            {
                Set(() => IsSplitFrequencyMonthly, ref _isSplitFrequencyMonthly, value);
            }
        }

        /// <summary>
        /// Set by the two monthly fill methods and by edit-mode Refresh.
        /// </summary>
        public double TotalDays
        {
            get
            {
                return _totalDays;
            }
            set
            {
                Set(() => TotalDays, ref _totalDays, value);
            }
        }

        public DateTime? StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                // The checks run in order and the first one that fails alerts and clears the
                // backing field without a change notification. For Monthly, the start must lie
                // between the first of the default month and SelectableEndDateForStartDate. A null
                // value fails no check, because lifted comparisons with null are false, so it
                // reaches the last branch.
                if (SelectedSplitType == SplitType.Monthly && (value > SelectableEndDateForStartDate || value < SelectableStartDate))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "Start Date should be in the same month as original transaction date.");
                    _startDate = null;
                }
                else if (value.HasValue && value.Value.Date < SelectableStartDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "Date Out of Range.");
                    _startDate = null;
                }
                else if (value.HasValue && _endDate.HasValue && value > _endDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "Start Date should be less than or equal to End Date.");
                    _startDate = null;
                }
                else if (value.HasValue && value > SelectableEndDate)
                {
                    if (value > DateTime.Now.AddMonths(18).Date)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Alert, Messages.MaximumFromDate18MonthsMessage);
                    }

                    _startDate = null;
                }
                else
                {
                    // When the split type, the method (or the Custom type) and the end date are
                    // already set, a new start date rebuilds the grid, so it goes through the
                    // prompt. Both Set and FillGrid run only on yes; on no the old value stays.
                    if (SelectedSplitType != null && (SelectedCalculationMethod != null || SelectedSplitType == SplitType.Custom) && EndDate != null)
                    {
                        DisplaySplitParameterChangeConfirmationMessage((result) =>
                        {
                            if (result == true)
                            {
                                Set(() => StartDate, ref _startDate, value);
                                FillGrid();
                            }
                        });
                    }
                    else
                    {
                        // Parameters are incomplete, so the value is only stored and no grid is
                        // built yet.
                        Set(() => StartDate, ref _startDate, value);
                    }
                }

                // Runs on every path, so the picker rereads the stored value, whether that is the
                // new date, a cleared null or the unchanged old date.
                RaiseDateChanged();
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                // Compared with 18 months from the current time, not from the end of that day as
                // SelectableEndDate is.
                if (value > DateTime.Now.AddMonths(18))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, Messages.MaximumToDate18MonthsMessage);
                    _endDate = null;
                }
                else if (value.HasValue && _startDate.HasValue && value < _startDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "End Date should be greater than or equal to Start Date.");
                    _endDate = null;
                }
                else if (value.HasValue && value.Value.Date < SelectableStartDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "Date Out of Range.");
                    _endDate = null;
                }
                else
                {
                    // Same rule as the StartDate setter: once the other parameters are complete, a
                    // change passes the prompt and rebuilds the grid.
                    if (SelectedSplitType != null && (SelectedCalculationMethod != null || SelectedSplitType == SplitType.Custom) && StartDate != null)
                    {
                        DisplaySplitParameterChangeConfirmationMessage((result) =>
                        {
                            if (result == true)
                            {
                                Set(() => EndDate, ref _endDate, value);
                                FillGrid();
                            }
                        });
                    }
                    else
                    {
                        Set(() => EndDate, ref _endDate, value);
                    }
                }

                RaiseDateChanged();
            }
        }

        /// <summary>
        /// Upper bound for the start picker: the end of the default start month at 23:59:59, or
        /// EndDate plus 23:59:59 when EndDate is earlier. With a default start on the 10th of a
        /// 31-day month, no end date gives the 31st at 23:59:59, and an end on the 20th gives the
        /// 20th at 23:59:59.
        /// </summary>
        public DateTime SelectableEndDateForStartDate
        {
            get
            {
                return EndDate.HasValue ?
                    new DateTime(_defaultStartDate.Year, _defaultStartDate.Month,
                    DateTime.DaysInMonth(_defaultStartDate.Year, _defaultStartDate.Month)).Ticks < EndDate.Value.Ticks ?
                    new DateTime(_defaultStartDate.Year, _defaultStartDate.Month,
                    DateTime.DaysInMonth(_defaultStartDate.Year, _defaultStartDate.Month)).Add(new TimeSpan(23, 59, 59)) :
                    new DateTime(EndDate.Value.Ticks).Add(new TimeSpan(23, 59, 59)) :
                    new DateTime(_defaultStartDate.Year, _defaultStartDate.Month,
                    DateTime.DaysInMonth(_defaultStartDate.Year, _defaultStartDate.Month)).Add(new TimeSpan(23, 59, 59));
            }
        }

        /// <summary>
        /// Lower bound for the end picker: the chosen start date, or the first of the default month
        /// when no start date is set.
        /// </summary>
        public DateTime SelectableStartDateForEndDate
        {
            get
            {
                return StartDate ?? SelectableStartDate;
            }
        }

        /// <summary>
        /// Before Refresh sets _defaultStartDate it holds default(DateTime), so this bound is then
        /// 1 January of year 1.
        /// </summary>
        public DateTime SelectableStartDate
        {
            get
            {
                return new DateTime(_defaultStartDate.Year, _defaultStartDate.Month, 1);
            }
        }

        /// <summary>
        /// Recomputed on every read: today plus 18 months, at 23:59:59.
        /// </summary>
        public DateTime SelectableEndDate
        {
            get
            {
                return DateTime.Now.AddMonths(18).Date.Add(new TimeSpan(23, 59, 59));
            }
        }

        /// <summary>
        /// Replaced as a whole by the fill methods, ResetGrid and EditModeDataPreFill rather than
        /// edited row by row. Bindings therefore receive a new instance each time.
        /// </summary>
        public SplitDataAddEditCollectionViewModel SplitDataItems
        {
            get
            {
                return _splitDataItems;
            }

            set
            {
                Set(() => SplitDataItems, ref _splitDataItems, value);
            }
        }

        public GeneralLedgerAddEditViewModel OriginalTransaction
        {
            get
            {
                return _originalTransaction;
            }

            set
            {
                Set(() => OriginalTransaction, ref _originalTransaction, value);
            }
        }

        /// <summary>
        /// Filled in Refresh with Custom and Monthly. It has no setter, so Refresh raises the
        /// change itself.
        /// </summary>
        public List<SplitType> SplitTypes
        {
            get
            {
                return _splitTypes;
            }
        }

        public SplitType? SelectedSplitType
        {
            get
            {
                return _selectedSplitType;
            }

            set
            {
                // Everything happens inside the prompt callback. On yes the flags, method and
                // dates are adjusted, the type is stored, StartDate is reset to the default and
                // the grid is rebuilt. On no, raising a change with the old value makes the bound
                // selector revert.
                DisplaySplitParameterChangeConfirmationMessage((result) =>
                {
                    if (result == true)
                    {
                        IsSplitFrequencyMonthly = value == SplitType.Monthly;
                        // Leaving Custom drops the end date that entering Custom filled in
                        // automatically.
                        if (_selectedSplitType == SplitType.Custom)
                        {
                            _endDate = null;
                        }

                        // Custom takes no calculation method and gets the widest allowed end date,
                        // SelectableEndDate.
                        if (value == SplitType.Custom)
                        {
                            _selectedCalculationMethod = null;
                            _endDate = SelectableEndDate;
                        }

                        if (value == null)
                        {
                            _selectedCalculationMethod = null;
                        }

                        // Raised here while the type is still the old value. The notifications for
                        // the new StartDate and the method follow the Set below.
                        RaiseDateChanged();

                        Set(() => SelectedSplitType, ref _selectedSplitType, value);

                        // Written to the field directly, which skips the StartDate setter's checks
                        // and prompt; the change is raised by hand.
                        _startDate = _defaultStartDate;
                        RaisePropertyChanged(() => StartDate);

                        RaisePropertyChanged(() => SelectedCalculationMethod);

                        // With the new type in place, Monthly with no method yet ends up in
                        // ResetGrid, and Custom gives an empty grid.
                        FillGrid();
                    }
                    else
                    {
                        RaisePropertyChanged(() => SelectedSplitType);
                    }
                });
            }
        }

        public List<CalculationMethod> CalculationMethods
        {
            get
            {
                return _calculationMethods;
            }
        }

        public CalculationMethod? SelectedCalculationMethod
        {
            get
            {
                return _selectedCalculationMethod;
            }

            set
            {
                // Same prompt pattern as the split type. On yes the method is stored, StartDate is
                // reset to the default and the grid is rebuilt before the date notifications; on
                // no the selector is told to reread the old method.
                DisplaySplitParameterChangeConfirmationMessage((result) =>
                {
                    if (result == true)
                    {
                        Set(() => SelectedCalculationMethod, ref _selectedCalculationMethod, value);
                        _startDate = _defaultStartDate;
                        FillGrid();
                        RaiseDateChanged();
                    }
                    else
                    {
                        RaisePropertyChanged(() => SelectedCalculationMethod);
                    }
                });
            }
        }

        /// <summary>
        /// Save Command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is re-evaluated whenever RaiseCommandChanges calls
                // RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Properties

        #region Constructors

        public EntityLedgerEntrySplitViewModel()
            : base("", "")
        {
            // Outside the designer the constructor sets nothing; the working state arrives later
            // through Refresh.
            if (IsInDesignMode)
            {
                var juournalLines = new List<SplitDataAddEditViewModel>()
                {
                    new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now,
                        SplitPeriod = 1,
                        IsDateReadOnly = true
                    },
                    new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(1),
                        SplitPeriod = 2,
                        IsDateReadOnly = false
                    },
                     new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(2),
                        SplitPeriod = 3,
                        IsDateReadOnly = false
                    },
                     new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(3),
                        SplitPeriod = 4,
                        IsDateReadOnly = false
                    },
                     new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(4),
                        SplitPeriod = 5,
                        IsDateReadOnly = false
                    },
                     new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(5),
                        SplitPeriod = 6,
                        IsDateReadOnly = false
                    },
                     new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(6),
                        SplitPeriod = 7,
                        IsDateReadOnly = false
                    },
                     new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(7),
                        SplitPeriod = 8,
                        IsDateReadOnly = false
                    },
                     new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(8),
                        SplitPeriod = 9,
                        IsDateReadOnly = false
                    },
                    new SplitDataAddEditViewModel()
                    {
                        SplitAmount = 10.0m,
                        CurrentMonthDays = 31,
                        SplitDate = DateTime.Now.AddMonths(9),
                        SplitPeriod = 10,
                        IsDateReadOnly = false
                    }
                };

                StartDate = DateTime.Now;
                EndDate = DateTime.Now.AddMonths(10);

                // Ten sample rows of 10.00 each, matching the 100.00 total and original amount, so
                // the design view shows a balanced split.
                SplitDataItems = new SplitDataAddEditCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(), juournalLines, 100.00m, DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date.AddMonths(3)) { TotalAmount = 100.00m, OriginalAmount = 100.00m, TotalDays = 300d };

                _splitTypes = new List<SplitType>() { SplitType.Monthly };
                SelectedSplitType = SplitType.Monthly;

                _calculationMethods = new List<CalculationMethod>() { CalculationMethod.EqualSplit };
                SelectedCalculationMethod = CalculationMethod.EqualSplit;
            }
        }

        #endregion Constructors

        #region Command methods

        public bool CanSave()
        {
            // New mode: enabled once the grid has rows or is dirty. Edit mode: needs a grid that
            // is either dirty or has had a parameter change confirmed.
            if (_isNewMode)
            {
                return (SplitDataItems != null && SplitDataItems.IsDirty) || SplitDataItems.Any();
            }
            else
            {
                return SplitDataItems != null && (_splitParameterChangeConfirmationMessageResult || SplitDataItems.IsDirty);
            }
        }

        public void Save()
        {
            // Validate shows its own alert on failure, and nothing is written to _items in that
            // case.
            if (Validate())
            {
                if (_isNewMode)
                {
                    SaveNewSplit();
                }
                else
                {
                    SaveEditedSplit();
                }
            }
        }

        /// <summary>
        /// The first grid row is written onto the original line. Each later row becomes a new line
        /// copied from the original and inserted right after it in order, with sort order numbers
        /// stepping up by 0.01 from the whole part of the original's. For example, 5.00 gives 5.01,
        /// 5.02, and so on. The split header is attached to the original row even when the grid is
        /// empty.
        /// </summary>
        protected void SaveNewSplit()
        {
            var originalIndex = _items.IndexOf(_originalTransaction);
            if (SplitDataItems.Any())
            {
                // decimal.Floor drops any fraction, so an original at 5.37 starts its new lines at
                // 5.01.
                int sortOrderBase = decimal.ToInt32(decimal.Floor(_originalTransaction.Entity.SortOrderNumber.GetValueOrDefault()));
                decimal sortOrderNumber = sortOrderBase;

                _originalTransaction.IsSplitType = true;
                _items.ElementAt(originalIndex).IsSplitType = true;

                // The original line keeps its identity but takes the first row's amount, reference
                // and remarks.
                _items.ElementAt(originalIndex).Amount = SplitDataItems.Cast<SplitDataAddEditViewModel>().First().SplitAmount.Value;

                _items.IsSelectAll = false;
                _items.ElementAt(originalIndex).Reference = SplitDataItems.Cast<SplitDataAddEditViewModel>().First().GltRef;
                _items.ElementAt(originalIndex).Remarks = SplitDataItems.Cast<SplitDataAddEditViewModel>().First().Text;
                for (int i = 1; i < SplitDataItems.Count(); i++)
                {
                    var xx = new GeneralLedgerAddEditViewModel(NavigationContext, _accountingCompany, _voucherNumber, JournalType.SplitType, null, _originalTransaction.onAmountChanged);
                    xx.AddIsDirty();

                    xx.CopyTransaction(OriginalTransaction);
                    xx.Amount = SplitDataItems.ElementAt(i).SplitAmount.Value;
                    xx.TransactionDate = SplitDataItems.ElementAt(i).SplitDate;
                    // The new line is linked to the debit account's GLTId when there is one.
                    // Otherwise it is linked to the whole-number base formatted "0.0#", so 5
                    // becomes "5.0".
                    if (_originalTransaction.Entity.DebitAccount.GLTId != null)
                    {
                        xx.Entity.LinkedLine = _originalTransaction.Entity.DebitAccount.GLTId;
                    }
                    else
                    {
                        xx.Entity.LinkedLine = sortOrderBase.ToString("0.0#");
                    }

                    sortOrderNumber = sortOrderNumber + (decimal)0.01;
                    xx.SortOrderNumber = sortOrderNumber;
                    xx.Remarks = SplitDataItems.ElementAt(i).Text;
                    xx.Reference = SplitDataItems.ElementAt(i).GltRef;
                    xx.IsSplitType = true;

                    // originalIndex + i places row i directly after row i - 1, which keeps the
                    // grid's order below the original.
                    _items.Insert(originalIndex + i, xx);
                }
            }

            var originalRow = _items.ElementAt(originalIndex);
            // Value needs both dates to be set. CalculationMethod stays null for Custom because
            // the method is null there.
            originalRow.SplitDetail = new GeneralLedgerTransactionSplitDetailsViewModel(NavigationContext)
            {
                StartDate = _startDate.Value,
                EndDate = _endDate.Value,
                SplitType = SelectedSplitType.Value.GetKeyValue(),
                CalculationMethod = SelectedCalculationMethod?.GetKeyValue()
            };

            // Lets the host collection refresh its commands before the dialog closes without the
            // cancel prompt.
            _items.DialogRaiseCommandChanges();
            CloseAfterSave();
        }

        /// <summary>
        /// Matches grid rows to existing lines by position, walking _items forward from the
        /// original's index. It relies on the existing split lines sitting together there in the
        /// same order as _transactionsForEdit. Matching rows are updated in place, extra grid rows
        /// are inserted, and leftover old lines are deleted.
        /// </summary>
        protected void SaveEditedSplit()
        {
            var originalIndex = _items.IndexOf(_originalTransaction);
            if (SplitDataItems.Any())
            {
                // With 4 existing lines and 6 grid rows, the result is 4 updates, 2 adds and 0
                // deletes. With 6 existing lines and 4 rows, it is 4 updates, 0 adds and 2
                // deletes.
                GetOperationCount(_transactionsForEdit.Count, SplitDataItems.Count, out int totalRowsToUpdate, out int totalRowsToAdd, out int totalRowsToDelete);

                int i = originalIndex;

                _items.ElementAt(originalIndex).AddIsDirty();
                _items.ElementAt(originalIndex).Amount = SplitDataItems.Cast<SplitDataAddEditViewModel>().First().SplitAmount.Value;
                _items.ElementAt(originalIndex).Remarks = SplitDataItems.Cast<SplitDataAddEditViewModel>().First().Text;
                _items.ElementAt(originalIndex).Reference = SplitDataItems.Cast<SplitDataAddEditViewModel>().First().GltRef;

                _items.IsSelectAll = false;

                // The original line takes the first update, so counting and walking resume at the
                // next row.
                totalRowsToUpdate--;
                i++;

                for (int j = 1; j < SplitDataItems.Count(); j++)
                {
                    if (totalRowsToUpdate > 0)
                    {
                        _items[i].AddIsDirty();
                        _items[i].Amount = SplitDataItems.ElementAt(j).SplitAmount.Value;
                        _items[i].TransactionDate = SplitDataItems.ElementAt(j).SplitDate;
                        _items[i].Remarks = SplitDataItems.ElementAt(j).Text;
                        _items[i].Reference = SplitDataItems.ElementAt(j).GltRef;

                        // For a Custom split, a blank reference becomes the row's date in "dd MMM"
                        // form, for example "05 Mar".
                        if (!_isSplitFrequencyMonthly && string.IsNullOrWhiteSpace(SplitDataItems.ElementAt(j).GltRef))
                        {
                            _items[i].Reference = _items[i].TransactionDate.Value.ToString("dd MMM");
                        }

                        totalRowsToUpdate--;
                        i++;
                    }
                    else if (totalRowsToAdd > 0)
                    {
                        GeneralLedgerAddEditViewModel glt = new GeneralLedgerAddEditViewModel(NavigationContext, _accountingCompany, _voucherNumber, JournalType.SplitType, null, _originalTransaction.onAmountChanged);
                        glt.AddIsDirty();

                        glt.CopyTransaction(OriginalTransaction);
                        glt.Amount = SplitDataItems.ElementAt(j).SplitAmount.Value;
                        glt.TransactionDate = SplitDataItems.ElementAt(j).SplitDate;

                        if (_originalTransaction.Entity.DebitAccount.GLTId != null)
                        {
                            glt.Entity.LinkedLine = _originalTransaction.Entity.DebitAccount.GLTId;
                        }
                        else
                        {
                            // Unlike new mode, this formats the original's full sort order number,
                            // not its whole part.
                            glt.Entity.LinkedLine = (_originalTransaction.Entity.SortOrderNumber).Value.ToString("0.0#");
                        }

                        // The line just above has already been updated or inserted, so each new
                        // line sorts 0.01 after it.
                        glt.SortOrderNumber = _items[i - 1].Entity.SortOrderNumber + (decimal)0.01;
                        glt.Remarks = SplitDataItems.ElementAt(j).Text;
                        glt.Reference = SplitDataItems.ElementAt(j).GltRef;
                        glt.IsSplitType = true;

                        _items.Insert(i, glt);

                        totalRowsToAdd--;
                        i++;
                    }

                    // After each pass, _items[i - 1] is the row just updated or inserted, and it
                    // is handed to Update.
                    _items.Update(_items[i - 1]);
                }

                // Once every grid row is placed, the next totalRowsToDelete rows from i onward are
                // the surplus old lines. They are collected first and then deleted together.
                if (totalRowsToDelete > 0)
                {
                    List<GeneralLedgerAddEditViewModel> gltsToDelete = new List<GeneralLedgerAddEditViewModel>();

                    while (totalRowsToDelete > 0)
                    {
                        gltsToDelete.Add(_items[i]);

                        totalRowsToDelete--;
                        i++;
                    }

                    _items.Delete(gltsToDelete);
                }
            }

            // Edits the SplitDetail already on the original's entity, where new mode creates a new
            // detail object.
            _items.ElementAt(originalIndex).Entity.SplitDetail.StartDate = _startDate.Value;
            _items.ElementAt(originalIndex).Entity.SplitDetail.EndDate = _endDate.Value;
            _items.ElementAt(originalIndex).Entity.SplitDetail.SplitType = SelectedSplitType.Value.GetKeyValue();
            _items.ElementAt(originalIndex).Entity.SplitDetail.CalculationMethod = SelectedCalculationMethod != null ? SelectedCalculationMethod.Value.GetKeyValue() : null;

            CloseAfterSave();
        }

        /// <summary>
        /// The number of updates is the smaller of the two counts, and the difference becomes
        /// either adds (more new rows) or deletes (fewer new rows), never both.
        /// </summary>
        private void GetOperationCount(int originalCount, int newCount, out int totalRowsToUpdate, out int totalRowsToAdd, out int totalRowsToDelete)
        {
            if (originalCount == newCount)
            {
                totalRowsToUpdate = originalCount;
                totalRowsToAdd = 0;
                totalRowsToDelete = 0;
            }
            else if (originalCount > newCount)
            {
                totalRowsToUpdate = newCount;
                totalRowsToAdd = 0;
                totalRowsToDelete = originalCount - newCount;
            }
            else // newCount > originalCount
            {
                totalRowsToUpdate = originalCount;
                totalRowsToAdd = newCount - originalCount;
                totalRowsToDelete = 0;
            }
        }

        #endregion Command methods

        #region Helper methods

        private void AddValidationRules()
        {
            AddPropertyValidation(() => SelectedSplitType, () => SelectedSplitType == null ? "Missing Split Type" : null);
            // A calculation method is only required when the split is Monthly; Custom needs none.
            AddPropertyValidation(() => SelectedCalculationMethod, () => IsSplitFrequencyMonthly && SelectedCalculationMethod == null ? "Missing Calculation Method" : null);
            AddPropertyValidation(() => StartDate, () => StartDate == null ? "Missing Start Date" : null);
            AddPropertyValidation(() => EndDate, () => EndDate == null ? "Missing End Date" : null);
        }

        private bool CanFillGrid()
        {
            return StartDate != null && EndDate != null && SelectedSplitType != null && (SelectedCalculationMethod != null || SelectedSplitType == SplitType.Custom);
        }

        /// <summary>
        /// Every date change or type/method change that gets confirmed ends here. Incomplete
        /// parameters, or Monthly with no method, give an empty grid through ResetGrid.
        /// </summary>
        private void FillGrid()
        {
            if (StartDate != null && SelectedSplitType != null && EndDate != null)
            {
                if (SelectedSplitType == SplitType.Monthly && SelectedCalculationMethod == CalculationMethod.DailyRate)
                {
                    FillGridDailyRate();
                }
                else if (SelectedSplitType == SplitType.Monthly && SelectedCalculationMethod == CalculationMethod.EqualSplit)
                {
                    FillGridEqualSplit();
                }
                else if (SelectedSplitType == SplitType.Custom)
                {
                    FillGridCustom();
                }
                else
                {
                    ResetGrid();
                }
            }
            else
            {
                ResetGrid();
            }
        }

        /// <summary>
        /// Builds one row per calendar month touched by the range, priced by day count. For
        /// example, 550.00 from the 15th of January to the 10th of March in a non-leap year covers
        /// 3 months and 55 days, so 10.00 a day. That gives 170.00 for 17 days and 280.00 for 28
        /// days, and the last row takes the remainder of 100.00.
        /// </summary>
        private void FillGridDailyRate()
        {
            // no of months included in split
            int numOfCount = ((EndDate.Value.Year - StartDate.Value.Year) * 12 + EndDate.Value.Month) - StartDate.Value.Month + 1;
            decimal splitSum = 0;

            // total no of days between dates including first and last days
            TotalDays = (EndDate.Value.Date - StartDate.Value.Date).TotalDays + 1;

            DateTime fromDate = StartDate.Value;
            // The first period runs from StartDate to the end of its month, or to EndDate when
            // that comes sooner.
            var toDate = new DateTime(fromDate.Year, fromDate.Month, DateTime.DaysInMonth(fromDate.Year, fromDate.Month));

            if (toDate > EndDate)
            {
                toDate = EndDate.Value;
            }

            List<SplitDataAddEditViewModel> splitDatas = new List<SplitDataAddEditViewModel>();

            decimal amountPerDay = 0;
            // The setters keep the end date no earlier than the start date, so this is normally at
            // least 1; if it is not, the grid is left empty.
            if (TotalDays > 0)
            {
                amountPerDay = _originalTransactionTotalAmount / Convert.ToDecimal(TotalDays);
                for (int i = 1; i <= numOfCount; i++)
                {
                    int rowIndex = i - 1;
                    splitDatas.Add(new SplitDataAddEditViewModel());

                    var currentMonthDays = (toDate.Date - fromDate.Date).TotalDays + 1;
                    splitDatas[rowIndex].SplitPeriod = i;
                    splitDatas[rowIndex].SplitDate = fromDate;
                    splitDatas[rowIndex].CurrentMonthDays = currentMonthDays;
                    // Each row is rounded to 2 places, rounding midpoints away from zero. splitSum
                    // tracks these rounded amounts.
                    splitDatas[rowIndex].SplitAmount = decimal.Round(amountPerDay * Convert.ToDecimal(currentMonthDays), 2, MidpointRounding.AwayFromZero);
                    splitDatas[rowIndex].Text = _originalTransaction.Entity.Remarks;
                    splitDatas[rowIndex].IsDateReadOnly = true;

                    // A new row has no reference, so it gets its date's abbreviated month name,
                    // for example "Mar".
                    if (string.IsNullOrWhiteSpace(splitDatas[rowIndex].GltRef))
                    {
                        splitDatas[rowIndex].GltRef = splitDatas[rowIndex].SplitDate.Value.ToString("MMM");
                    }

                    // The last row absorbs the rounding remainder, so the rows always add up to
                    // the total exactly. The loop breaks here and does not move on past the end
                    // date.
                    if (numOfCount == i)
                    {
                        splitDatas[rowIndex].SplitAmount = _originalTransactionTotalAmount - splitSum;
                        break;
                    }
                    else
                    {
                        splitSum += splitDatas[rowIndex].SplitAmount.GetValueOrDefault();
                    }

                    // The next period starts the day after the current one ends and runs to the
                    // end of that month, capped at EndDate.
                    fromDate = toDate.AddDays(1);
                    toDate = new DateTime(fromDate.Year, fromDate.Month, DateTime.DaysInMonth(fromDate.Year, fromDate.Month));

                    if (toDate > EndDate)
                    {
                        toDate = EndDate.Value;
                    }
                }
            }

            // The callback lets edits in the grid refresh CanSave.
            SplitDataItems = new SplitDataAddEditCollectionViewModel(NavigationContext, splitDatas, _originalTransactionTotalAmount, OriginalTransaction.TransactionDate, StartDate.Value, EndDate.Value, RaiseCommandChanges)
            {
                SelectedSplitType = SplitType.Monthly,
                SelectedCalculationMethod = CalculationMethod.DailyRate
            };

            RaiseCommandChanges();
        }

        /// <summary>
        /// Divides the total evenly across the months touched by the range, with the last row
        /// taking the rounding remainder. For example, 100.00 over 3 months gives 33.33, 33.33 and
        /// 34.34 minus 1.00, that is 33.34. Only the first row's date is locked.
        /// </summary>
        private void FillGridEqualSplit()
        {
            // no of months included in split
            int numOfCount = ((EndDate.Value.Year - StartDate.Value.Year) * 12 + EndDate.Value.Month) - StartDate.Value.Month + 1;
            decimal splitSum = 0;

            // total no of days between dates including first and last days
            TotalDays = (EndDate.Value.Date - StartDate.Value.Date).TotalDays + 1;

            DateTime fromDate = StartDate.Value;
            var toDate = new DateTime(fromDate.Year, fromDate.Month, DateTime.DaysInMonth(fromDate.Year, fromDate.Month));

            if (toDate > EndDate)
            {
                toDate = EndDate.Value;
            }

            List<SplitDataAddEditViewModel> splitDatas = new List<SplitDataAddEditViewModel>();

            // amountPerDay here holds the total divided by the number of months, not by days.
            decimal amountPerDay = _originalTransactionTotalAmount / numOfCount;
            for (int i = 1; i <= numOfCount; i++)
            {
                int rowIndex = i - 1;
                splitDatas.Add(new SplitDataAddEditViewModel());

                var currentMonthDays = (toDate.Date - fromDate.Date).TotalDays + 1;
                splitDatas[rowIndex].SplitPeriod = i;
                splitDatas[rowIndex].SplitDate = fromDate;
                splitDatas[rowIndex].CurrentMonthDays = currentMonthDays;
                splitDatas[rowIndex].SplitAmount = decimal.Round(amountPerDay, 2, MidpointRounding.AwayFromZero);
                splitDatas[rowIndex].Text = _originalTransaction.Entity.Remarks;

                if (string.IsNullOrWhiteSpace(splitDatas[rowIndex].GltRef))
                {
                    splitDatas[rowIndex].GltRef = splitDatas[rowIndex].SplitDate.Value.ToString("MMM");
                }

                if (numOfCount == i)
                {
                    splitDatas[rowIndex].SplitAmount = _originalTransactionTotalAmount - splitSum;
                    splitDatas[rowIndex].IsDateReadOnly = false;
                    break;
                }
                else
                {
                    splitSum += splitDatas[rowIndex].SplitAmount.GetValueOrDefault();
                    // Locks the date of row 1 only; middle rows stay editable, and the last row is
                    // unlocked above.
                    splitDatas[rowIndex].IsDateReadOnly = i == 1;
                }

                fromDate = toDate.AddDays(1);
                toDate = new DateTime(fromDate.Year, fromDate.Month, DateTime.DaysInMonth(fromDate.Year, fromDate.Month));

                if (toDate > EndDate)
                {
                    toDate = EndDate.Value;
                }
            }

            var firstSplitData = splitDatas.First();
            firstSplitData.SelectableStartDate = StartDate.Value;

            var lastSplitData = splitDatas.First();
            lastSplitData.SelectableEndDate = StartDate.Value;

            SplitDataItems = new SplitDataAddEditCollectionViewModel(NavigationContext, splitDatas, _originalTransactionTotalAmount, _originalTransaction.TransactionDate, StartDate.Value, EndDate.Value, RaiseCommandChanges)
            {
                SelectedSplitType = SplitType.Monthly,
                SelectedCalculationMethod = CalculationMethod.EqualSplit
            };

            SplitDataItems.UpdateSelectableDateRange();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Custom starts empty and the user adds rows. OriginalText carries the original line's
        /// remarks for the collection to use.
        /// </summary>
        private void FillGridCustom()
        {
            // Releases the previous grid before replacing it, as EditModeDataPreFill also does.
            CleanupSplitDataItems();
            SplitDataItems = new SplitDataAddEditCollectionViewModel(NavigationContext, new List<SplitDataAddEditViewModel>(), _originalTransactionTotalAmount, _originalTransaction.TransactionDate, StartDate.Value, EndDate.Value, RaiseCommandChanges)
            {
                SelectedSplitType = SplitType.Custom,
                SelectedCalculationMethod = null,
                OriginalText = _originalTransaction.Entity.Remarks
            };

            RaiseCommandChanges();
        }

        /// <summary>
        /// New mode uses the original line's amount (Value needs it set), while edit mode uses the
        /// summed split total. Unlike the fill methods, no RaiseCommandChanges callback is passed.
        /// </summary>
        private void ResetGrid()
        {
            if (_isNewMode)
            {
                SplitDataItems = new SplitDataAddEditCollectionViewModel(NavigationContext, new List<SplitDataAddEditViewModel>(), OriginalTransaction.Amount.Value, _originalTransaction.TransactionDate, DateTime.Now, DateTime.Now);
            }
            else
            {
                SplitDataItems = new SplitDataAddEditCollectionViewModel(NavigationContext, new List<SplitDataAddEditViewModel>(), _originalTransactionTotalAmount, _originalTransaction.TransactionDate, DateTime.Now, DateTime.Now);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Rebuilds the grid from the existing split lines. The first row is pinned to StartDate
        /// and locked, and the other rows keep their own dates and amounts. The type and method are
        /// copied into the collection only for the three known combinations, and then days, totals
        /// and date ranges are recomputed.
        /// </summary>
        private void EditModeDataPreFill()
        {
            CleanupSplitDataItems();
            List<SplitDataAddEditViewModel> liSplitAddEditVms = new List<SplitDataAddEditViewModel>();

            SplitDataItems = new SplitDataAddEditCollectionViewModel(NavigationContext, liSplitAddEditVms, _originalTransactionTotalAmount, _originalTransaction.TransactionDate, StartDate.Value, EndDate.Value, RaiseCommandChanges);
            if (SelectedSplitType == SplitType.Monthly && SelectedCalculationMethod == CalculationMethod.DailyRate)
            {
                SplitDataItems.SelectedSplitType = SelectedSplitType;
                SplitDataItems.SelectedCalculationMethod = SelectedCalculationMethod;
            }

            if (SelectedSplitType == SplitType.Monthly && SelectedCalculationMethod == CalculationMethod.EqualSplit)
            {
                SplitDataItems.SelectedSplitType = SelectedSplitType;
                SplitDataItems.SelectedCalculationMethod = SelectedCalculationMethod;
            }

            if (SelectedSplitType == SplitType.Custom)
            {
                SplitDataItems.SelectedSplitType = SelectedSplitType;
                SplitDataItems.SelectedCalculationMethod = SelectedCalculationMethod;
            }

            for (int i = 0; i < _transactionsForEdit.Count(); i++)
            {
                SplitDataItems.Add(new SplitDataAddEditViewModel()
                {
                    IsDateReadOnly = i == 0 ? true : false,
                    GltRef = _transactionsForEdit[i].Entity.Reference,
                    Text = _transactionsForEdit[i].Entity.Remarks,
                    SplitDate = i == 0 ? StartDate.Value : _transactionsForEdit[i].Entity.TransactionDate,
                    SplitAmount = _transactionsForEdit[i].Entity.Amount
                });
            }

            // For Custom, the last row may reach the split's EndDate.
            if (SplitDataItems.SelectedSplitType == SplitType.Custom)
            {
                SplitDataItems.LastOrDefault().SelectableEndDate = EndDate.Value;
            }

            SplitDataItems.UpdateDaysCalculation();
            SplitDataItems.UpdateTotalAmount();
            SplitDataItems.UpdateSelectableDateRange();
        }

        /// <summary>
        /// The picker bounds depend on each other and on both dates, so all six are raised
        /// together, along with the command state.
        /// </summary>
        private void RaiseDateChanged()
        {
            RaisePropertyChanged(() => StartDate);
            RaisePropertyChanged(() => EndDate);
            RaisePropertyChanged(() => SelectableStartDate);
            RaisePropertyChanged(() => SelectableEndDate);
            RaisePropertyChanged(() => SelectableStartDateForEndDate);
            RaisePropertyChanged(() => SelectableEndDateForStartDate);
            RaiseCommandChanges();
        }

        private void DisplaySplitParameterChangeConfirmationMessage(Action<bool?> action)
        {
            // The prompt appears only in edit mode, only when the grid has rows, and only until
            // the user has once answered yes. In every other case the action runs at once with
            // true.
            if (SplitDataItems != null && SplitDataItems.Any() && !_isNewMode && !_splitParameterChangeConfirmationMessageResult)
            {
                var parameters = new DialogParameters()
                {
                    Content = Model.Messages.SplitParameterChangeConfirmationMessage,
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = result =>
                    {
                        action(result);
                        // Stored after the action runs. A null result, from a dialog closed
                        // without a choice, counts as false.
                        _splitParameterChangeConfirmationMessageResult = result ?? default(bool);
                        RaiseCommandChanges();
                    }
                };

                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                action(true);
            }
        }

        #endregion Helper methods

        #region Other base method overrides

        /// <summary>
        /// The parameter must be a dictionary holding the items, company, voucher number and split
        /// header keys; the indexer throws when a key is missing. A null split header means a new
        /// split.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

                _items = parameters[Common.ModuleNavigation.Ledger.Constants.items] as EntityGeneralLedgerAddEditCollectionViewModel;
                AccountingCompany = parameters[Common.ModuleNavigation.Ledger.Constants.accountingCompany] as AccCompanyDetail;
                _voucherNumber = parameters[Common.ModuleNavigation.Ledger.Constants.voucherNumber] as string;
                var splitHeader = parameters[Common.ModuleNavigation.Ledger.Constants.splitHeader] as GeneralLedgerTransactionSplitDetailsViewModel;
                Title = splitHeader == null ? "Split" : "Edit Split";

                // Vessel companies get no cut-off date; for other companies the stored cut-off is
                // preferred.
                if (AccountingCompany.CoyCoyType != ENUM.CompanyType.Vessel)
                {
                    if (AccountingCompany.CoyGeneralLedgerCutoffDate.HasValue)
                    {
                        _ledgerCutOffDate = AccountingCompany.CoyGeneralLedgerCutoffDate.Value;
                    }
                    else
                    {
                        // Company is not a vessel and has no ledger cut-off date, so the cut-off
                        // becomes the day before the latest WelnerenManageStart; Max(...).Value throws
                        // when that latest start is null.
                        _ledgerCutOffDate = AccountingCompany.VesselManagementDetail.Max(x => x.WelnerenManageStart).Value.AddDays(-1);
                    }
                }

                _splitTypes = new List<SplitType>() { SplitType.Custom, SplitType.Monthly };
                RaisePropertyChanged(() => SplitTypes);

                _calculationMethods = new List<CalculationMethod>() { CalculationMethod.DailyRate, CalculationMethod.EqualSplit };
                RaisePropertyChanged(() => CalculationMethods);

                _isNewMode = splitHeader == null;
                if (_isNewMode)
                {
                    // First throws when no row is enabled. The first enabled row becomes the line
                    // to split.
                    var l = _items.Where(x => x.Enable).First();
                    OriginalTransaction = l;
                    // A placeholder empty grid with amount 0 until the user picks parameters.
                    SplitDataItems = new SplitDataAddEditCollectionViewModel(NavigationContext, new List<SplitDataAddEditViewModel>(), 0, _originalTransaction.TransactionDate, DateTime.Now, DateTime.Now, RaiseCommandChanges);
                    // Goes through the setter. With no type or end date chosen yet, it is stored
                    // without a prompt.
                    StartDate = _originalTransaction.TransactionDate;
                    SplitDataItems.OriginalAmount = l.Amount.GetValueOrDefault();
                    _originalTransactionTotalAmount = OriginalTransaction.Amount.GetValueOrDefault();
                }
                else
                {
                    // Fields are set directly so the setters' checks and prompts do not fire while
                    // loading; the changes are raised by hand below.
                    _startDate = splitHeader.StartDate;
                    _endDate = splitHeader.EndDate;
                    // Maps the stored key text back to the enum. If no key matches, FirstOrDefault
                    // yields the enum's default value, not null.
                    _selectedSplitType = EnumsHelper.GetValues<SplitType>().Where(x => x.GetKeyValue() == splitHeader.SplitType).FirstOrDefault();

                    if (!string.IsNullOrWhiteSpace(splitHeader.CalculationMethod))
                    {
                        _selectedCalculationMethod = EnumsHelper.GetValues<CalculationMethod>().Where(x => x.GetKeyValue() == splitHeader.CalculationMethod).FirstOrDefault();
                    }

                    _isSplitFrequencyMonthly = _selectedSplitType.Equals(SplitType.Monthly);

                    RaisePropertyChanged(() => StartDate);
                    RaisePropertyChanged(() => EndDate);
                    RaisePropertyChanged(() => SelectedSplitType);
                    RaisePropertyChanged(() => SelectedCalculationMethod);
                    RaisePropertyChanged(() => IsSplitFrequencyMonthly);

                    // All enabled rows are treated as the existing split.
                    _transactionsForEdit = _items.Where(x => x.Enable)
                          .ToList();

                    OriginalTransaction = _transactionsForEdit
                        .Where(x => x.Entity.SortOrderNumber == _transactionsForEdit.Min(y => y.Entity.SortOrderNumber))
                        .FirstOrDefault();

                    _originalTransactionTotalAmount = _transactionsForEdit.Sum(x => x.Amount.Value);

                    // Inclusive, matching the fill methods.
                    TotalDays = (EndDate.Value.Date - StartDate.Value.Date).TotalDays + 1;

                    EditModeDataPreFill();
                }

                // Set only after both paths. In new mode it is the original transaction date; in
                // edit mode it is the stored start date.
                _defaultStartDate = StartDate.Value;

                SaveCommand.CanExecute(false);

                // Registered last, so the rules only see state that is fully loaded.
                AddValidationRules();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The command may not exist yet, or may already have been released by Cleanup.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // Run first so the base rules are evaluated even when the split checks fail. Its
            // result is returned only when the split checks pass.
            var canSave = base.Validate();

            List<string> validateMessages = new List<string>();
            // A split needs at least two rows. Only when it has them is the row total compared
            // with the original amount.
            if (!(SplitDataItems.Count() > 1))
            {
                validateMessages.Add("Split should have more than 1 entry");
            }
            else if (SplitDataItems == null || SplitDataItems.TotalAmount != SplitDataItems.OriginalAmount)
            {
                validateMessages.Add($"Total Amount should be equal to the Original Amount.");
            }

            if (validateMessages.Any())
            {
                var validateMessagew = string.Join(" ",
                    string.Join(" ", validateMessages));

                VMService.DialogService.AlertOnUI(MessageType.Alert, validateMessagew);

                return false;
            }
            else
            {
                return canSave;
            }
        }

        /// <summary>
        /// Cancelling asks first. On yes the dirty state is dropped before closing; on no the
        /// dialog stays open. The save paths use CloseAfterSave instead, so no prompt appears
        /// there.
        /// </summary>
        public override void Close()
        {
            var parameters = new DialogParameters
            {
                Content = "Are you sure you want to cancel the split?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = result =>
                {
                    if (result == true)
                    {
                        RemoveIsDirty();
                        base.Close();
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        #endregion Other base method overrides

        #region Cleanup

        /// <summary>
        /// Empties the option lists, drops the command and releases the grid before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (SplitTypes != null)
            {
                SplitTypes.Clear();
            }

            if (CalculationMethods != null)
            {
                CalculationMethods.Clear();
            }

            _saveCommand = null;

            CleanupSplitDataItems();

            base.Cleanup();
        }

        /// <summary>
        /// Cleans up and empties the collection, then sets it to null, so later null checks treat
        /// the grid as absent.
        /// </summary>
        private void CleanupSplitDataItems()
        {
            if (SplitDataItems != null)
            {
                SplitDataItems.Cleanup();
                SplitDataItems.Clear();
                SplitDataItems = null;
            }
        }

        #endregion Cleanup
    }
}

/*
 * Splits one general ledger line into several dated lines across a start and end date, or re-edits
 * an existing split, inside a navigation dialog. Refresh reads the caller's row collection and
 * parameters from a dictionary and picks new or edit mode by whether a split header was passed.
 * Changing the split type, calculation method or dates goes through
 * DisplaySplitParameterChangeConfirmationMessage and then FillGrid, which rebuilds SplitDataItems
 * by daily rate, equal monthly split, or as an empty custom grid. Save checks that there are at
 * least two entries summing to the original amount, then writes them into the shared collection
 * _items by updating, inserting or deleting the rows after the original. _startDate and _endDate
 * are sometimes written directly so the setter checks and prompts do not run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Data;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using Enumerations = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class LedgerEntrySplitViewModel : BaseNavigationViewModel
    {
        #region Global Variables
        /// <summary>
        /// True when Refresh received no split header. It selects the CanSave rule, the Save path
        /// and the ResetGrid amount, and it turns off the change confirmation prompt.
        /// </summary>
        private bool _isNewMode = false;
        /// <summary>
        /// Last answer given to the split parameter change prompt. After a Yes, later changes run
        /// without a prompt, and in edit mode CanSave allows saving even if the grid itself is not
        /// dirty.
        /// </summary>
        private bool _splitParameterChangeConfirmationMessageResult = false;
        private AccCompanyDetail _accountingCompany;
        /// <summary>
        /// The caller's ledger row collection, passed in through Refresh. Saving inserts, updates
        /// and deletes rows in this collection directly.
        /// </summary>
        private GeneralLedgerAddEditCollectionViewModel _items;
        private string _voucherNumber;
        private bool _isSplitFrequencyMonthly;
        /// <summary>
        /// Inclusive day count from StartDate to EndDate. It is set in edit-mode Refresh and by
        /// both monthly fill methods.
        /// </summary>
        private double _totalDays;
        /// <summary>
        /// StartDate as it stood at the end of Refresh. It fixes the month that monthly start dates
        /// must fall in, and split type or method changes reset the start date to this value.
        /// </summary>
        private DateTime _defaultStartDate;
        private DateTime? _startDate;
        private DateTime? _endDate;
        private SplitDataAddEditCollectionViewModel _splitDataItems;
        /// <summary>
        /// The row that keeps the first split amount and carries the split details. In new mode it
        /// is the first enabled row; in edit mode it is the enabled row with the smallest sort
        /// order number.
        /// </summary>
        private GeneralLedgerAddEditViewModel _originalTransaction;
        /// <summary>
        /// Edit mode only: the enabled rows of _items, taken in collection order, which are the
        /// existing split lines. Their count is compared with the new grid row count when saving.
        /// </summary>
        private List<GeneralLedgerAddEditViewModel> _transactionsForEdit;
        private List<SplitType> _splitTypes;
        private SplitType? _selectedSplitType;
        private List<CalculationMethod> _calculationMethods;
        private CalculationMethod? _selectedCalculationMethod;
        /// <summary>
        /// Amount being divided. In new mode it is the original row's amount; in edit mode it is
        /// the sum of all existing split line amounts.
        /// </summary>
        private decimal _originalTransactionTotalAmount;
        /// <summary>
        /// Taken from _items at the end of Refresh and passed into every ledger row that Save
        /// creates.
        /// </summary>
        private AccCompanyCurrencyRateHelper _accCompanyCurrencyRateHelper;

        /// <summary>
        /// Created lazily by SaveCommand and set back to null by Cleanup.
        /// </summary>
        private RelayCommand _saveCommand;
        #endregion

        #region Global Properties
        public AccCompanyDetail AccountingCompany
        {
            get => _accountingCompany;
            set => Set(() => AccountingCompany, ref _accountingCompany, value);

        }

        public bool IsSplitFrequencyMonthly
        {
            get => _isSplitFrequencyMonthly;
            set => Set(() => IsSplitFrequencyMonthly, ref _isSplitFrequencyMonthly, value);
        }

        public double TotalDays
        {
            get => _totalDays;
            set => Set(() => TotalDays, ref _totalDays, value);
        }

        /// <summary>
        /// Rejected values are written straight to the field as null, without Set. The
        /// RaiseDateChanged call at the end then pushes the cleared or unchanged value back to the
        /// view.
        /// </summary>
        public DateTime? StartDate
        {
            get => _startDate;
            set
            {
                // A null value fails these nullable comparisons and the next three. If every other
                // split parameter is set, null therefore still reaches the confirmation branch,
                // and FillGrid then resets the grid because StartDate is null.
                if (SelectedSplitType == Enumerations.SplitType.Monthly && (value > SelectableEndDateForStartDate || value < SelectableStartDate))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Start Date should be in the same month as original transaction date.");
                    _startDate = null;
                }
                else if (value.HasValue && value.Value.Date < SelectableStartDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Date Out of Range.");
                    _startDate = null;
                }
                else if (value.HasValue && _endDate.HasValue && value > _endDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Start Date should be less than or equal to End Date.");
                    _startDate = null;
                }
                else if (value.HasValue && value > SelectableEndDate)
                {
                    if (value > DateTime.Now.AddMonths(18).Date)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, Messages.MaximumFromDate18MonthsMessage);
                    }
                    _startDate = null;
                }
                else if ((SelectedSplitType != null
                    && (SelectedCalculationMethod != null || SelectedSplitType == Enumerations.SplitType.Custom) && EndDate != null))
                {
                    DisplaySplitParameterChangeConfirmationMessage(result =>
                    {
                        if (object.Equals(result, true))
                        {
                            Set(() => StartDate, ref _startDate, value);
                            FillGrid();
                        }
                    });
                }
                else
                {
                    // Split parameters are still incomplete, so the value is stored without
                    // rebuilding the grid.
                    Set(() => StartDate, ref _startDate, value);
                }

                RaiseDateChanged();
            }
        }

        /// <summary>
        /// Checks run in order: no later than 18 months from the current moment, including time of
        /// day; not before StartDate; and not before the first day of the default start month. A
        /// rejected value leaves the field null.
        /// </summary>
        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                if (value > DateTime.Now.AddMonths(18))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.MaximumToDate18MonthsMessage);
                    _endDate = null;
                }
                else if (value.HasValue && _startDate.HasValue && value < _startDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "End Date should be greater than or equal to Start Date.");
                    _endDate = null;
                }
                else if (value.HasValue && value.Value.Date < SelectableStartDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Date Out of Range.");
                    _endDate = null;
                }
                else if (SelectedSplitType != null && (SelectedCalculationMethod != null || SelectedSplitType == Enumerations.SplitType.Custom) && StartDate != null)
                {
                    DisplaySplitParameterChangeConfirmationMessage(result =>
                    {
                        if (object.Equals(result, true))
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

                RaiseDateChanged();
            }
        }

        /// <summary>
        /// Latest start date allowed for monthly splits. It is the last day of _defaultStartDate's
        /// month at 23:59:59, or EndDate's day plus 23:59:59 if that is earlier. For example, with
        /// a default start in a 30-day month and no EndDate, it is day 30 at 23:59:59.
        /// </summary>
        public DateTime SelectableEndDateForStartDate
        {
            get
            {
                if (EndDate.HasValue)
                {
                    return new DateTime(_defaultStartDate.Year, _defaultStartDate.Month, DateTime.DaysInMonth(_defaultStartDate.Year, _defaultStartDate.Month)).Ticks < EndDate.Value.Ticks ? new DateTime(_defaultStartDate.Year, _defaultStartDate.Month, DateTime.DaysInMonth(_defaultStartDate.Year, _defaultStartDate.Month)).AddMilliseconds(0).AddHours(23).AddMinutes(59).AddSeconds(59) : EndDate.Value.AddMilliseconds(0).AddHours(23).AddMinutes(59).AddSeconds(59);
                }
                else
                {
                    return new DateTime(_defaultStartDate.Year, _defaultStartDate.Month, DateTime.DaysInMonth(_defaultStartDate.Year, _defaultStartDate.Month)).AddMilliseconds(0).AddHours(23).AddMinutes(59).AddSeconds(59);
                }
            }
        }

        /// <summary>
        /// Earliest date offered for EndDate. It is the chosen start, or the first of the default
        /// start month when no start is set.
        /// </summary>
        public DateTime SelectableStartDateForEndDate => StartDate ?? SelectableStartDate;

        /// <summary>
        /// First day of _defaultStartDate's month. Until Refresh assigns _defaultStartDate, this is
        /// the first day of DateTime.MinValue's month, so the new-mode StartDate assignment in
        /// Refresh is checked against that bound.
        /// </summary>
        public DateTime SelectableStartDate => new DateTime(_defaultStartDate.Year, _defaultStartDate.Month, 1);

        /// <summary>
        /// Recomputed on every read: local today plus 18 months, at 23:59:59.
        /// </summary>
        public DateTime SelectableEndDate => DateTime.Now.AddMonths(18).Date.AddMilliseconds(0).AddHours(23).AddMinutes(59).AddSeconds(59);

        public SplitDataAddEditCollectionViewModel SplitDataItems
        {
            get => _splitDataItems;
            set => Set(() => SplitDataItems, ref _splitDataItems, value);
        }

        public GeneralLedgerAddEditViewModel OriginalTransaction
        {
            get => _originalTransaction;
            set => Set(() => OriginalTransaction, ref _originalTransaction, value);
        }

        public List<Enumerations.SplitType> SplitTypes => _splitTypes;

        /// <summary>
        /// The new value is applied only after the confirmation returns Yes, which is immediate in
        /// new mode. After No, the property change is raised again so the bound selector shows the
        /// old type again.
        /// </summary>
        public SplitType? SelectedSplitType
        {
            get => _selectedSplitType;
            set
            {
                DisplaySplitParameterChangeConfirmationMessage(result =>
                {
                    if (object.Equals(result, true))
                    {
                        IsSplitFrequencyMonthly = value == Enumerations.SplitType.Monthly;

                        // _selectedSplitType still holds the previous type here. Leaving Custom
                        // drops the end date that was filled in automatically for it.
                        if (_selectedSplitType == Enumerations.SplitType.Custom)
                        {
                            _endDate = null;
                        }

                        // Custom needs no calculation method, and its end date defaults to the
                        // furthest selectable date.
                        if (value == Enumerations.SplitType.Custom)
                        {
                            _selectedCalculationMethod = null;
                            _endDate = SelectableEndDate;
                        }

                        if (value == null)
                        {
                            _selectedCalculationMethod = null;
                        }

                        RaiseDateChanged();

                        // Every accepted type change puts the start date back to _defaultStartDate
                        // and rebuilds the grid. Changing the type therefore discards manual start
                        // date edits and grid edits.
                        Set(() => SelectedSplitType, ref _selectedSplitType, value);
                        _startDate = _defaultStartDate;
                        this.RaisePropertyChanged(() => this.StartDate);
                        this.RaisePropertyChanged(() => this.SelectedCalculationMethod);
                        FillGrid();
                    }
                    else
                    {
                        this.RaisePropertyChanged(() => this.SelectedSplitType);
                    }
                });
            }
        }

        public List<CalculationMethod> CalculationMethods => _calculationMethods;
        /// <summary>
        /// After confirmation, the method is stored, the start date goes back to _defaultStartDate
        /// and the grid is rebuilt. After No, the change is raised again so the selector shows the
        /// previous method.
        /// </summary>
        public CalculationMethod? SelectedCalculationMethod
        {
            get => _selectedCalculationMethod;
            set
            {
                DisplaySplitParameterChangeConfirmationMessage(result =>
                {
                    if (object.Equals(result, true))
                    {
                        Set(() => SelectedCalculationMethod, ref _selectedCalculationMethod, value);
                        _startDate = _defaultStartDate;
                        FillGrid();
                        RaiseDateChanged();
                    }
                    else
                    {
                        this.RaisePropertyChanged(() => this.SelectedCalculationMethod);
                    }
                });
            }
        }

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        /// <summary>
        /// Runs only in the designer, filling sample rows and selections. At runtime every value is
        /// loaded by Refresh.
        /// </summary>
        public LedgerEntrySplitViewModel() : base()
        {
            if (IsInDesignMode)
            {
                var item = new List<SplitDataAddEditViewModel>
                {
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now,SplitPeriod = 1,IsDateReadOnly = true},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(1),SplitPeriod = 2,IsDateReadOnly = false},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(2),SplitPeriod = 3,IsDateReadOnly = false},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(3),SplitPeriod = 4,IsDateReadOnly = false},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(4),SplitPeriod = 5,IsDateReadOnly = false},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(5),SplitPeriod = 6,IsDateReadOnly = false},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(6),SplitPeriod = 7,IsDateReadOnly = false},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(7),SplitPeriod = 8,IsDateReadOnly = false},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(8),SplitPeriod = 9,IsDateReadOnly = false},
                    new SplitDataAddEditViewModel { SplitAmount = 10.00m,CurrentMonthDays = 31, SplitDate = DateTime.Now.AddMonths(9),SplitPeriod = 10,IsDateReadOnly = false},
                };

                StartDate = DateTime.Now;
                EndDate = DateTime.Now.AddMonths(10);

                SplitDataItems = new SplitDataAddEditCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), item, 100, DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.AddMonths(3).Date, null);
                SplitDataItems.TotalAmount = 100;
                SplitDataItems.OriginalAmount = 100;
                SplitDataItems.TotalDays = 300;
                _splitTypes = new List<SplitType> { SplitType.Monthly };
                SelectedSplitType = SplitType.Monthly;
                _calculationMethods = new List<CalculationMethod> { CalculationMethod.EqualSplit };
                SelectedCalculationMethod = CalculationMethod.EqualSplit;
            }
        }

        #region Commands

        /// <summary>
        /// In new mode, any generated or edited grid enables saving. In edit mode, the user must
        /// have confirmed a parameter change or edited the grid, so an untouched existing split
        /// cannot be saved again.
        /// </summary>
        public bool CanSave()
        {
            if (_isNewMode)
            {
                return SplitDataItems != null && (SplitDataItems.IsDirty || SplitDataItems.Any());
            }
            else
            {
                return SplitDataItems != null && (_splitParameterChangeConfirmationMessageResult || SplitDataItems.IsDirty);
            }
        }

        /// <summary>
        /// Validate shows its own alert when it fails, so a failed save leaves the dialog open with
        /// no changes to _items.
        /// </summary>
        public void Save()
        {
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
        /// The original row keeps split 1: its amount, reference and remarks are overwritten.
        /// Splits 2 to N become new rows copied from the original, inserted directly after it in
        /// order. At the end the original row gets the split details and the dialog closes.
        /// </summary>
        protected void SaveNewSplit()
        {
            // Record index/position of the original transaction to allow appropriate insert of the splitted transaction after save
            var index = _items.IndexOf(_originalTransaction);

            if (SplitDataItems.Any())
            {
                // Sort order is truncated to its whole part, so new rows are numbered from it. For
                // example, an original at 7.00 with three splits gives new rows 7.01 and 7.02.
                var entryNumber = (int)decimal.Floor(_originalTransaction.Entity.SortOrderNumber.GetValueOrDefault());
                var _serialNumber = (decimal)entryNumber;

                _originalTransaction.IsSplitType = true;

                _items.ElementAt(index).IsSplitType = true;
                _items.ElementAt(index).Amount = SplitDataItems.First().SplitAmount.Value;
                _items.IsSelectAll = false;
                _items.ElementAt(index).Reference = SplitDataItems.First().GltRef;
                _items.ElementAt(index).Remarks = SplitDataItems.First().Text;

                //Applying splits for the rest (2nd ~ Nth) transactions
                for (int i = 1; i < SplitDataItems.Count(); i++)
                {
                    // New rows share the original's amount-changed callback and currency rate
                    // helper, so they are wired like the original row.
                    var newVm = new GeneralLedgerAddEditViewModel(base.NavigationContext, _accountingCompany, _voucherNumber,
                        JournalType.General, null, _originalTransaction.onAmountChanged, null, false, null, _accCompanyCurrencyRateHelper, false);
                    newVm.AddIsDirty();
                    // The copy brings over every field of the original. Amount and date are then
                    // replaced with this split's values.
                    newVm.CopyTransaction(OriginalTransaction);
                    newVm.Amount = SplitDataItems.ElementAt(i).SplitAmount.Value;
                    newVm.TransactionDate = SplitDataItems.ElementAt(i).SplitDate;
                    // Each new row links back to the original, by the debit account's GLTId when
                    // there is one, or else by the whole entry number formatted as "0.0#", for
                    // example 7 becomes "7.0".
                    if (_originalTransaction.Entity.DebitAccount.GLTId != null)
                    {
                        newVm.Entity.LinkedLine = _originalTransaction.Entity.DebitAccount.GLTId;
                    }
                    else
                    {
                        newVm.Entity.LinkedLine = entryNumber.ToString("0.0#");
                    }


                    _serialNumber += 0.01M;
                    newVm.SortOrderNumber = _serialNumber;

                    newVm.Remarks = SplitDataItems.ElementAt(i).Text;
                    newVm.Reference = SplitDataItems.ElementAt(i).GltRef;
                    newVm.IsSplitType = true;

                    // index + i places split i right after split i − 1. The original's position
                    // never moves, because all inserts come after it.
                    _items.Insert(index + i, newVm);
                }
            }

            // Still the original row, since every insert went after it. It receives the header
            // with start, end, the split type key and an optional method key.
            var divider = _items.ElementAt(index);
            var generalLedgerTransactionSplitDetails = new GeneralLedgerTransactionSplitDetailsViewModel(base.NavigationContext)
            {
                StartDate = _startDate.Value,
                EndDate = _endDate.Value,
                SplitType = SelectedSplitType.Value.GetKeyValue<Enumerations.SplitType>(),
                CalculationMethod = SelectedCalculationMethod?.GetKeyValue<Enumerations.CalculationMethod>()
            };
            divider.SplitDetail = generalLedgerTransactionSplitDetails;

            _items.DialogRaiseCommandChanges();
            base.CloseAfterSave();

        }

        /// <summary>
        /// Relies on the existing split lines sitting in consecutive positions from the original
        /// row onward. Row k of the grid is written to position startIndex + k: existing rows are
        /// overwritten first, extra grid rows are inserted after them, and leftover old rows are
        /// deleted.
        /// </summary>
        protected void SaveEditedSplit()
        {
            // Record index/position of the split transaction 
            var startIndex = _items.IndexOf(_originalTransaction);

            if (SplitDataItems.Any())
            {
                //to get the number of rows to edit, add or delete after save
                GetOperationCount(_transactionsForEdit.Count, SplitDataItems.Count, out int totalRowsToUpdate, out int totalRowsToAdd, out int totalRowsToDelete);
                var index = startIndex;

                _items.ElementAt(startIndex).AddIsDirty();
                _items.ElementAt(startIndex).Amount = SplitDataItems.First().SplitAmount.Value;
                _items.ElementAt(startIndex).Remarks = SplitDataItems.First().Text;
                _items.ElementAt(startIndex).Reference = SplitDataItems.First().GltRef;
                _items.IsSelectAll = false;

                // The first existing row was just updated from grid row 1, so one fewer update is
                // left for the loop. index moves to the second position.
                totalRowsToUpdate--; //subtract the first transaction, handled outside the loop;
                index++;
                for (int i = 1; i < SplitDataItems.Count(); i++)
                {
                    //1st condition is for editing the transactions
                    //2nd condition is to add new rows if the user increase the split entries
                    if (totalRowsToUpdate > 0)
                    {
                        _items[index].AddIsDirty();
                        _items[index].Amount = SplitDataItems.ElementAt(i).SplitAmount.Value;
                        _items[index].TransactionDate = SplitDataItems.ElementAt(i).SplitDate;
                        _items[index].Remarks = SplitDataItems.ElementAt(i).Text;
                        _items[index].Reference = SplitDataItems.ElementAt(i).GltRef;

                        // In non-monthly (custom) splits, an updated row with a blank reference
                        // gets its transaction date as the reference in "dd MMM" form, a two-digit
                        // day and abbreviated month. Rows added in the next branch do not get this
                        // fallback.
                        if (!_isSplitFrequencyMonthly && string.IsNullOrWhiteSpace(SplitDataItems.ElementAt(i).GltRef))
                        {
                            _items[index].Reference = _items[index].TransactionDate.Value.ToString("dd MMM");
                        }

                        totalRowsToUpdate--;
                        index++;
                    }
                    else if (totalRowsToAdd > 0)
                    {
                        var newVm = new GeneralLedgerAddEditViewModel(base.NavigationContext, _accountingCompany, _voucherNumber,
                            JournalType.General, null, _originalTransaction.onAmountChanged, null, false, null, _accCompanyCurrencyRateHelper, false);
                        newVm.AddIsDirty();
                        newVm.CopyTransaction(OriginalTransaction);
                        newVm.Amount = SplitDataItems.ElementAt(i).SplitAmount.Value;
                        newVm.TransactionDate = SplitDataItems.ElementAt(i).SplitDate;

                        if (_originalTransaction.Entity.DebitAccount.GLTId != null)
                        {
                            newVm.Entity.LinkedLine = _originalTransaction.Entity.DebitAccount.GLTId;
                        }
                        else
                        {
                            // Unlike a new split, this fallback formats the original's full sort
                            // order number, so 5.25 gives "5.25" and 5 gives "5.0".
                            newVm.Entity.LinkedLine = _originalTransaction.Entity.SortOrderNumber.Value.ToString("0.0#");
                        }

                        // Numbered 0.01 after the row just before it, so rows added at the end
                        // keep counting on from the last updated row.
                        newVm.SortOrderNumber = _items[index - 1].Entity.SortOrderNumber + 0.01M;

                        //Copy the text from the splitted transaction
                        newVm.Remarks = SplitDataItems.ElementAt(i).Text;
                        newVm.Reference = SplitDataItems.ElementAt(i).GltRef;
                        newVm.IsSplitType = true;

                        _items.Insert(index, newVm);

                        totalRowsToAdd--;
                        index++;
                    }

                    //Updating the datasource not working, so we have no choice but to refresh.
                    _items.Update(_items[index - 1]);
                }

                // Delete rows
                if (totalRowsToDelete > 0)
                {
                    var itemsToBeDeleted = new List<GeneralLedgerAddEditViewModel>();
                    while (totalRowsToDelete > 0)
                    {
                        itemsToBeDeleted.Add(_items[index]);
                        totalRowsToDelete--;
                        index++;
                    }

                    _items.Delete(itemsToBeDeleted);
                }
            }

            // In edit mode the first row's existing split detail entity is changed in place rather
            // than replaced.
            _items.ElementAt(startIndex).Entity.SplitDetail.StartDate = _startDate.Value;
            _items.ElementAt(startIndex).Entity.SplitDetail.EndDate = _endDate.Value;
            _items.ElementAt(startIndex).Entity.SplitDetail.SplitType = SelectedSplitType.Value.GetKeyValue<Enumerations.SplitType>();
            _items.ElementAt(startIndex).Entity.SplitDetail.CalculationMethod = SelectedCalculationMethod.HasValue ? SelectedCalculationMethod.Value.GetKeyValue<Enumerations.CalculationMethod>() : null;

            base.CloseAfterSave();

        }

        /// <summary>
        /// Returns how many existing rows to overwrite, add and delete when originalCount existing
        /// split lines become newCount grid rows. The update count is the smaller of the two, and
        /// only one of add or delete is ever nonzero.
        /// </summary>
        private void GetOperationCount(int originalCount, int newCount, out int totalRowsToUpdate, out int totalRowsToAdd, out int totalRowsToDelete)
        {
            if (originalCount == newCount)
            {
                //4ROW ORIGINAL & 4 ROW NEW
                totalRowsToUpdate = originalCount;
                totalRowsToAdd = 0;
                totalRowsToDelete = 0;
            }
            else if (originalCount > newCount)
            {
                //4 ROW ORIGINAL & 2 ROW NEW
                totalRowsToUpdate = newCount;
                totalRowsToAdd = 0;
                totalRowsToDelete = originalCount - newCount;
            }
            else
            {
                //2 ROW ORIGINAL & 4 ROW NEW
                totalRowsToUpdate = originalCount;
                totalRowsToAdd = newCount - originalCount;
                totalRowsToDelete = 0;
            }
        }

        #endregion

        #region Common Methods

        /// <summary>
        /// Registered at the end of each Refresh. A calculation method is required only when the
        /// split is monthly, because Custom has none.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.SelectedSplitType, () =>
            {
                return this.SelectedSplitType == null
                        ? "Missing Split Type"
                        : null;
            });

            this.AddPropertyValidation(() => this.SelectedCalculationMethod, () =>
            {
                return IsSplitFrequencyMonthly && this.SelectedCalculationMethod == null
                        ? "Missing Calculation Method"
                        : null;
            });

            this.AddPropertyValidation(() => this.StartDate, () =>
            {
                return this.StartDate == null
                        ? "Missing Start Date"
                        : null;
            });

            this.AddPropertyValidation(() => this.EndDate, () =>
            {
                return this.EndDate == null
                        ? "Missing End Date"
                        : null;
            });
        }

        private bool CanFillGrid() => StartDate != null && EndDate != null && SelectedSplitType != null && (SelectedCalculationMethod != null || SelectedSplitType == Enumerations.SplitType.Custom);


        /// <summary>
        /// Chooses the generator from type and method. Monthly with no method set, or any missing
        /// date or type, leaves an empty reset grid.
        /// </summary>
        private void FillGrid()
        {
            if (StartDate != null && EndDate != null && SelectedSplitType != null)
            {
                if (SelectedSplitType == Enumerations.SplitType.Monthly && SelectedCalculationMethod == Enumerations.CalculationMethod.DailyRate)
                {
                    FillGridDailyRate();
                }
                else if (SelectedSplitType == Enumerations.SplitType.Monthly && SelectedCalculationMethod == Enumerations.CalculationMethod.EqualSplit)
                {
                    FillGridEqualSplit();
                }
                else if (SelectedSplitType == Enumerations.SplitType.Custom)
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
        /// Makes one row per calendar month touched, from StartDate through EndDate. Each row's
        /// amount is the daily rate times its days, with the first and last months cut to the
        /// range. For example, 100 over a 30-day month plus a 31-day month gives 61 days, a rate of
        /// about 1.6393, 49.18 for the first row and the remainder 50.82 for the last.
        /// </summary>
        private void FillGridDailyRate()
        {
            int i = 1;
            // Counts calendar months inclusively. For example, a start in one month and an end two
            // months later gives 3 rows, however many days the range covers.
            int numberOfMonths = ((EndDate.Value.Year - StartDate.Value.Year) * 12) + EndDate.Value.Month - StartDate.Value.Month + 1;
            decimal splitted = 0;
            TotalDays = (EndDate.Value.Date - StartDate.Value.Date).TotalDays + 1d;

            var startDateOfNextMonth = StartDate.Value;
            var endDateOfCurrentMonth = new DateTime(startDateOfNextMonth.Year, startDateOfNextMonth.Month, DateTime.DaysInMonth(startDateOfNextMonth.Year, startDateOfNextMonth.Month));
            if (endDateOfCurrentMonth > EndDate)
            {
                endDateOfCurrentMonth = EndDate.Value;
            }

            var items = new List<SplitDataAddEditViewModel>();
            decimal dailyRate = 0;

            // If EndDate comes before StartDate, TotalDays is not positive, so no rows are made
            // and the grid is empty.
            if (TotalDays > 0)
            {
                dailyRate = _originalTransactionTotalAmount / Convert.ToDecimal(TotalDays);
                while (i <= numberOfMonths)
                {
                    int index = i - 1;
                    items.Add(new SplitDataAddEditViewModel());
                    double currentMonthDays = (endDateOfCurrentMonth.Date - startDateOfNextMonth.Date).TotalDays + 1d;
                    items[index].SplitPeriod = i;
                    items[index].SplitDate = startDateOfNextMonth;
                    items[index].CurrentMonthDays = currentMonthDays;
                    // Rounded half away from zero to cents. The sum can drift by a few cents,
                    // which the last row absorbs.
                    items[index].SplitAmount = Decimal.Round(dailyRate * Convert.ToDecimal(currentMonthDays), 2, MidpointRounding.AwayFromZero);

                    items[index].Text = _originalTransaction.Entity.Remarks;

                    // Every daily-rate row has a read-only date, because the dates follow the
                    // calendar months.
                    items[index].IsDateReadOnly = true;

                    // A row with no reference gets the abbreviated month name of its split date.
                    if (string.IsNullOrWhiteSpace(items[index].GltRef))
                    {
                        items[index].GltRef = items[index].SplitDate.Value.ToString("MMM");
                    }

                    // The last row gets the original amount minus everything already assigned, so
                    // the rows add up exactly to the total. The loop then ends before moving to a
                    // further month.
                    if (numberOfMonths == i)
                    {
                        items[index].SplitAmount = _originalTransactionTotalAmount - splitted;
                        break;
                    }

                    splitted += items[index].SplitAmount.GetValueOrDefault();
                    // After the first row, each period starts on the first of the next month. Its
                    // end is the month's last day unless EndDate comes sooner.
                    startDateOfNextMonth = endDateOfCurrentMonth.AddDays(1);
                    endDateOfCurrentMonth = new DateTime(startDateOfNextMonth.Year, startDateOfNextMonth.Month, DateTime.DaysInMonth(startDateOfNextMonth.Year, startDateOfNextMonth.Month));
                    if (endDateOfCurrentMonth > EndDate)
                    {
                        endDateOfCurrentMonth = EndDate.Value;
                    }

                    i++;
                }
            }


            // The collection receives RaiseCommandChanges as a callback, so edits inside the grid
            // update the Save command's enabled state.
            SplitDataItems = new SplitDataAddEditCollectionViewModel(base.NavigationContext, items, _originalTransactionTotalAmount, OriginalTransaction.TransactionDate, StartDate.Value, EndDate.Value, RaiseCommandChanges)
            {
                SelectedSplitType = Enumerations.SplitType.Monthly,
                SelectedCalculationMethod = Enumerations.CalculationMethod.DailyRate,
            };

            RaiseCommandChanges();
        }

        /// <summary>
        /// Uses the same month walk as the daily-rate fill, but gives each month the total divided
        /// by the month count, rounded to cents. The last row gets the remainder. For example, 100
        /// over 3 months gives 33.33, 33.33 and 33.34.
        /// </summary>
        private void FillGridEqualSplit()
        {
            int i = 1;
            int numberOfMonths = ((EndDate.Value.Year - StartDate.Value.Year) * 12) + EndDate.Value.Month - StartDate.Value.Month + 1;
            decimal splitted = 0;
            TotalDays = (EndDate.Value.Date - StartDate.Value.Date).TotalDays + 1d;

            var startDateOfNextMonth = StartDate.Value;
            var endDateOfCurrentMonth = new DateTime(startDateOfNextMonth.Year, startDateOfNextMonth.Month, DateTime.DaysInMonth(startDateOfNextMonth.Year, startDateOfNextMonth.Month));
            if (endDateOfCurrentMonth > EndDate)
            {
                endDateOfCurrentMonth = EndDate.Value;
            }

            var items = new List<SplitDataAddEditViewModel>();

            decimal monthlySplit = _originalTransactionTotalAmount / numberOfMonths;

            while (i <= numberOfMonths)
            {
                int index = i - 1;
                items.Add(new SplitDataAddEditViewModel());
                double currentMonthDays = (endDateOfCurrentMonth.Date - startDateOfNextMonth.Date).TotalDays + 1d;
                items[index].SplitPeriod = i;
                items[index].SplitDate = startDateOfNextMonth;
                items[index].CurrentMonthDays = currentMonthDays;
                items[index].SplitAmount = Decimal.Round(monthlySplit, 2, MidpointRounding.AwayFromZero);
                items[index].Text = _originalTransaction.Entity.Remarks;

                if (string.IsNullOrWhiteSpace(items[index].GltRef))
                {
                    items[index].GltRef = items[index].SplitDate.Value.ToString("MMM");
                }

                // Only the first row has a read-only date. Middle rows and the last row can be
                // edited.
                if (numberOfMonths == i)
                {
                    items[index].SplitAmount = _originalTransactionTotalAmount - splitted;
                    items[index].IsDateReadOnly = false;
                    break;
                }

                splitted += items[index].SplitAmount.GetValueOrDefault();
                items[index].IsDateReadOnly = (i == 1);

                startDateOfNextMonth = endDateOfCurrentMonth.AddDays(1);
                endDateOfCurrentMonth = new DateTime(startDateOfNextMonth.Year, startDateOfNextMonth.Month, DateTime.DaysInMonth(startDateOfNextMonth.Year, startDateOfNextMonth.Month));
                if (endDateOfCurrentMonth > EndDate)
                {
                    endDateOfCurrentMonth = EndDate.Value;
                }

                i++;
            }

            // The first row's date range is pinned to StartDate so its date cannot be moved.
            items.First().SelectableStartDate = StartDate.Value;
            items.First().SelectableEndDate = StartDate.Value;

            SplitDataItems = new SplitDataAddEditCollectionViewModel(base.NavigationContext, items, _originalTransactionTotalAmount, _originalTransaction.TransactionDate, StartDate.Value, EndDate.Value, RaiseCommandChanges)
            {
                SelectedSplitType = Enumerations.SplitType.Monthly,
                SelectedCalculationMethod = Enumerations.CalculationMethod.EqualSplit,
            };

            SplitDataItems.UpdateSelectableDateRange();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Custom splits start with an empty grid that the user fills in. The old collection is
        /// cleaned up first, and the original remarks are passed to the new collection.
        /// </summary>
        private void FillGridCustom()
        {
            CleanupSplitDataItems();

            SplitDataItems = new SplitDataAddEditCollectionViewModel(base.NavigationContext, new List<SplitDataAddEditViewModel>(), _originalTransactionTotalAmount, _originalTransaction.TransactionDate, StartDate.Value, EndDate.Value, RaiseCommandChanges) { SelectedSplitType = Enumerations.SplitType.Custom, SelectedCalculationMethod = null, OriginalText = _originalTransaction.Entity.Remarks };

            RaiseCommandChanges();
        }

        /// <summary>
        /// Empty grid with no change callback and today as both dates. New mode takes the original
        /// row's current Amount, which must have a value; edit mode uses the summed split total.
        /// </summary>
        private void ResetGrid()
        {
            if (_isNewMode)
            {
                SplitDataItems = new SplitDataAddEditCollectionViewModel(base.NavigationContext, new List<SplitDataAddEditViewModel>(), OriginalTransaction.Amount.Value, _originalTransaction.TransactionDate, DateTime.Now, DateTime.Now, null);
            }
            else
            {
                SplitDataItems = new SplitDataAddEditCollectionViewModel(base.NavigationContext, new List<SplitDataAddEditViewModel>(), _originalTransactionTotalAmount, _originalTransaction.TransactionDate, DateTime.Now, DateTime.Now, null);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Rebuilds the grid from the existing split lines, one row each in _transactionsForEdit
        /// order. The first row is read-only and dated StartDate; the others keep their stored
        /// dates, amounts, references and remarks. Type and method are copied to the collection
        /// only for the three listed combinations.
        /// </summary>
        private void EditModeDataPreFill()
        {
            CleanupSplitDataItems();

            var items = new List<SplitDataAddEditViewModel>();

            SplitDataItems = new SplitDataAddEditCollectionViewModel(base.NavigationContext, items, _originalTransactionTotalAmount, _originalTransaction.TransactionDate, StartDate.Value, EndDate.Value, RaiseCommandChanges);

            if (SelectedSplitType == Enumerations.SplitType.Monthly && SelectedCalculationMethod == Enumerations.CalculationMethod.DailyRate)
            {
                SplitDataItems.SelectedSplitType = SelectedSplitType;
                SplitDataItems.SelectedCalculationMethod = SelectedCalculationMethod;
            }

            if (SelectedSplitType == Enumerations.SplitType.Monthly && SelectedCalculationMethod == Enumerations.CalculationMethod.EqualSplit)
            {
                SplitDataItems.SelectedSplitType = SelectedSplitType;
                SplitDataItems.SelectedCalculationMethod = SelectedCalculationMethod;
            }

            if (SelectedSplitType == Enumerations.SplitType.Custom)
            {
                SplitDataItems.SelectedSplitType = SelectedSplitType;
                SplitDataItems.SelectedCalculationMethod = SelectedCalculationMethod;
            }

            for (int i = 0; i < _transactionsForEdit.Count(); i++)
            {
                SplitDataItems.Add(new SplitDataAddEditViewModel()
                {
                    IsDateReadOnly = i == 0,
                    GltRef = _transactionsForEdit[i].Entity.Reference,
                    Text = _transactionsForEdit[i].Entity.Remarks,
                    SplitDate = i == 0 ? StartDate.Value : _transactionsForEdit[i].Entity.TransactionDate,
                    SplitAmount = _transactionsForEdit[i].Entity.Amount

                });
            }

            // For custom splits, the last row may run up to the split's end date.
            if (SplitDataItems.SelectedSplitType == Enumerations.SplitType.Custom)
            {
                SplitDataItems.LastOrDefault().SelectableEndDate = EndDate.Value;
            }

            // Recalculates the collection's day figures, total and date ranges after the rows are
            // added.
            SplitDataItems.UpdateDaysCalculation();
            SplitDataItems.UpdateTotalAmount();
            SplitDataItems.UpdateSelectableDateRange();
        }

        /// <summary>
        /// Besides the two dates, the bound date limits are raised because they are computed from
        /// StartDate, EndDate and _defaultStartDate. Save's enabled state is refreshed last.
        /// </summary>
        private void RaiseDateChanged()
        {
            this.RaisePropertyChanged(() => this.StartDate);
            this.RaisePropertyChanged(() => this.EndDate);

            this.RaisePropertyChanged(() => this.SelectableStartDate);
            this.RaisePropertyChanged(() => this.SelectableEndDate);

            this.RaisePropertyChanged(() => this.SelectableStartDateForEndDate);
            this.RaisePropertyChanged(() => this.SelectableEndDateForStartDate);

            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks only in edit mode, only when the grid has rows, and only until the user has
        /// answered Yes once. In every other case the action runs at once with true.
        /// </summary>
        private void DisplaySplitParameterChangeConfirmationMessage(Action<bool?> action)
        {
            if (SplitDataItems != null && SplitDataItems.Any() && !_isNewMode && !_splitParameterChangeConfirmationMessageResult)
            {
                var dialogParameters = new DialogParameters
                {
                    Content = Messages.SplitParameterChangeConfirmationMessage,
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (result) =>
                    {
                        // The action runs before the answer is stored. A closed dialog with no
                        // answer counts as No, and the command state is refreshed afterwards.
                        action(result);
                        _splitParameterChangeConfirmationMessageResult = result.GetValueOrDefault();

                        RaiseCommandChanges();
                    }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                action(true);
            }
        }

        #endregion

        #region Overriden Methods
        /// <summary>
        /// Reads items, company, voucher number and split header from the parameter dictionary; a
        /// missing key makes the indexer throw. No split header means a new split; a header means
        /// editing an existing one. A null parameter changes nothing.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                _items = parameters[Common.ModuleNavigation.Ledger.Constants.items] as GeneralLedgerAddEditCollectionViewModel;
                AccountingCompany = parameters[Common.ModuleNavigation.Ledger.Constants.accountingCompany] as AccCompanyDetail;
                _voucherNumber = parameters[Common.ModuleNavigation.Ledger.Constants.voucherNumber] as string;

                var splitHeader = parameters[Common.ModuleNavigation.Ledger.Constants.splitHeader] as GeneralLedgerTransactionSplitDetailsViewModel;

                Title = splitHeader == null ? "Split" : "Edit Split";

                _splitTypes = new List<Enumerations.SplitType>
                {
                    SplitType.Custom,
                    SplitType.Monthly,
                };

                this.RaisePropertyChanged(() => this.SplitTypes);

                _calculationMethods = new List<Enumerations.CalculationMethod>
                {
                    CalculationMethod.DailyRate,
                    CalculationMethod.EqualSplit
                };

                this.RaisePropertyChanged(() => this.CalculationMethods);

                _isNewMode = splitHeader == null;

                if (_isNewMode)
                {
                    // New mode: the first enabled row is the one being split. The grid starts
                    // empty with zero total, then gets the row's amount as its original amount.
                    var originalGltViewModel = _items.Where(x => x.Enable == true).First();
                    OriginalTransaction = originalGltViewModel;
                    SplitDataItems = new SplitDataAddEditCollectionViewModel(base.NavigationContext, new List<SplitDataAddEditViewModel>(), 0, _originalTransaction.TransactionDate, DateTime.Now, DateTime.Now, RaiseCommandChanges);
                    // Assigned through the setter, but with no type or method chosen yet, so the
                    // value is stored without a prompt or grid rebuild.
                    StartDate = _originalTransaction.TransactionDate;
                    SplitDataItems.OriginalAmount = originalGltViewModel.Amount.GetValueOrDefault();
                    _originalTransactionTotalAmount = OriginalTransaction.Amount.GetValueOrDefault();
                }
                else
                {
                    // Edit mode writes the fields directly so the setters' range checks, prompts
                    // and grid rebuilds do not run. The notifications below update the view.
                    _startDate = splitHeader.StartDate;
                    _endDate = splitHeader.EndDate;

                    // Maps the stored keys back to enum values. An unmatched type key gives the
                    // default value, and the method stays null when no method key is stored.
                    _selectedSplitType = EnumsHelper.GetValues<Enumerations.SplitType>().Where(x => x.GetKeyValue<Enumerations.SplitType>() == splitHeader.SplitType).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(splitHeader.CalculationMethod))
                    {
                        _selectedCalculationMethod = EnumsHelper.GetValues<Enumerations.CalculationMethod>().Where(x => x.GetKeyValue<Enumerations.CalculationMethod>() == splitHeader.CalculationMethod).FirstOrDefault();
                    }
                    _isSplitFrequencyMonthly = _selectedSplitType == SplitType.Monthly;
                    this.RaisePropertyChanged(() => this.StartDate);
                    this.RaisePropertyChanged(() => this.EndDate);
                    this.RaisePropertyChanged(() => this.SelectedSplitType);
                    this.RaisePropertyChanged(() => this.SelectedCalculationMethod);

                    this.RaisePropertyChanged(() => IsSplitFrequencyMonthly);

                    _transactionsForEdit = _items.Where(x => x.Enable == true).ToList();
                    OriginalTransaction = _transactionsForEdit.Where(x => x.Entity.SortOrderNumber == _transactionsForEdit.Min(y => y.Entity.SortOrderNumber)).FirstOrDefault();
                    // The amount to divide is the sum of all existing split lines; a row with no
                    // amount makes Value throw.
                    _originalTransactionTotalAmount = _transactionsForEdit.Sum(x => x.Amount.Value);
                    TotalDays = (EndDate.Value.Date - StartDate.Value.Date).TotalDays + 1d;

                    EditModeDataPreFill();
                }

                // Both modes leave StartDate set by now. It becomes the anchor for monthly date
                // limits and for resets.
                _defaultStartDate = StartDate.Value;

                // Reading SaveCommand creates the command here, so later RaiseCommandChanges calls
                // reach it.
                SaveCommand.CanExecute(false);
                AddValidationRules();

                if (_items != null)
                {
                    _accCompanyCurrencyRateHelper = _items.AccCompanyCurrencyRateHelper;
                }
            }
        }

        /// <summary>
        /// Given as the change callback to every split grid collection, so grid edits re-evaluate
        /// CanSave.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The base validation result counts only when both grid checks pass. One row or none, or a
        /// total that differs from the original amount, shows a single alert and returns false.
        /// </summary>
        public override bool Validate()
        {
            bool result = base.Validate();
            List<string> errorMessages = new List<string>();

            if (SplitDataItems.Count() <= 1)
            {
                errorMessages.Add("Split should have more than 1 entry");
            }
            else if (SplitDataItems != null && SplitDataItems.TotalAmount != SplitDataItems.OriginalAmount)
            {
                errorMessages.Add("Total Amount should be equal to the Original Amount.");
            }

            if (errorMessages.Any())
            {
                var errorMessage = string.Join(" ", new string[] { string.Join(" ", errorMessages) });
                VMService.DialogService.AlertOnUI(MessageType.Error, errorMessage);
                return false;
            }

            return result;
        }

        /// <summary>
        /// Asks before cancelling. On Yes the dirty flag is cleared first so the base close goes
        /// through; on No the dialog stays open.
        /// </summary>
        public override void Close()
        {
            var dialogPropertyCheckout = new DialogParameters
            {
                Content = "Are you sure you want to cancel the split?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (result) =>
                {
                    if (result == true)
                    {
                        // Remove isDirty from nested Split Transaction View Model otherwise will not close
                        base.RemoveIsDirty();
                        base.Close();
                    }
                }
            };

            VMService.DialogService.Confirm(dialogPropertyCheckout);
        }

        /// <summary>
        /// Empties the option lists, drops the command so a later SaveCommand read creates a new
        /// one, and cleans up the grid before the base cleanup.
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
        /// Cleans up and empties the current grid. It then clears the property through its setter
        /// so the view is notified.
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

        #endregion
    }
}

/*
 * Manages the rows of a split that spreads one original amount across dates between StartDate and
 * EndDate. It keeps each row's day count, allowed date range and the running totals in step as
 * rows change. The constructor loads the rows and totals them. Choosing a split type or
 * calculation method decides which grid actions are allowed. After a row is edited, UpdateItem
 * fills in its reference, recomputes day counts, totals and date ranges, marks the collection
 * dirty and calls back to the owner. ValidateItem rejects a row whose amount overruns the original
 * amount or whose date breaks ascending order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class SplitDataAddEditCollectionViewModel : BaseEditableCollection<SplitDataAddEditViewModel>
    {
        /// <summary>
        /// Callback to the owner, invoked at the end of every UpdateItem when set; Cleanup clears
        /// it.
        /// </summary>
        public Action RaiseCommandChanged;

        /// <summary>
        /// Becomes the Text of the first row that Create makes when the collection is empty.
        /// </summary>
        public string OriginalText;

        private decimal _originalAmount;
        /// <summary>
        /// Upper bound in ValidateItem: all row amounts together may not exceed it.
        /// </summary>
        public decimal OriginalAmount
        {
            get
            {
                return _originalAmount;
            }
            set
            {
                Set(() => OriginalAmount, ref _originalAmount, value);
            }
        }

        /// <summary>
        /// Becomes the SplitDate of the first row that Create makes.
        /// </summary>
        private DateTime? _originalTransactionDate;

        private decimal _totalAmount;

        public decimal TotalAmount
        {
            get
            {
                return _totalAmount;
            }
            set
            {
                Set(() => TotalAmount, ref _totalAmount, value);
            }
        }

        private double _totalDays;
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

        private bool _canAddNewRow;
        public bool CanAddNewRow
        {
            get
            {
                return _canAddNewRow;
            }
        }

        private bool _isDateEditable;
        public bool IsDateEditable
        {
            get
            {
                return _isDateEditable;
            }
        }

        private bool _isAmountEditable;
        public bool IsAmountEditable
        {
            get
            {
                return _isAmountEditable;

            }
        }

        private DateTime _startDate;
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                Set(() => StartDate, ref _startDate, value);
            }
        }

        private DateTime _endDate;
        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                Set(() => EndDate, ref _endDate, value);
            }
        }

        private GridViewNewRowPosition? _newRowPosition;
        /// <summary>
        /// Falls back to Bottom until RaiseSplitTypeChanged has set a position.
        /// </summary>
        public GridViewNewRowPosition NewRowPosition
        {
            get
            {
                return _newRowPosition ??  GridViewNewRowPosition.Bottom;
            }
        }

        private SplitType? _selectedSplitType;
        public SplitType? SelectedSplitType
        {
            get
            {
                return _selectedSplitType;
            }
            set
            {
                Set(() => SelectedSplitType, ref _selectedSplitType, value);
                // The editability flags are recomputed on every assignment, even when the value is
                // unchanged.
                RaiseSplitTypeChanged();
            }
        }

        private CalculationMethod? _selectedCalculationMethod;
        public CalculationMethod? SelectedCalculationMethod
        {
            get
            {
                return _selectedCalculationMethod;

            }
            set
            {
                Set(() => SelectedCalculationMethod, ref _selectedCalculationMethod, value);
                RaiseSplitTypeChanged();
            }
        }

        /// <summary>
        /// Fields are assigned directly, so no change notifications fire here. TotalDays sums the
        /// rows' existing CurrentMonthDays and does not recompute them.
        /// </summary>
        public SplitDataAddEditCollectionViewModel(INavigationContext context, List<SplitDataAddEditViewModel> items, decimal originalAmount, DateTime? originalTranDate, DateTime startDate, DateTime endDate, Action raiseCommandChanged = null) : base(context)
        {
            items.ForEach(x => Items.Add(x));
            this.RaiseCommandChanged = raiseCommandChanged;
            this._originalAmount = originalAmount;
            this._originalTransactionDate = originalTranDate;
            this._startDate = startDate;
            this._endDate = endDate;
            UpdateTotalAmount();
            UpdateTotalDays();
        }

        public void UpdateTotalAmount()
        {
            // Sum over decimal? skips nulls and gives 0 for no rows, so .Value here does not fail.
            TotalAmount = Items.Sum(x => x.SplitAmount).Value;
        }

        private void UpdateTotalDays()
        {
            TotalDays = Items.Sum(x => x.CurrentMonthDays);
        }

        /// <summary>
        /// Recomputes the day counts around the row at index, which must be a position in Items.
        /// Every row but the last counts the days up to the next row's date. The last row counts up
        /// to EndDate inclusive, hence the +1. For example, rows on 1 Jan and 1 Feb with EndDate 15
        /// Feb give 31 and 15 days.
        /// </summary>
        private void UpdateDaysCalculation(int index)
        {
            var currentItem = Items.ElementAt(index);
            if (index == 0)
            {
                if(Items.Count > 1)
                {
                    var nextItem = Items.ElementAt(index + 1);
                    currentItem.CurrentMonthDays = (nextItem.SplitDate.Value.Date - currentItem.SplitDate.Value.Date).TotalDays;
                }
                else
                {
                    currentItem.CurrentMonthDays = (EndDate.Date - currentItem.SplitDate.Value.Date).TotalDays + 1;
                }
            }
            if (index > 0)
            {
                var itemPrevious = Items.ElementAt(index - 1);
                // Moving this row's date also changes the previous row's span and its latest
                // allowed date, which becomes the day before this row.
                itemPrevious.CurrentMonthDays = (currentItem.SplitDate.Value.Date - itemPrevious.SplitDate.Value.Date).TotalDays;

                itemPrevious.SelectableEndDate = currentItem.SplitDate.Value.AddDays(-1);

                if (Items.Count - 1 == index)
                {
                    currentItem.CurrentMonthDays = (EndDate.Date - currentItem.SplitDate.Value.Date).TotalDays + 1;
                }
                else
                {
                    var nextItem = Items.ElementAt(index + 1);
                    currentItem.CurrentMonthDays = (nextItem.SplitDate.Value.Date - currentItem.SplitDate.Value.Date).TotalDays;

                }
            }
        }

        /// <summary>
        /// Renumbers SplitPeriod from 1 in list order, then refreshes TotalDays. A row with a blank
        /// GltRef gets the abbreviated month name of its date, and because of the else-if its day
        /// count is left unchanged in this pass.
        /// </summary>
        public void UpdateDaysCalculation()
        {
          
            for (int i = 0; i < this.Count; i++)
            {
                Items[i].SplitPeriod = i + 1;
                if (string.IsNullOrWhiteSpace(Items[i].GltRef))
                {
                    Items[i].GltRef = Items[i].SplitDate.Value.ToString("MMM");
                }
                else if (i < this.Count - 1)
                {
                    Items[i].CurrentMonthDays = (Items[i + 1].SplitDate.Value.Date - Items[i].SplitDate.Value.Date).TotalDays;
                }
                else if (i == this.Count - 1)
                {
                    Items[i].CurrentMonthDays = (EndDate.Date - Items[i].SplitDate.Value).TotalDays+1;
                }
            }

            UpdateTotalDays();
        }

        /// <summary>
        /// An empty collection returns true. Once one row fails, &amp;&amp; short-circuits, so
        /// Validate is not called on the rows after it.
        /// </summary>
        public bool CanSave()
        {
            bool returnVal = true;
            foreach (var item in this.Items)
            {
                returnVal = returnVal && item.Validate();
            }
            return returnVal;
        }

        /// <summary>
        /// Maps the split choice to grid permissions. Custom allows everything and adds rows at the
        /// top. Monthly with DailyRate locks the grid. Monthly with EqualSplit lets only dates
        /// change. Any other combination, including unset values, locks the grid. The backing
        /// fields are written directly because the properties are read-only, so change
        /// notifications are raised by hand below.
        /// </summary>
        void RaiseSplitTypeChanged()
        {
            if (SelectedSplitType == SplitType.Custom)
            {
                _isAmountEditable = true;
                _isDateEditable = true;
                _canAddNewRow = true;
                _newRowPosition = GridViewNewRowPosition.Top;
            }
            else if(SelectedSplitType == SplitType.Monthly && SelectedCalculationMethod == CalculationMethod.DailyRate)
            {
                _isAmountEditable = false;
                _isDateEditable = false;
                _canAddNewRow = false;
                _newRowPosition = GridViewNewRowPosition.Bottom;
            }
            else if (SelectedSplitType == SplitType.Monthly && SelectedCalculationMethod == CalculationMethod.EqualSplit)
            {
                _isAmountEditable = false;
                _isDateEditable = true;
                _canAddNewRow = false;
                _newRowPosition = GridViewNewRowPosition.Bottom;
            }
            else
            {
                _isAmountEditable = false;
                _isDateEditable = false;
                _canAddNewRow = false;
                _newRowPosition = GridViewNewRowPosition.Bottom;
            }

            RaisePropertyChanged(() => CanAddNewRow);
            RaisePropertyChanged(() => NewRowPosition);
            RaisePropertyChanged(() => IsDateEditable);
            RaisePropertyChanged(() => IsAmountEditable);
        }

        /// <summary>
        /// The order matters. The reference is filled before recalculation, and UpdateTotalDays
        /// must follow UpdateDaysCalculation because it sums the day counts that call writes. Date
        /// ranges are refreshed last, from the final dates. Custom references carry the day ("dd
        /// MMM"); other references carry only the month.
        /// </summary>
        protected override void UpdateItem(SplitDataAddEditViewModel item)
        {
            if (SelectedSplitType == SplitType.Custom)
            {
                if (string.IsNullOrWhiteSpace(item.GltRef))
                {
                    item.GltRef = item.SplitDate.Value.ToString("dd MMM");
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(item.GltRef))
                {
                    item.GltRef = item.SplitDate.Value.ToString("MMM");
                }
            }
         
               
            UpdateDaysCalculation(this.Items.IndexOf(item));
            UpdateTotalDays();
            UpdateTotalAmount();
            UpdateSelectableDateRange();
          
               
            this.AddIsDirty();

            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Needs at least one row. In Custom mode, the first row is pinned to StartDate and every
        /// other row may only move strictly between its neighbours. The last row may move up to
        /// EndDate.
        /// </summary>
        public void UpdateSelectableDateRange()
        {
            if(SelectedSplitType == SplitType.Custom)
            {
                Items[0].SelectableStartDate = StartDate;
                Items[0].SelectableEndDate = StartDate;
                for (int i = 1; i < this.Count-1; i++)
                {
                    Items[i].SelectableStartDate = Items[i - 1].SplitDate.Value.AddDays(1);
                    Items[i].SelectableEndDate = Items[i + 1].SplitDate.Value.AddDays(-1);
                }
                if (this.Count > 1)
                {
                    Items[this.Count - 1].SelectableStartDate = Items[this.Count - 2].SplitDate.Value.AddDays(1);
                    Items[this.Count - 1].SelectableEndDate = EndDate;
                }
                   
            }
            else if(IsDateEditable)
            {
                // A row with EqualSplit dates may only move within its own month, so a row on 15
                // March may range from 1 to 31 March. Afterwards the first row is pinned to
                // StartDate and the last is capped at EndDate.
                foreach (var item in this.Items)
                {
                    item.SelectableStartDate = new DateTime(item.SplitDate.Value.Year, item.SplitDate.Value.Month, 1);
                    item.SelectableEndDate = new DateTime(item.SplitDate.Value.Year, item.SplitDate.Value.Month, DateTime.DaysInMonth(item.SplitDate.Value.Year, item.SplitDate.Value.Month));
                }
                Items[0].SelectableStartDate = StartDate;
                Items[0].SelectableEndDate = StartDate;
                Items[this.Count - 1].SelectableEndDate = EndDate;
            }
        }
        /// <summary>
        /// Rows come only from the constructor, so there is nothing to reload and an already
        /// completed task is returned.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// The first row takes the original transaction date and is pinned to StartDate with its
        /// date read-only. SplitDate is set before the selectable limits in the initializer, so the
        /// setter's range check sees no limits and accepts it. A later row gets the next period
        /// number and may fall from the day after the last row's date up to EndDate. Its date is
        /// left empty.
        /// </summary>
        public override object Create()
        {
          
            if (!Items.Any())
            {
                SplitDataAddEditViewModel splitModel = new SplitDataAddEditViewModel()
                {
                    SplitDate = _originalTransactionDate,
                    SplitPeriod = 1,
                    Text = OriginalText,
                    GltRef = StartDate.ToString("dd MMM"),
                    IsDateReadOnly=true,
                    SelectableStartDate = StartDate,
                    SelectableEndDate = StartDate,
                };
                AddIsDirty();
                return splitModel;
            }
            else
            {
                AddIsDirty();
                return new SplitDataAddEditViewModel() { SplitPeriod = Items.Count + 1, SelectableStartDate = Items.Last().SplitDate.Value.AddDays(1), SelectableEndDate = EndDate ,IsDateReadOnly=false};
            }
        }

        protected override bool ValidateItem(SplitDataAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            
            if (!item.Validate()) return false;
            var index = Items.IndexOf(item);
            // Sum over decimal? treats null amounts as absent. For example, with OriginalAmount
            // 1000 and other rows totalling 700, an amount of 400 gives 1100 and is rejected with
            // a warning.
            var totalOfExistingAmounts = Items.Where(x => x != item).Sum(x => x.SplitAmount);
            var count = Items.Count();
            if (totalOfExistingAmounts + item.SplitAmount > OriginalAmount)
            {
                base.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, Messages.InvalidAmountMessage);
                return false;
            }

            // The first row, or a sole row, is valid only on StartDate. A middle row must lie
            // strictly between its neighbours. The last row must come after the previous row and
            // on or before EndDate. Any other case falls through to false.
            if (count == 1 || index == 0)
            {
                if (item.SplitDate.Value.Date == StartDate.Date)
                    return true;
            }
            else if (count > 1)
            {
                if (count-1 != index)
                {
                    if (item.SplitDate.Value.Date > Items.ElementAt(index - 1).SplitDate && item.SplitDate.Value.Date < Items.ElementAt(index + 1).SplitDate)
                    {
                        return true;
                    }
                }
                if (count - 1 == index)
                {
                    if (item.SplitDate.Value.Date > Items.ElementAt(index - 1).SplitDate && item.SplitDate.Value.Date <= EndDate.Date)
                    {
                        return true;
                    }
                }
            }
           
            return false;
        }


        /// <summary>
        /// Dropping the callback stops this collection from calling back into its owner after
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }
            base.Cleanup();
        }
    }
}

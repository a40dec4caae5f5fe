/*
 * Wraps one reschedule-mapped work order record as change-notifying properties that mark the
 * wrapper dirty only on real changes. The two-argument constructor runs OnInitialised, which flags
 * the original, requested and new due dates as overdue or overdue this month, decides whether the
 * job is counter based, derives LeftHours and picks a status colour. UpdateRequestedDate and
 * UpdateApprovedDate recompute RequestedDueDate and NewDueDate from the mode flags and the
 * interval or day inputs, projecting counter jobs through GetNoOfDays and GetNextDueDate. Drydock
 * end date checks guard whichever date the current mode edits, and ViewWorkOrderCommand opens the
 * work order.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for RescheduleMappedWODetail
    /// </summary>
    public partial class RescheduleMappedWODetailViewModel : BaseEntityWrapper<RescheduleMappedWODetail>
    {
        /// <summary>
        /// Forwards isStartMarkingDirty and fixed flags to the base wrapper; unlike the
        /// two-argument constructor it does not run OnInitialised, so overdue flags,
        /// IsCounterBased, LeftHours, StatusColour and the drydock validations are not computed
        /// here.
        /// </summary>
        public RescheduleMappedWODetailViewModel(RescheduleMappedWODetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Gates UpdateComponentSelection: while false, select-all and clear-all requests leave
        /// this row's selection untouched.
        /// </summary>
        private bool _isEnabled;
        /// <summary>
        /// Empty hook that SelectComponent calls after marking the row selected; derived types can
        /// override it to refresh their labels.
        /// </summary>
        public virtual void SetIntervalAndDueDateLabels()
        {
        }

        #region ViewModel and Commands
        /// <summary>
        /// Invoked by RaiseOnSelected only when the IsSelected setter actually changes the value;
        /// UpdateComponentSelection and SelectComponent write the backing field directly and do not
        /// invoke it.
        /// </summary>
        public Action OnSelected;

        /// <summary>
        /// Last projection made by GetNextDueDate, recorded before any month cap is applied.
        /// </summary>
        private DateTime? _extendedByNextDueDate = null;
        /// <summary>
        /// Original due date plus MaximumExtensionMonth months; GetNextDueDate only overwrites it
        /// when both are present, so otherwise it keeps its previous value.
        /// </summary>
        private DateTime? _monthsNextDueDate = null;
        private string _percentageExtensionLabel;
        private string _monthsExtensionLabel;
        private bool _isMonthsLabelVisible = false;
        /// <summary>
        /// Read by GetNextDueDate and SetLabelsForInfoIcon; zero turns the month cap off and hides
        /// the months label.
        /// </summary>
        private int _maximumExtensionMonth = 0;
        private int _maximumExtensionPercentage = 0;
        private bool _isCurrentWorkOrder = false;
        private bool _isSelected = false;
        /// <summary>
        /// Decided in OnInitialised from IntervalTypeId; it chooses between the counter and
        /// calendar paths in both date updaters.
        /// </summary>
        private bool _isCounterBased;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Each overdue pair below is recomputed by its Set...OverDueParameters method, which sets
        /// at most one flag of the pair.
        /// </summary>
        protected bool _isOverdue;
        protected bool _isCurrentMonthOverdue;
        protected bool _isRequestedDueDateOverdue;
        protected bool _isRequestedDueDateCurrentMonthOverdue;
        protected bool _isNewDueDateOverdue;
        protected bool _isNewDueDateCurrentMonthOverdue;
        private KPI _statusColour;

        /// <summary>
        /// IntervalValue
               /// </summary>
        public int? IntervalValue
        {
            // Returns null when no entity is wrapped.
            get { return (Entity?.IntervalValue); }
            // Setter pattern shared by the entity-backed properties: with no entity the value is
            // dropped and nothing is raised; with an entity, only a differing value is written and
            // marks the wrapper dirty, while the property change is raised in both cases.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        /// <summary>
        /// OriginalDueDate
               /// </summary>
        public DateTime? OriginalDueDate
        {
            // Base date for the calendar paths and the fixed-day extensions of both date updaters,
            // and the start date of the month cap in GetNextDueDate.
            get { return (Entity?.OriginalDueDate); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares nullable values by value, so assigning the same date
                    // again does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        /// <summary>
        /// RequestedDueDate
               /// </summary>
        public DateTime? RequestedDueDate
        {
            // ValidateRequestedDueDate checks it against DrydockEndDate while IsRescheduleRequest
            // is true; UpdateRequestedDate writes it on the entity directly rather than through
            // this setter.
            get { return (Entity?.RequestedDueDate); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        /// <summary>
        /// NewDueDate
               /// </summary>
        public DateTime? NewDueDate
        {
            // Filled by UpdateApprovedDate, which writes it on the entity directly;
            // ValidateNewDueDate checks it only while IsRescheduleRequest is false.
            get { return (Entity?.NewDueDate); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NewDueDate, value))
                    {
                        Entity.NewDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }

        /// <summary>
        /// CounterReading
               /// </summary>
        public int? CounterReading
        {
            // GetNoOfDays subtracts LastWorkDoneReading from this reading to get the counter used
            // since the last work, and OnInitialised uses it for LeftHours; null counts as zero in
            // both.
            get { return (Entity?.CounterReading); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CounterReading, value))
                    {
                        Entity.CounterReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CounterReading);
                }
            }
        }

        /// <summary>
        /// Average
               /// </summary>
        public int? Average
        {
            // Divisor in GetNoOfDays and in the fallback of GetNextDueDate; a null or a value
            // below the interval type's default is replaced by that default.
            get { return (Entity?.Average); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Average, value))
                    {
                        Entity.Average = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Average);
                }
            }
        }

        /// <summary>
        /// LastCompletedDate
               /// </summary>
        public DateTime? LastCompletedDate
        {
            // Start of the fallback projection in GetNextDueDate when the reading-based date falls
            // before it; with no LastCounterReadingDate it is the only start available.
            get { return (Entity?.LastCompletedDate); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        /// <summary>
        /// LastCounterReadingDate
               /// </summary>
        public DateTime? LastCounterReadingDate
        {
            // Start date of the reading-based projection in GetNextDueDate; UpdateApprovedDate
            // will not project a counter date without it, while UpdateRequestedDate still will.
            get { return (Entity?.LastCounterReadingDate); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCounterReadingDate, value))
                    {
                        Entity.LastCounterReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCounterReadingDate);
                }
            }
        }

        /// <summary>
        /// LastWorkDoneReading
               /// </summary>
        public int? LastWorkDoneReading
        {
            // Counter value at the last work done; with IntervalValue it gives the counter reading
            // at which the job falls due.
            get { return (Entity?.LastWorkDoneReading); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastWorkDoneReading, value))
                    {
                        Entity.LastWorkDoneReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastWorkDoneReading);
                }
            }
        }

        /// <summary>
        /// ExtendedBy
               /// </summary>
        public decimal? ExtendedBy
        {
            // Used as whole days in the counter path of UpdateRequestedDate: Convert.ToInt32
            // rounds to nearest with ties to even, so 2.5 adds 2 days and 3.5 adds 4.
            get { return (Entity?.ExtendedBy); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExtendedBy, value))
                    {
                        Entity.ExtendedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExtendedBy);
                }
            }
        }

        /// <summary>
        /// LeftHours
               /// </summary>
        public int? LeftHours
        {
            // OnInitialised sets this on the entity directly, so that value neither marks the
            // wrapper dirty nor raises a change.
            get { return (Entity?.LeftHours); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LeftHours, value))
                    {
                        Entity.LeftHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LeftHours);
                }
            }
        }

        /// <summary>
        /// RescheduleCount
               /// </summary>
        public int? RescheduleCount
        {
            get { return (Entity?.RescheduleCount); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        /// <summary>
        /// RequestedInterval
               /// </summary>
        public decimal? RequestedInterval
        {
            // Read two ways by UpdateRequestedDate: floored to whole counter units (450.7 gives
            // 450) when a counter interval is extended, or rounded to whole days added to
            // OriginalDueDate for calendar jobs.
            get { return (Entity?.RequestedInterval); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedInterval, value))
                    {
                        Entity.RequestedInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedInterval);
                }
            }
        }

        /// <summary>
        /// RescheduledInterval
               /// </summary>
        public decimal? RescheduledInterval
        {
            // Counterpart of RequestedInterval, read the same two ways by UpdateApprovedDate and
            // set by UpdateApprovedIntervalAndDate.
            get { return (Entity?.RescheduledInterval); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduledInterval, value))
                    {
                        Entity.RescheduledInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduledInterval);
                }
            }
        }

        /// <summary>
        /// OriginalInterval
               /// </summary>
        public int? OriginalInterval
        {
            get { return (Entity?.OriginalInterval); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OriginalInterval, value))
                    {
                        Entity.OriginalInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalInterval);
                }
            }
        }

        /// <summary>
        /// RescheduleRequestSortIndex
               /// </summary>
        public decimal? RescheduleRequestSortIndex
        {
            get { return (Entity?.RescheduleRequestSortIndex); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduleRequestSortIndex, value))
                    {
                        Entity.RescheduleRequestSortIndex = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduleRequestSortIndex);
                }
            }
        }

        /// <summary>
        /// IntervalToValue
               /// </summary>
        public int? IntervalToValue
        {
            get { return (Entity?.IntervalToValue); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalToValue, value))
                    {
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalToValue);
                }
            }
        }

        /// <summary>
        /// RequestedToInterval
               /// </summary>
        public int? RequestedToInterval
        {
            get { return (Entity?.RequestedToInterval); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedToInterval, value))
                    {
                        Entity.RequestedToInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedToInterval);
                }
            }
        }

        /// <summary>
        /// RescheduledToInterval
               /// </summary>
        public int? RescheduledToInterval
        {
            get { return (Entity?.RescheduledToInterval); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduledToInterval, value))
                    {
                        Entity.RescheduledToInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduledToInterval);
                }
            }
        }

        /// <summary>
        /// OriginalToInterval
               /// </summary>
        public int? OriginalToInterval
        {
            get { return (Entity?.OriginalToInterval); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OriginalToInterval, value))
                    {
                        Entity.OriginalToInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalToInterval);
                }
            }
        }

        /// <summary>
        /// OriginalToDueDate
               /// </summary>
        public DateTime? OriginalToDueDate
        {
            get { return (Entity?.OriginalToDueDate); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OriginalToDueDate, value))
                    {
                        Entity.OriginalToDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalToDueDate);
                }
            }
        }

        /// <summary>
        /// RequestedToDueDate
               /// </summary>
        public DateTime? RequestedToDueDate
        {
            get { return (Entity?.RequestedToDueDate); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedToDueDate, value))
                    {
                        Entity.RequestedToDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedToDueDate);
                }
            }
        }

        /// <summary>
        /// NewToDueDate
               /// </summary>
        public DateTime? NewToDueDate
        {
            get { return (Entity?.NewToDueDate); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NewToDueDate, value))
                    {
                        Entity.NewToDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewToDueDate);
                }
            }
        }


        #endregion

        /// <summary>
        /// IsCounterBased has to be decided before LeftHours, which is only derived for counter
        /// jobs; AddValidations runs last.
        /// </summary>
        private void OnInitialised()
        {
            // Flags the three dates against the current local date; the requested and new date
            // flags are refreshed again each time UpdateRequestedDate or UpdateApprovedDate runs.
            SetOverDueParameters();
            SetRequestedDueDateOverDueParameters();
            SetNewDueDateOverDueParameters();

            // Counter based means an hours, revolutions or events interval; any other interval
            // type takes the calendar paths of the date updaters.
            IsCounterBased = (IntervalTypeId == JobIntervalType.Hours.GetKeyValue()
                  || IntervalTypeId == JobIntervalType.Revolutions.GetKeyValue()
                  || IntervalTypeId == JobIntervalType.Events.GetKeyValue());

            if (IsCounterBased)
            {
                // Counter left until due: the reading at last work plus the interval, minus the
                // current reading, with nulls as zero. For 1000 + 500 - 1200 this gives 300; a
                // reading past the due point gives a negative value.
                Entity.LeftHours = (LastWorkDoneReading.GetValueOrDefault() + IntervalValue.GetValueOrDefault()) - CounterReading.GetValueOrDefault();
            }

            //Set Status Colour based on the Reschdule Status.
            if (!string.IsNullOrWhiteSpace(RescheduleStatusId))
            {
                // Two statuses share green; a blank status, or one matching none of the four
                // branches, leaves StatusColour as it was.
                if (RescheduleStatusId == WorkOrderRescheduleStatus.Normal.GetKeyValue() || RescheduleStatusId == WorkOrderRescheduleStatus.StartFirstOfMonth.GetKeyValue())
                {
                    StatusColour = KPI.Green;
                }
                else if (RescheduleStatusId == WorkOrderRescheduleStatus.WorkDone.GetKeyValue())
                {
                    StatusColour = KPI.Amber;
                }
                else if (RescheduleStatusId == WorkOrderRescheduleStatus.MonthsExtension.GetKeyValue())
                {
                    StatusColour = KPI.Pink;
                }
                else if (RescheduleStatusId == WorkOrderRescheduleStatus.PercentageExtension.GetKeyValue())
                {
                    StatusColour = KPI.Black;
                }
            }

            // Registers the drydock end date checks for RequestedDueDate and NewDueDate.
            AddValidations();
        }

        #region Commands

        private RelayCommand _viewWorkOrderCommand;
        public RelayCommand ViewWorkOrderCommand
        {
            // Created on first access and reused afterwards; with no CanExecute predicate the
            // command is always executable.
            get { return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder)); }
        }

        #endregion commands

        #region Public methods

        /// <summary>
        /// Mode flags and inputs read by UpdateRequestedDate and UpdateApprovedDate; setting them
        /// raises a change but does not recompute any date.
        /// </summary>
        private bool _extendCounterInterval;
        private decimal? _approverExtendByDays;
        private DateTime? _drydockEndDate;
        private bool _setNewDueDateDirectly;
        private DateTime? _selectedRequestedDueDate;
        private DateTime? _selectedNewDueDate;
        private bool _isRescheduleRequest;

        /// <summary>
        /// Projects a counter-based due date: days from GetNoOfDays added to
        /// LastCounterReadingDate, a fallback from LastCompletedDate when that lands too early,
        /// then a cap at MonthsNextDueDate for counter jobs with a month limit. It also stores
        /// ExtendedByNextDueDate and MonthsNextDueDate as side effects.
        /// </summary>
        protected virtual DateTime? GetNextDueDate(int? interval)
        {
            // Days still left on the counter after the usage since the last work, at the average
            // rate; see GetNoOfDays for a worked number.
            var noOfDays = GetNoOfDays(interval);
            // Without a last reading date but with a last completion the start is default(DateTime).
            // That earliest possible date then falls below the LastCompletedDate, so the fallback
            // below is taken. With neither date there is no due date.
            DateTime? nextDueDate = LastCounterReadingDate.HasValue ? LastCounterReadingDate.Value.AddDays(noOfDays) : LastCompletedDate.HasValue ? default(DateTime) : null;

            // When the projection lands before the last completion day, the whole interval is
            // projected from LastCompletedDate instead, ignoring the counter already used. For
            // interval 600 and an average of 300 (at least the default) this is 600 / 300 * 30 *
            // 0.9 = 54 days after LastCompletedDate.
            if (nextDueDate != null && LastCompletedDate != null && nextDueDate.Value.Date < LastCompletedDate.Value.Date)
            {
                var defaultAverage = GetDefaultCounterAverage();
                double? doubleINterval = interval != null ? (double)interval : null;
                // Same divisor rule as GetNoOfDays: a null or too-low Average gives way to the
                // type default.
                double avg = Average != null && Average >= defaultAverage ? (double)Average : defaultAverage;
                var averageValue = doubleINterval / avg;
                noOfDays = (double)averageValue * 30 * 0.9;
                nextDueDate = LastCompletedDate.Value.AddDays(noOfDays);
            }

            // Recorded before the month cap below, so it holds the uncapped projection.
            ExtendedByNextDueDate = nextDueDate;

            // With MaximumExtensionMonth 3 the cap is three calendar months after OriginalDueDate;
            // AddMonths clamps to the month end, so a due date on the 31st can land on the 30th or
            // earlier.
            if (OriginalDueDate.HasValue && _maximumExtensionMonth > 0)
            {
                MonthsNextDueDate = OriginalDueDate.Value.AddMonths(_maximumExtensionMonth);
            }

            // Setting Months/Percentage Extended Date
            if (IsCounterBased && _maximumExtensionMonth > 0 && nextDueDate != null
                && nextDueDate.Value.Date > MonthsNextDueDate)
            {
                // Only projections strictly after the cap are cut back; one on or before it, or a
                // missing cap date, passes through unchanged.
                nextDueDate = MonthsNextDueDate;
            }

            return nextDueDate;
        }

        /// <summary>
        /// Classifies OriginalDueDate against the local date: before the first of the current month
        /// sets IsOverdue; from the first of the month up to yesterday sets IsCurrentMonthOverdue;
        /// today, later or no date leaves both false. With today the 15th, the 10th of this month
        /// is current-month overdue and any day of last month is overdue.
        /// </summary>
        protected virtual void SetOverDueParameters()
        {
            // Both flags are reset first so a date moved forward clears the earlier result; the
            // fields are written directly and one change is raised for each below.
            _isCurrentMonthOverdue = _isOverdue = false;

            if (OriginalDueDate.HasValue &&
                OriginalDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && OriginalDueDate.Value.Date < DateTime.Now.Date)
            {
                _isCurrentMonthOverdue = true;
            }
            else if (OriginalDueDate.HasValue && OriginalDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                _isOverdue = true;
            }
            RaisePropertyChanged(() => IsOverdue);
            RaisePropertyChanged(() => IsCurrentMonthOverdue);
        }

        /// <summary>
        /// Same classification as SetOverDueParameters applied to RequestedDueDate;
        /// UpdateRequestedDate calls it after each recalculation.
        /// </summary>
        protected virtual void SetRequestedDueDateOverDueParameters()
        {
            _isRequestedDueDateCurrentMonthOverdue = _isRequestedDueDateOverdue = false;

            if (RequestedDueDate.HasValue &&
                RequestedDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && RequestedDueDate.Value.Date < DateTime.Now.Date)
            {
                _isRequestedDueDateCurrentMonthOverdue = true;
            }
            else if (RequestedDueDate.HasValue && RequestedDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                _isRequestedDueDateOverdue = true;
            }
            RaisePropertyChanged(() => IsRequestedDueDateOverdue);
            RaisePropertyChanged(() => IsRequestedDueDateCurrentMonthOverdue);
        }

        /// <summary>
        /// Same classification applied to NewDueDate; UpdateApprovedDate calls it after each
        /// recalculation.
        /// </summary>
        protected virtual void SetNewDueDateOverDueParameters()
        {
            _isNewDueDateCurrentMonthOverdue = _isNewDueDateOverdue = false;
            if (NewDueDate.HasValue &&
                NewDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && NewDueDate.Value.Date < DateTime.Now.Date)
            {
                _isNewDueDateCurrentMonthOverdue = true;
            }
            else if (NewDueDate.HasValue && NewDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                _isNewDueDateOverdue = true;
            }
            RaisePropertyChanged(() => IsNewDueDateOverdue);
            RaisePropertyChanged(() => IsNewDueDateCurrentMonthOverdue);
        }

        /// <summary>
        /// Each check returns a message when its rule is broken and an empty string otherwise.
        /// </summary>
        protected virtual void AddValidations()
        {
            AddPropertyValidation(() => RequestedDueDate, () => ValidateRequestedDueDate());
            AddPropertyValidation(() => NewDueDate, () => ValidateNewDueDate());
        }

        /// <summary>
        /// Applies only while IsRescheduleRequest is true: a requested day strictly after the
        /// drydock end day fails, comparing dates without time; the same day passes, and a missing
        /// date on either side passes.
        /// </summary>
        protected virtual string ValidateRequestedDueDate()
        {
            if (IsRescheduleRequest)
            {
                if (RequestedDueDate.HasValue && DrydockEndDate.HasValue && RequestedDueDate.Value.Date > DrydockEndDate.Value.Date)
                {
                    return $"Reschedule requested date cannot be greater than Drydock end date: {DrydockEndDate.Value.Date:dd MMM yyyy}";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Mirror of ValidateRequestedDueDate for NewDueDate, applied only while
        /// IsRescheduleRequest is false.
        /// </summary>
        protected virtual string ValidateNewDueDate()
        {
            if (!IsRescheduleRequest)
            {
                if (NewDueDate.HasValue && DrydockEndDate.HasValue && NewDueDate.Value.Date > DrydockEndDate.Value.Date)
                {
                    return $"New due date cannot be greater than Drydock end date: {DrydockEndDate.Value.Date:dd MMM yyyy}";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Counter jobs: with ExtendCounterInterval, project the floored RequestedInterval through
        /// GetNextDueDate; else take SelectedRequestedDueDate when SetNewDueDateDirectly; else
        /// OriginalDueDate plus ExtendedBy days. Calendar jobs: the picked date, or OriginalDueDate
        /// plus RequestedInterval days. Does nothing without an entity.
        /// </summary>
        public virtual void UpdateRequestedDate()
        {
            if (Entity != null)
            {
                // Cleared first, so a branch that finds its inputs missing leaves the date empty
                // rather than stale; writing on the entity directly means the change is not marked
                // dirty.
                Entity.RequestedDueDate = null;

                if (IsCounterBased)
                {
                    if (ExtendCounterInterval)
                    {
                        if (RequestedInterval.HasValue == true)
                        {
                            int interval = 0;
                            // Floors to whole counter units via text, so 450.7 becomes 450. A
                            // value outside the int range fails to parse and leaves 0, and a zero
                            // or negative interval produces no date.
                            int.TryParse(Math.Floor(Convert.ToDecimal(RequestedInterval.Value)).ToString(), out interval);

                            if (interval > 0)
                            {
                                // The projection also refreshes ExtendedByNextDueDate and
                                // MonthsNextDueDate, and the label then shows the interval used.
                                Entity.RequestedDueDate = GetNextDueDate(interval);
                                UpdatePercentageExtensionLabel(interval);
                            }
                        }
                    }
                    else if (SetNewDueDateDirectly && SelectedRequestedDueDate != null)
                    {
                        // The picked date is taken as is, with no projection or month cap.
                        Entity.RequestedDueDate = SelectedRequestedDueDate;
                    }
                    else
                    {
                        Entity.RequestedDueDate = OriginalDueDate;

                        // A null, zero or negative ExtendedBy leaves the original date unchanged.
                        if (ExtendedBy > 0)
                        {
                            Entity.RequestedDueDate = Entity.RequestedDueDate.Value.AddDays(Convert.ToInt32(ExtendedBy.Value));
                        }
                    }
                }
                else
                {
                    if (SetNewDueDateDirectly && SelectedRequestedDueDate != null)
                    {
                        Entity.RequestedDueDate = SelectedRequestedDueDate;
                    }
                    else if (OriginalDueDate != null && RequestedInterval != null)
                    {
                        // Needs both OriginalDueDate and RequestedInterval; RequestedInterval is
                        // whole days here, so 10.4 adds 10, and a zero or negative value keeps the
                        // original date.
                        Entity.RequestedDueDate = OriginalDueDate;

                        if (RequestedInterval > 0)
                        {
                            Entity.RequestedDueDate = Entity.RequestedDueDate.Value.AddDays(Convert.ToInt32(RequestedInterval.Value));
                        }
                    }
                }

                // Refreshes the requested-date overdue flags, then raises the change that the
                // direct entity write skipped.
                SetRequestedDueDateOverDueParameters();
                RaisePropertyChanged(() => RequestedDueDate);
            }
        }

        /// <summary>
        /// Same decision tree as UpdateRequestedDate for NewDueDate, fed by RescheduledInterval,
        /// ApproverExtendByDays and SelectedNewDueDate. One guard differs: the counter projection
        /// also needs LastCounterReadingDate, so without it the new date stays empty.
        /// </summary>
        public virtual void UpdateApprovedDate()
        {
            if (Entity != null)
            {
                // Cleared first, as in UpdateRequestedDate, and written on the entity directly so
                // it is not marked dirty.
                Entity.NewDueDate = null;

                if (IsCounterBased)
                {
                    if (ExtendCounterInterval)
                    {
                        if (RescheduledInterval.HasValue == true && LastCounterReadingDate != null)
                        {
                            int interval = 0;
                            int.TryParse(Math.Floor(Convert.ToDecimal(RescheduledInterval.Value)).ToString(), out interval);

                            if (interval > 0)
                            {
                                Entity.NewDueDate = GetNextDueDate(interval);
                                UpdatePercentageExtensionLabel(interval);
                            }
                        }
                    }
                    else if (SetNewDueDateDirectly && SelectedNewDueDate != null)
                    {
                        Entity.NewDueDate = SelectedNewDueDate;
                    }
                    else
                    {
                        Entity.NewDueDate = OriginalDueDate;

                        // ApproverExtendByDays rounds to whole days with ties to even; a null,
                        // zero or negative value keeps OriginalDueDate.
                        if (ApproverExtendByDays > 0)
                        {
                            Entity.NewDueDate = Entity.NewDueDate.Value.AddDays(Convert.ToInt32(ApproverExtendByDays.Value));
                        }
                    }
                }
                else
                {
                    if (SetNewDueDateDirectly && SelectedNewDueDate != null)
                    {
                        Entity.NewDueDate = SelectedNewDueDate;
                    }
                    else if (OriginalDueDate != null && RescheduledInterval != null)
                    {
                        Entity.NewDueDate = OriginalDueDate;

                        if (RescheduledInterval > 0)
                        {
                            Entity.NewDueDate = Entity.NewDueDate.Value.AddDays(Convert.ToInt32(RescheduledInterval.Value));
                        }
                    }
                }
                // Refreshes the new-date overdue flags before raising the change for NewDueDate.
                SetNewDueDateOverDueParameters();
                RaisePropertyChanged(() => NewDueDate);
            }
        }

        /// <summary>
        /// Navigate to View Work Order Dashboard
        /// </summary>
        private void NavigateViewWorkOrder()
        {
            // Passes the work order, schedule task, component and this row's ID as parent, hides
            // the ribbon actions, and builds the vessel menu item from the stored vessel id and
            // name fields.
            var nParam = new PMSNavigationParameter {
                WorkOrderId = PwoId,
                ScheduleTaskId = PstId,
                ComponentId = ComponentId,
                ParentId = ID,
                ShowBlueRibbonActions = false,
                SelectedVessel = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName,
                    UserMenuItemType = UserMenuItemType.Vessel,
                }
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(nParam);
        }

        /// <summary>
        /// Applies a select-all or clear-all to enabled rows only; it sets the field directly and
        /// raises IsSelected without invoking OnSelected.
        /// </summary>
        public void UpdateComponentSelection(bool isSelectAll)
        {
            if (_isEnabled)
            {
                _isSelected = isSelectAll;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Marks the row selected without invoking OnSelected, then lets
        /// SetIntervalAndDueDateLabels refresh labels; ignored when no entity is wrapped.
        /// </summary>
        public void SelectComponent()
        {
            if (Entity != null)
            {
                _isSelected = true;
                RaisePropertyChanged(() => IsSelected);

                SetIntervalAndDueDateLabels();
            }
        }

        private void RaiseOnSelected()
        {
            // A handler need not be attached, so the callback is only invoked when one is set.
            if (OnSelected != null)
            {
                OnSelected();
            }
        }
        #endregion

        #region Public methods

        public void UpdateIntervalAndDate(decimal? newInterval)
        {
            // Stores the interval on every row through the dirty-marking setter, even on rows
            // whose date is not recalculated below.
            this.UpdateNewIntervals(newInterval);

            if (IsSelected)
            {
                //We want to change due date only of the row is selected
                this.UpdateRequestedDate();
            }
        }

        /// <summary>
        /// Calculate Average
        /// </summary>
        protected int GetDefaultCounterAverage()
        {
            // Returns the configured default for hours, revolutions or events, and 0 for any other
            // interval type.
            int defaultCounterAverage = 0;

            if (IntervalTypeId == JobIntervalType.Hours.GetKeyValue())
            {
                defaultCounterAverage = CommonModuleConstants.DefaultRunningHours;
            }

            if (IntervalTypeId == JobIntervalType.Revolutions.GetKeyValue())
            {
                defaultCounterAverage = CommonModuleConstants.DefaultRevolutions;
            }

            if (IntervalTypeId == JobIntervalType.Events.GetKeyValue())
            {
                defaultCounterAverage = CommonModuleConstants.DefaultEvents;
            }

            return defaultCounterAverage;
        }

        /// <summary>
        /// Calculate No Of Days based on (Interval - (Counter Reading - Last Work Done Reading)) / Average * 30 * Rounding
        /// </summary>
        /// <returns>double</returns>
        protected double GetNoOfDays(int? interval)
        {
            // With interval 500, reading 1200 and last work 1000, 300 units remain; at an average
            // of 100 (at least the default) that is 300 / 100 * 30 * 0.9 = 81 days. Nulls count as
            // zero, and a reading already past the interval gives negative days, a date before
            // LastCounterReadingDate.
            double noOfDays = 0;
            int defaultCounterAverage = GetDefaultCounterAverage();

            double? averageValue;
            double average;
            double? percentage = (interval.GetValueOrDefault() - (CounterReading.GetValueOrDefault() - LastWorkDoneReading.GetValueOrDefault()));
            // A null or below-default Average falls back to the default, because a smaller divisor
            // would stretch the projected number of days.
            average = Average != null && Average >= defaultCounterAverage ? (double)Average : defaultCounterAverage;
            averageValue = percentage / average;

            noOfDays = 30;
            percentage = averageValue * noOfDays * 0.9;
            noOfDays = (double)percentage;
            return noOfDays;
        }

        /// <summary>
        /// Set the Labels for Info Icon
        /// </summary>
        public void SetLabelsForInfoIcon()
        {
            // Unit-only form of the label; UpdatePercentageExtensionLabel replaces it with one
            // that includes the interval number.
            PercentageExtensionLabel = string.Format("Based on New Interval ({0})", GetIntervalType());
            IsMonthsLabelVisible = _maximumExtensionMonth > 0 ? true : false;
            // Formatted even for zero months, when IsMonthsLabelVisible is false.
            MonthsExtensionLabel = string.Format("{0} month(s) from due date", _maximumExtensionMonth);
        }

        /// <summary>
        /// The info label names the interval the new due date was projected from.
        /// </summary>
        protected void UpdatePercentageExtensionLabel(int interval)
        {
            // For interval 450 on an hours job this reads "Based on New Interval (450 H)"; for any
            // other interval type the unit part is empty.
            PercentageExtensionLabel = string.Format("Based on New Interval ({0} {1})", interval, GetIntervalType());
        }

        /// <summary>
        /// Takes the interval the request asks for.
        /// </summary>
        private void UpdateNewIntervals(decimal? newInterval)
        {
            // Goes through the property setter, so an actual change marks the wrapper dirty.
            RequestedInterval = newInterval;
        }

        /// <summary>
        /// Takes the interval the approver set; the new due date is only recalculated for selected
        /// rows, as for the requested interval.
        /// </summary>
        public void UpdateApprovedIntervalAndDate(decimal? newInterval)
        {
            // Stored through the dirty-marking setter on every row, whether or not the new date is
            // recalculated.
            RescheduledInterval = newInterval;

            if (IsSelected)
            {
                UpdateApprovedDate();
            }
        }

        /// <summary>
        /// Get Interval Type
        /// </summary>
        private string GetIntervalType()
        {
            if (IntervalTypeId == JobIntervalType.Hours.GetKeyValue())
                return "H";
            else if (IntervalTypeId == JobIntervalType.Events.GetKeyValue())
                return "EVE";
            else if (IntervalTypeId == JobIntervalType.Revolutions.GetKeyValue())
                return "REV";
            else
                return string.Empty;
        }
        #endregion

        /// <summary>
        /// Written by GetNextDueDate on each projection.
        /// </summary>
        public DateTime? ExtendedByNextDueDate
        {
            get { return _extendedByNextDueDate; }
            set
            {
                _extendedByNextDueDate = value;
                RaisePropertyChanged(() => ExtendedByNextDueDate);
            }
        }

        public DateTime? MonthsNextDueDate
        {
            get { return _monthsNextDueDate; }
            set
            {
                _monthsNextDueDate = value;
                RaisePropertyChanged(() => MonthsNextDueDate);
            }
        }

        public string PercentageExtensionLabel
        {
            get { return _percentageExtensionLabel; }
            set
            {
                _percentageExtensionLabel = value;
                RaisePropertyChanged(() => PercentageExtensionLabel);
            }
        }

        public string MonthsExtensionLabel
        {
            get { return _monthsExtensionLabel; }
            set
            {
                _monthsExtensionLabel = value;
                RaisePropertyChanged(() => MonthsExtensionLabel);
            }
        }

        public bool IsMonthsLabelVisible
        {
            get { return _isMonthsLabelVisible; }
            set
            {
                _isMonthsLabelVisible = value;
                RaisePropertyChanged(() => IsMonthsLabelVisible);
            }
        }

        /// <summary>
        /// Setting it does not recompute dates or LeftHours; the date updaters read it when they
        /// next run.
        /// </summary>
        public bool IsCounterBased
        {
            get { return _isCounterBased; }
            set
            {
                _isCounterBased = value;
                RaisePropertyChanged(() => IsCounterBased);
            }
        }

        /// <summary>
        /// A value set here is overwritten by the next SetOverDueParameters call.
        /// </summary>
        public bool IsOverdue
        {
            get { return _isOverdue; }
            set
            {
                _isOverdue = value;
                RaisePropertyChanged(() => IsOverdue);
            }
        }

        public bool IsCurrentMonthOverdue
        {
            get { return _isCurrentMonthOverdue; }
            set
            {
                _isCurrentMonthOverdue = value;
                RaisePropertyChanged(() => IsCurrentMonthOverdue);
            }
        }

        public bool IsRequestedDueDateOverdue
        {
            get { return _isRequestedDueDateOverdue; }
            set
            {
                _isRequestedDueDateOverdue = value;
                RaisePropertyChanged(() => IsRequestedDueDateOverdue);
            }
        }

        public bool IsRequestedDueDateCurrentMonthOverdue
        {
            get { return _isRequestedDueDateCurrentMonthOverdue; }
            set
            {
                _isRequestedDueDateCurrentMonthOverdue = value;
                RaisePropertyChanged(() => IsRequestedDueDateCurrentMonthOverdue);
            }
        }

        public bool IsNewDueDateOverdue
        {
            get { return _isNewDueDateOverdue; }
            set
            {
                _isNewDueDateOverdue = value;
                RaisePropertyChanged(() => IsNewDueDateOverdue);
            }
        }

        public bool IsNewDueDateCurrentMonthOverdue
        {
            get { return _isNewDueDateCurrentMonthOverdue; }
            set
            {
                _isNewDueDateCurrentMonthOverdue = value;
                RaisePropertyChanged(() => IsNewDueDateCurrentMonthOverdue);
            }
        }

        public KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                _statusColour = value;
                RaisePropertyChanged(() => StatusColour);
            }
        }

        /// <summary>
        /// Chooses the counter projection path in both date updaters; it is checked before
        /// SetNewDueDateDirectly, so it wins when both are true, and it has no effect on calendar
        /// jobs.
        /// </summary>
        public bool ExtendCounterInterval
        {
            get { return _extendCounterInterval; }
            set
            {
                _extendCounterInterval = value;
                RaisePropertyChanged(() => ExtendCounterInterval);
            }
        }

        /// <summary>
        /// Day count the counter path of UpdateApprovedDate adds to OriginalDueDate when
        /// ExtendCounterInterval and a direct date do not apply.
        /// </summary>
        public decimal? ApproverExtendByDays
        {
            get { return _approverExtendByDays; }
            set
            {
                _approverExtendByDays = value;
                RaisePropertyChanged(() => ApproverExtendByDays);
            }
        }

        /// <summary>
        /// Read by both drydock checks; this setter raises only its own change.
        /// </summary>
        public DateTime? DrydockEndDate
        {
            get { return _drydockEndDate; }
            set
            {
                _drydockEndDate = value;
                RaisePropertyChanged(() => DrydockEndDate);
            }
        }

        /// <summary>
        /// Lets UpdateRequestedDate and UpdateApprovedDate take SelectedRequestedDueDate or
        /// SelectedNewDueDate as is; ignored while the matching picked date is null.
        /// </summary>
        public bool SetNewDueDateDirectly
        {
            get { return _setNewDueDateDirectly; }
            set
            {
                _setNewDueDateDirectly = value;
                RaisePropertyChanged(() => SetNewDueDateDirectly);
            }
        }

        public DateTime? SelectedRequestedDueDate
        {
            get { return _selectedRequestedDueDate; }
            set
            {
                _selectedRequestedDueDate = value;
                RaisePropertyChanged(() => SelectedRequestedDueDate);
            }
        }

        public DateTime? SelectedNewDueDate
        {
            get { return _selectedNewDueDate; }
            set
            {
                _selectedNewDueDate = value;
                RaisePropertyChanged(() => SelectedNewDueDate);
            }
        }

        /// <summary>
        /// Decides which date the drydock check applies to: the requested date while true, the new
        /// date while false.
        /// </summary>
        public bool IsRescheduleRequest
        {
            get { return _isRescheduleRequest; }
            set
            {
                _isRescheduleRequest = value;
                RaisePropertyChanged(() => IsRescheduleRequest);
            }
        }

        public string PwoId
        {
            get { return Entity != null ? Entity.PwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }

        /// <summary>
        /// Read in OnInitialised for StatusColour; changing it later does not recolour the row.
        /// </summary>
        public string RescheduleStatusId
        {
            get { return Entity != null ? Entity.RescheduleStatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleStatusId, value))
                    {
                        Entity.RescheduleStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleStatusId);
                }
            }
        }

        /// <summary>
        /// Read by UpdateComponentSelection to decide whether select-all may change this row.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public override bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only when the value changes, so OnSelected fires once per real
                // change and never for a repeated assignment.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseOnSelected();
                }
            }
        }

        /// <summary>
        /// Read by OnInitialised, GetDefaultCounterAverage and GetIntervalType; changing it later
        /// does not reset IsCounterBased.
        /// </summary>
        public string IntervalTypeId
        {
            get { return Entity != null ? Entity.IntervalTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalTypeId);
                }
            }
        }

        public string PstId
        {
            get { return Entity != null ? Entity.PstId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PstId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        public RescheduleMappedWODetailViewModel(RescheduleMappedWODetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Derives the computed state from the entity once the base wrapper is built.
            OnInitialised();
        }

        /// <summary>
        /// Month cap for GetNextDueDate and the months info label; zero or below turns the cap off.
        /// </summary>
        public int MaximumExtensionMonth
        {
            get { return _maximumExtensionMonth; }
            set
            {
                _maximumExtensionMonth = value;
                RaisePropertyChanged(() => MaximumExtensionMonth);
            }
        }

        /// <summary>
        /// The short unit of the job's counter interval (H, EVE or REV), empty for calendar jobs.
        /// </summary>
        public string IntervalType => GetIntervalType();

        /// <summary>
        /// Passes no entity and skips OnInitialised, so no computed state or validations are set up
        /// here.
        /// </summary>
        public RescheduleMappedWODetailViewModel()
        {
        }

        /// <summary>
        /// True when the mapped work order is critical.
        /// </summary>
        public bool Iscritical
        {
            // False when no entity is wrapped.
            get { return Entity != null && Entity.Iscritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Iscritical, value))
                    {
                        Entity.Iscritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Iscritical);
                }
            }
        }

        private int _maximumExtensionPercentageValue;

        public int MaximumExtensionPercentage
        {
            get { return _maximumExtensionPercentageValue; }
            // Set raises a change only when the value differs.
            set { Set(() => MaximumExtensionPercentage, ref _maximumExtensionPercentageValue, value); }
        }

        /// <summary>
        /// Read back by NavigateViewWorkOrder as the vessel identifier it passes on.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
    }
}

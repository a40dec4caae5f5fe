/*
 * Row model for a mapped work order on a reschedule request or a report of performance, built on
 * the reschedule row base. It turns intervals into due dates, counter-based ones from the last
 * reading date and a running average and calendar ones by adding days to the original due date,
 * and writes them into the entity's requested or new (approved) date fields. After each write it
 * refreshes the overdue flags and the validity result that the view binds to. Range captions
 * choose requested or rescheduled values according to the mode given at construction.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportPerformanceMappedWODetailViewModel : RescheduleMappedWODetailViewModel
    {
        /// <summary>
        /// Set only by the four-argument constructor; the parameterless one leaves it false, so
        /// labels use the new and rescheduled values.
        /// </summary>
        private bool _isRequest;
        private string _intervalRangeLabel;
        private string _dueDateRangeLabel;
        private decimal? _currentIntervalValue;
        /// <summary>
        /// Holds the last result of Validate(), recomputed each time the requested or new due-date
        /// flags are refreshed.
        /// </summary>
        private bool _isNextDueDateValid;

        public ReportPerformanceMappedWODetailViewModel()
        {
        }

        /// <summary>
        /// isRequest tells whether the row belongs to a reschedule request rather than a report of
        /// performance.
        /// </summary>
        public ReportPerformanceMappedWODetailViewModel(RescheduleMappedWODetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty, bool isRequest)
            : base(entity, context, isStartMarkingDirty)
        {
            _isRequest = isRequest;
        }
        /// <summary>
        /// Both flags are reset and at most one is set again, measured against the local clock. If
        /// today is the 15th, a to-date on the 3rd of this month is current-month overdue, one in
        /// last month is overdue, and today, later or null sets neither.
        /// </summary>
        protected override void SetOverDueParameters()
        {
            _isCurrentMonthOverdue = _isOverdue = false;
            // The window runs from the first of the current month inclusive up to today exclusive.
            if (OriginalToDueDate.HasValue && OriginalToDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && OriginalToDueDate.Value.Date < DateTime.Now.Date)
            {
                _isCurrentMonthOverdue = true;
            }
            else if (OriginalToDueDate.HasValue && OriginalToDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                _isOverdue = true;
            }
            // The fields are written directly, skipping the property setters, so both
            // notifications are raised here by hand.
            RaisePropertyChanged(() => IsOverdue);
            RaisePropertyChanged(() => IsCurrentMonthOverdue);
        }
        /// <summary>
        /// Same two-band rule applied to the requested to-date; validity is then recomputed so the
        /// view matches the current request.
        /// </summary>
        protected override void SetRequestedDueDateOverDueParameters()
        {
            _isRequestedDueDateCurrentMonthOverdue = _isRequestedDueDateOverdue = false;
            if (RequestedToDueDate.HasValue && RequestedToDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && RequestedToDueDate.Value.Date < DateTime.Now.Date)
            {
                _isRequestedDueDateCurrentMonthOverdue = true;
            }
            else if (RequestedToDueDate.HasValue && RequestedToDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                _isRequestedDueDateOverdue = true;
            }

            RaisePropertyChanged(() => IsRequestedDueDateOverdue);
            RaisePropertyChanged(() => IsRequestedDueDateCurrentMonthOverdue);
            _isNextDueDateValid = Validate();
            RaisePropertyChanged(() => IsNextDueDateValid);
        }
        /// <summary>
        /// Same rule again for the approved to-date, followed by a fresh validity check.
        /// </summary>
        protected override void SetNewDueDateOverDueParameters()
        {
            _isNewDueDateCurrentMonthOverdue = _isNewDueDateOverdue = false;
            if (NewToDueDate.HasValue && NewToDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && NewToDueDate.Value.Date < DateTime.Now.Date)
            {
                _isNewDueDateCurrentMonthOverdue = true;
            }
            else if (NewToDueDate.HasValue && NewToDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                _isNewDueDateOverdue = true;
            }

            RaisePropertyChanged(() => IsNewDueDateOverdue);
            RaisePropertyChanged(() => IsNewDueDateCurrentMonthOverdue);
            _isNextDueDateValid = Validate();
            RaisePropertyChanged(() => IsNextDueDateValid);
        }
        /// <summary>
        /// Projects the due date from the last counter reading plus the interval's days. When that
        /// falls before the last completion, it restarts from the completion date using interval
        /// divided by the counter average, times 30 times 0.9; with interval 600 and average 10
        /// that is 60 × 30 × 0.9 = 1620 days.
        /// </summary>
        protected override DateTime? GetNextDueDate(int? interval)
        {
            var days = GetNoOfDays(interval);

            // With no last counter reading but a last completion this yields a default DateTime
            // rather than null, so the later null checks still pass.
            DateTime? nextDueDate = LastCounterReadingDate == null ? (LastCompletedDate == null ? null : new DateTime()) : LastCounterReadingDate.Value.AddDays(days);

            if (nextDueDate != null && LastCompletedDate != null && nextDueDate.Value.Date < LastCompletedDate.Value.Date)
            {
                var componyCounterAverage = GetDefaultCounterAverage();
                double? intervalDays = (interval == null ? null : Convert.ToDouble(interval));

                // The stored average is raised to the default average whenever it is missing or
                // lower, so a low reading cannot stretch the result.
                var counterAverage = (Average == null || Average < componyCounterAverage) ? componyCounterAverage : Average;

                var counterInterval = counterAverage;

                double? intervalCounter = (intervalDays / counterInterval);

                days = (double)intervalCounter * 30 * 0.9;
                nextDueDate = LastCompletedDate.Value.AddDays(days);
            }
            // Keeps the date before any month cap is applied.
            ExtendedByNextDueDate = nextDueDate;
            // The cap is the original due date plus the maximum extension months; if it lies
            // beyond the original to-date it is dropped and its label hidden. When this block is
            // skipped, MonthsNextDueDate keeps whatever value it already had.
            if (OriginalDueDate != null && MaximumExtensionMonth > 0)
            {
                MonthsNextDueDate = OriginalDueDate.Value.AddMonths(MaximumExtensionMonth);
                if (MonthsNextDueDate != null && OriginalToDueDate != null && MonthsNextDueDate.Value.Date > OriginalToDueDate.Value.Date)
                {
                    MonthsNextDueDate = null;
                    IsMonthsLabelVisible = false;
                }
            }
            // Only counter-based rows are capped: with a cap three months after the original due
            // date, a projection a month past that cap is pulled back to it.
            if (IsCounterBased && MaximumExtensionMonth > 0 && nextDueDate != null && MonthsNextDueDate != null && nextDueDate.Value.Date > MonthsNextDueDate.GetValueOrDefault())
            {
                nextDueDate = MonthsNextDueDate;
            }
            return nextDueDate;
        }
        /// <summary>
        /// In request mode the interval and start date come from the requested values once a
        /// requested due date exists, otherwise from the plain interval and original due date;
        /// outside request mode the approved date and rescheduled interval play that part.
        /// </summary>
        public override void SetIntervalAndDueDateLabels()
        {
            DateTime? dueDate;
            CurrentIntervalValue = IntervalValue;
            dueDate = OriginalDueDate;
            if (_isRequest)
            {
                // Chosen by whether a requested date exists, not by whether a requested interval
                // does, so the interval shown can be null even with a date set.
                CurrentIntervalValue = RequestedDueDate == null ? IntervalValue == null ? null : IntervalValue : RequestedInterval;
                dueDate = (RequestedDueDate == null) ? OriginalDueDate : RequestedDueDate;
                // The running-hours caption starts at the chosen current interval, while the
                // calendar caption always starts at the plain interval value.
                IntervalRangeLabel = IsCounterBased
                    ? $"Running Hours Range - {CurrentIntervalValue} to {IntervalToValue} {IntervalType}"
                    : $"Calendar Range - {IntervalValue} to {IntervalToValue} {IntervalType}";
                DueDateRangeLabel = $"Due Date Range - {dueDate:dd MMM yyyy} to {OriginalToDueDate:dd MMM yyyy}";
            }
            else
            {
                CurrentIntervalValue = NewDueDate == null ? IntervalValue == null ? null : IntervalValue : RescheduledInterval;
                dueDate = (NewDueDate == null) ? OriginalDueDate : NewDueDate;
                IntervalRangeLabel = IsCounterBased
                    ? $"Running Hours Range - {CurrentIntervalValue} to {IntervalToValue} {IntervalType}"
                    : $"Calendar Range - {IntervalValue} to {IntervalToValue} {IntervalType}";
                DueDateRangeLabel = $"Due Date Range - {dueDate:dd MMM yyyy} to {OriginalToDueDate:dd MMM yyyy} ";
            }

        }
        /// <summary>
        /// Checks apply only to reschedule requests and stop at the first failure; an empty string
        /// means valid, and a missing date skips its check.
        /// </summary>
        protected override string ValidateRequestedDueDate()
        {
            if (IsRescheduleRequest)
            {
                if (RequestedDueDate.HasValue && RequestedToDueDate.HasValue && RequestedDueDate.Value.Date > RequestedToDueDate.Value.Date)
                {
                    return "From date cannot be greater than to date.";
                }
                else if (RequestedDueDate.HasValue && DrydockEndDate.HasValue && RequestedDueDate.Value.Date > DrydockEndDate.Value.Date)
                {
                    return $"Reschdule requested date cannot be greater than Drydock end date: {DrydockEndDate.Value.Date:dd MMM yyyy}";
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Mirror of the requested-date check, active only when the row is not a reschedule
        /// request.
        /// </summary>
        protected override string ValidateNewDueDate()
        {
            if (!IsRescheduleRequest)
            {
                if (NewDueDate.HasValue && NewToDueDate.HasValue && NewDueDate.Value.Date > NewToDueDate.Value.Date)
                {
                    return "From date cannot be greater than to date.";
                }
                else if (NewDueDate.HasValue && DrydockEndDate.HasValue && NewDueDate.Value.Date > DrydockEndDate.Value.Date)
                {
                    return $"Reschdule requested date cannot be greater than Drydock end date: {DrydockEndDate.Value.Date:dd MMM yyyy}";
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Clears the requested due date first, so any branch that assigns nothing leaves it null.
        /// Counter rows with interval extension project from the floored requested interval;
        /// otherwise a directly picked date becomes the to-date with the original due date as the
        /// from-date, or the original date is pushed on by the extension days (counter) or the
        /// requested interval as days (calendar).
        /// </summary>
        public override void UpdateRequestedDate()
        {
            if (Entity != null)
            {
                Entity.RequestedDueDate = null;

                if (IsCounterBased)
                {
                    if (ExtendCounterInterval)
                    {
                        if (RequestedInterval != null)
                        {
                            int requestInterval = 0;
                            // 250.7 floors to 250; if parsing fails the value stays 0, so no date
                            // is set.
                            Int32.TryParse(Math.Floor(Convert.ToDecimal(RequestedInterval.Value)).ToString(), out requestInterval);

                            if (requestInterval > 0)
                            {
                                Entity.RequestedDueDate = GetNextDueDate(requestInterval);
                                UpdatePercentageExtensionLabel(requestInterval);
                            }
                        }
                    }
                    else
                    {
                        // The requested to-date is written only on this direct-selection path;
                        // other paths leave it as it was.
                        if (SetNewDueDateDirectly && SelectedRequestedDueDate != null)
                        {
                            Entity.RequestedToDueDate = SelectedRequestedDueDate;
                            Entity.RequestedDueDate = OriginalDueDate;
                        }
                        else
                        {
                            Entity.RequestedDueDate = OriginalDueDate;
                            if (ExtendedBy != null && ExtendedBy > 0)
                            {
                                Entity.RequestedDueDate = Entity.RequestedDueDate.Value.AddDays(Convert.ToInt32(ExtendedBy.Value));
                            }
                        }
                    }
                }
                else
                {
                    if (SetNewDueDateDirectly && SelectedRequestedDueDate != null)
                    {
                        Entity.RequestedToDueDate = SelectedRequestedDueDate;
                        Entity.RequestedDueDate = OriginalDueDate;
                    }
                    else
                    {
                        // Calendar rows need both the original date and a requested interval, or
                        // the requested date stays null.
                        if (OriginalDueDate != null && RequestedInterval != null)
                        {
                            Entity.RequestedDueDate = OriginalDueDate;
                            if (RequestedInterval != null && RequestedInterval > 0)
                            {
                                Entity.RequestedDueDate = Entity.RequestedDueDate.Value.AddDays(Convert.ToInt32(RequestedInterval.Value));
                            }
                        }
                    }
                }
                // Runs after the entity fields are written so the flags and validation see the new
                // dates.
                SetRequestedDueDateOverDueParameters();
                RaisePropertyChanged(() => RequestedDueDate);
                RaisePropertyChanged(() => RequestedToDueDate);
            }
        }
        /// <summary>
        /// Same flow as the requested-date update but for the approved date, using the rescheduled
        /// interval, approver extension days and picked new date; the counter-extension branch also
        /// needs a last counter reading date.
        /// </summary>
        public override void UpdateApprovedDate()
        {
            if (Entity != null)
            {
                Entity.NewDueDate = null;
                if (IsCounterBased)
                {
                    if (ExtendCounterInterval)
                    {
                        if (RescheduledInterval != null && LastCounterReadingDate != null)
                        {
                            int requestInterval = 0;
                            Int32.TryParse(Math.Floor(Convert.ToDecimal(RescheduledInterval.Value)).ToString(), out requestInterval);

                            if (requestInterval > 0)
                            {
                                Entity.NewDueDate = GetNextDueDate(requestInterval);
                                UpdatePercentageExtensionLabel(requestInterval);
                            }
                        }
                    }
                    else
                    {
                        if (SetNewDueDateDirectly && SelectedNewDueDate != null)
                        {
                            Entity.NewToDueDate = SelectedNewDueDate;
                            Entity.NewDueDate = OriginalDueDate;
                        }
                        else
                        {
                            Entity.NewDueDate = OriginalDueDate;
                            if (ApproverExtendByDays != null && ApproverExtendByDays > 0)
                            {
                                Entity.NewDueDate = Entity.NewDueDate.Value.AddDays(Convert.ToInt32(ApproverExtendByDays.Value));
                            }
                        }
                    }
                }
                else
                {
                    if (SetNewDueDateDirectly && SelectedNewDueDate != null)
                    {
                        Entity.NewToDueDate = SelectedNewDueDate;
                        Entity.NewDueDate = OriginalDueDate;
                    }
                    else
                    {
                        if (OriginalDueDate != null && RescheduledInterval != null)
                        {
                            Entity.NewDueDate = OriginalDueDate;
                            if (RescheduledInterval != null && RescheduledInterval > 0)
                            {
                                Entity.NewDueDate = Entity.NewDueDate.Value.AddDays(Convert.ToInt32(RescheduledInterval.Value));
                            }
                        }
                    }
                }
                // This refreshes the new-date flags after the approved date changes.
                SetNewDueDateOverDueParameters();
                // Raised after the flags refresh, so listeners see the date and its overdue state
                // together.
                RaisePropertyChanged(() => NewDueDate);
                RaisePropertyChanged(() => NewToDueDate);
            }
        }

        /// <summary>
        /// Each of these setters raises a change on every assignment, even when the value is the
        /// same.
        /// </summary>
        public string IntervalRangeLabel
        {
            get { return _intervalRangeLabel; }
            set
            {
                _intervalRangeLabel = value;
                RaisePropertyChanged(() => IntervalRangeLabel);
            }
        }

        public string DueDateRangeLabel
        {
            get { return _dueDateRangeLabel; }
            set
            {
                _dueDateRangeLabel = value;
                RaisePropertyChanged(() => DueDateRangeLabel);
            }
        }

        public decimal? CurrentIntervalValue
        {
            get { return _currentIntervalValue; }
            set
            {
                _currentIntervalValue = value;
                RaisePropertyChanged(() => CurrentIntervalValue);
            }
        }

        /// <summary>
        /// A value assigned here lasts only until the next date refresh overwrites it with
        /// Validate().
        /// </summary>
        public bool IsNextDueDateValid
        {
            get { return _isNextDueDateValid; }
            set
            {
                _isNextDueDateValid = value;
                RaisePropertyChanged(() => IsNextDueDateValid);
            }
        }

        private int _maximumExtensionPercentage;

        /// <summary>
        /// Stored through the base Set helper instead of the hand-written notification used by the
        /// properties above.
        /// </summary>
        public int MaximumExtensionPercentage
        {
            get { return _maximumExtensionPercentage; }
            set { Set(() => MaximumExtensionPercentage, ref _maximumExtensionPercentage, value); }
        }

        private string _vesselId;

        /// <summary>
        /// Also stored through the base Set helper.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
    }
}

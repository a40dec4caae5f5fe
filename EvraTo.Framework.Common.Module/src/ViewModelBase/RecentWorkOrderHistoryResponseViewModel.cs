/*
 * Wraps a RecentWorkOrderHistoryResponse so a view can bind to it. Each entity-backed property
 * reads through to Entity, and its setter writes back only when Entity exists and the value
 * differs, marking the wrapper dirty and raising change notification. The constructor that takes
 * an entity builds the Interval display text and registers a single validation rule, for
 * ReportedMeterReading. Setting ReportedMeterReading also recomputes ReportedCounterReading from
 * the previous readings. The validator checks that reading against the previous and next meter
 * readings and, for the absolute running hours interval type, against a cap per elapsed day. Two
 * lazily created commands navigate to the component and work history screens, passing VesselId as
 * the identifier of the service context.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RecentWorkOrderHistoryResponseViewModel : BaseEntityWrapper<RecentWorkOrderHistoryResponse>
    {
        /// <summary>
        /// Leaves everything uninitialised: Interval stays null and no validation rule is
        /// registered, because OnInitialised runs only from the other constructor.
        /// </summary>
        public RecentWorkOrderHistoryResponseViewModel()
        {
        }

        /// <summary>
        /// The base constructor receives the entity and navigation context first, so Entity is
        /// available by the time OnInitialised reads IntervalValue and IntervalTypeShortCode.
        /// </summary>
        public RecentWorkOrderHistoryResponseViewModel(RecentWorkOrderHistoryResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Display text built once from IntervalValue and IntervalTypeShortCode; it is never
        /// written back to the entity.
        /// </summary>
        private string _interval;
        /// <summary>
        /// Compared in ValidateReportedMeterReadings to decide whether the running-hours cap per
        /// day applies; nothing in this class sets it except the SelectedIntervalTypeId property.
        /// </summary>
        private string _selectedIntervalTypeId;
        /// <summary>
        /// Passed as the Identifier of the UserMenuItem sent with both navigation commands; null
        /// unless VesselId has been set.
        /// </summary>
        private string _vesselId;
        #region Properties       
        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, the setter does
        /// nothing, not even notification. An equal value, compared with object.Equals so two nulls
        /// count as equal, skips the write and the dirty marking.
        /// </summary>
        public string PwhId
        {
            get { return Entity?.PwhId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised outside the change check, so bindings refresh even when an unchanged
                    // value is assigned.
                    RaisePropertyChanged(() => PwhId);
                }
            }
        }
        public string PwoId
        {
            get { return Entity?.PwoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwoId);
                }
            }
        }
        public string PstId
        {
            get { return Entity?.PstId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PstId);
                }
            }
        }
        public string JobTypeId
        {
            get { return Entity?.JobTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        public string JobTypeShortCode
        {
            get { return Entity?.JobTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }
        public string JobTypeDescription
        {
            get { return Entity?.JobTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }
        /// <summary>
        /// Nullable values are boxed for object.Equals, so null against null is treated as
        /// unchanged and no dirty marking happens.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        /// <summary>
        /// End of the span used by the running-hours cap per day in ValidateReportedMeterReadings.
        /// </summary>
        public DateTime? ReportWorkDoneDate
        {
            get { return Entity?.ReportWorkDoneDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportWorkDoneDate, value))
                    {
                        Entity.ReportWorkDoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportWorkDoneDate);
                }
            }
        }
        public string PtrId
        {
            get { return Entity?.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string JobName
        {
            get { return Entity?.JobName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        /// Distinct from _selectedIntervalTypeId, which is what the running-hours validation
        /// actually compares.
        /// </summary>
        public string IntervalTypeId
        {
            get { return Entity?.IntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }
        /// <summary>
        /// Read only by OnInitialised, so changing it after construction does not rebuild Interval.
        /// </summary>
        public int? IntervalValue
        {
            get { return Entity?.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }
        /// <summary>
        /// Like IntervalValue, consulted only when Interval is built in OnInitialised.
        /// </summary>
        public string IntervalTypeShortCode
        {
            get { return Entity?.IntervalTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalTypeShortCode);
                }
            }
        }
        public string IntervalType
        {
            get { return Entity?.IntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }
        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string StatusShortCode
        {
            get { return Entity?.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get { return Entity?.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public string ResponsibilityShortCode
        {
            get { return Entity?.ResponsibilityShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityShortCode, value))
                    {
                        Entity.ResponsibilityShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsibilityShortCode);
                }
            }
        }
        public string Responsibility
        {
            get { return Entity?.Responsibility; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }
        public int? LeftHours
        {
            get { return Entity?.LeftHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LeftHours, value))
                    {
                        Entity.LeftHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LeftHours);
                }
            }
        }
        /// <summary>
        /// Start of the span for the running-hours cap per day; the cap is skipped entirely when
        /// this is null.
        /// </summary>
        public DateTime? PreviousCounterReadingDate
        {
            get { return Entity?.PreviousCounterReadingDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousCounterReadingDate, value))
                    {
                        Entity.PreviousCounterReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousCounterReadingDate);
                }
            }
        }
        /// <summary>
        /// Used as the lower bound in validation and as the subtraction base in
        /// OnReportedMeterReadingChanged. A null value counts as 0 in that subtraction, and
        /// changing it later does not recompute ReportedCounterReading.
        /// </summary>
        public int? PreviousMeterCounterReading
        {
            get { return Entity?.PreviousMeterCounterReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousMeterCounterReading, value))
                    {
                        Entity.PreviousMeterCounterReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousMeterCounterReading);
                }
            }
        }
        /// <summary>
        /// Base to which the meter difference is added. If it is null, lifted addition makes
        /// ReportedCounterReading null whatever the meter reading is.
        /// </summary>
        public int? PreviousCounterReading
        {
            get { return Entity?.PreviousCounterReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousCounterReading, value))
                    {
                        Entity.PreviousCounterReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousCounterReading);
                }
            }
        }
        /// <summary>
        /// Written by OnReportedMeterReadingChanged through this setter, so a derived change is
        /// marked dirty and notified the same way as a direct assignment.
        /// </summary>
        public int? ReportedCounterReading
        {
            get { return Entity?.ReportedCounterReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedCounterReading, value))
                    {
                        Entity.ReportedCounterReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportedCounterReading);
                }
            }
        }
        public DateTime? NextCounterReadingDate
        {
            get { return Entity?.NextCounterReadingDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextCounterReadingDate, value))
                    {
                        Entity.NextCounterReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextCounterReadingDate);
                }
            }
        }
        /// <summary>
        /// Upper bound for ReportedMeterReading in validation; the rules that apply differ
        /// depending on whether this is null.
        /// </summary>
        public int? NextMeterCounterReading
        {
            get { return Entity?.NextMeterCounterReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextMeterCounterReading, value))
                    {
                        Entity.NextMeterCounterReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextMeterCounterReading);
                }
            }
        }
        public int? NextCounterReading
        {
            get { return Entity?.NextCounterReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextCounterReading, value))
                    {
                        Entity.NextCounterReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextCounterReading);
                }
            }
        }
        public string JobIntervalType
        {
            get { return Entity?.JobIntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalType);
                }
            }
        }
        public string CalendarInterval
        {
            get { return Entity?.CalendarInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CalendarInterval, value))
                    {
                        Entity.CalendarInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CalendarInterval);
                }
            }
        }
        public string RunningHoursInterval
        {
            get { return Entity?.RunningHoursInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunningHoursInterval, value))
                    {
                        Entity.RunningHoursInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RunningHoursInterval);
                }
            }
        }
        public string RevolutionsInterval
        {
            get { return Entity?.RevolutionsInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RevolutionsInterval, value))
                    {
                        Entity.RevolutionsInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RevolutionsInterval);
                }
            }
        }
        public string EventsInterval
        {
            get { return Entity?.EventsInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventsInterval, value))
                    {
                        Entity.EventsInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventsInterval);
                }
            }
        }
        public string WorkOrderIndicationTypeId
        {
            get { return Entity?.WorkOrderIndicationTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderIndicationTypeId, value))
                    {
                        Entity.WorkOrderIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderIndicationTypeId);
                }
            }
        }
        /// <summary>
        /// The only property with a side effect beyond the shared pattern: a real change also
        /// recalculates ReportedCounterReading.
        /// </summary>
        public int? ReportedMeterReading
        {
            get { return Entity?.ReportedMeterReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedMeterReading, value))
                    {
                        Entity.ReportedMeterReading = value;
                        AddConditionalIsDirty();
                        // Runs only when the value actually changed, and before this property's
                        // own notification, so ReportedCounterReading is notified first.
                        OnReportedMeterReadingChanged();
                    }

                    RaisePropertyChanged(() => ReportedMeterReading);
                }
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Concatenation turns a null IntervalValue or short code into empty text. For example, 6
        /// and "M" give "6 M", a null value with "M" gives " M", and both null give a single space.
        /// </summary>
        private void OnInitialised()
        {
            _interval = IntervalValue + " " + IntervalTypeShortCode;
            RaisePropertyChanged(() => Interval);
            // Validation is registered only here, so instances made with the parameterless
            // constructor have no rule for ReportedMeterReading.
            CreateValidations();
        }
        /// <summary>
        /// Shifts the stored counter by the same amount the meter moved. For example, previous
        /// meter 1000, reported meter 1150 and previous counter 5000 give 5000 + 150 = 5150. With
        /// the previous meter null and reported 300, the difference is 300.
        /// </summary>
        private void OnReportedMeterReadingChanged()
        {
            var counterReding = (ReportedMeterReading.GetValueOrDefault() - PreviousMeterCounterReading.GetValueOrDefault());
            ReportedCounterReading = PreviousCounterReading + counterReding;
        }
        #endregion
        #region Commands

        /// <summary>
        /// Created on first access of NavigateComponentDetailCommand; it is a public field, so
        /// outside code can also replace it.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        /// <summary>
        /// Lazy creation keeps returning the same command instance on every read. The command has
        /// no CanExecute, so it is always enabled.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        private RelayCommand _viewWorkOrderHistoryDetailCommand;
        /// <summary>
        /// Same lazy pattern as above, bound to NavigateViewWorkOrder.
        /// </summary>
        public RelayCommand ViewWorkOrderHistoryDetailCommand => _viewWorkOrderHistoryDetailCommand ?? (_viewWorkOrderHistoryDetailCommand = new RelayCommand(NavigateViewWorkOrder));
        #endregion Commands
        /// <summary>
        /// Hands the validator to the base class keyed by the ReportedMeterReading property; when
        /// it runs is decided there.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ReportedMeterReading, ValidateReportedMeterReadings);
        }

        /// <summary>
        /// Checks the rules in order and returns the first message that applies, or string.Empty
        /// when none does. Comparisons with a null operand are false in C#, so a rule whose bound
        /// is null never triggers.
        /// </summary>
        private string ValidateReportedMeterReadings()
        {
            // A blank reading fails before any range check, so the later rules can assume
            // ReportedMeterReading has a value.
            if (ReportedMeterReading is null)
            {
                return "Meter reading cannot be blank.";
            }

            // Both bounds are known, so the range is inclusive at each end. With previous 1000 and
            // next 2000, 999 and 2001 fail, while 1000 and 2000 pass.
            if (NextMeterCounterReading != null && PreviousMeterCounterReading != null && ((ReportedMeterReading < PreviousMeterCounterReading) || (ReportedMeterReading > NextMeterCounterReading)))
            {
                return $"Counter Reading should be between {PreviousMeterCounterReading} and  {NextMeterCounterReading}.";
            }

            // Only the lower bound applies when no next reading exists, and it is skipped when the
            // previous reading is 0. A null previous also passes here, because the comparison with
            // null is false.
            if (NextMeterCounterReading == null && (PreviousMeterCounterReading != 0) && (ReportedMeterReading < PreviousMeterCounterReading))
            {
                return $"Counter Reading should be greater than {PreviousMeterCounterReading}.";
            }

            // Only the upper bound applies when no previous reading exists. A null next passes
            // here too, and a next of exactly 0 skips the rule. The null previous reading prints
            // as empty text in the message.
            if ((NextMeterCounterReading != 0) && (PreviousMeterCounterReading == null) && (ReportedMeterReading > NextMeterCounterReading))
            {
                return $"Counter Reading should be between {PreviousMeterCounterReading} and  {NextMeterCounterReading}.";
            }

            // The cap per day applies only when the selected interval type key matches
            // AbsoluteRunningHours and every value it needs is present. Otherwise a reading that
            // survives the range rules is accepted.
            if (_selectedIntervalTypeId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.AbsoluteRunningHours) && PreviousMeterCounterReading != null && ReportedMeterReading != null && ReportWorkDoneDate != null && PreviousCounterReadingDate != null)
            {
                // Meter increase since the previous reading; a decrease gives a negative value
                // that is always within the cap.
                var reportReading = ReportedMeterReading - PreviousMeterCounterReading;
                // Allows at most 25 per whole elapsed day. For example, with previous 1000 on the
                // 1st and work done on the 5th (4 days), the limit is 100, so 1100 passes and 1101
                // fails. TimeSpan.Days truncates, so a same-day report allows 0 and any increase
                // fails. PreviousCounterReadingDate is checked for null above, so .Value does
                // not throw.
                if (reportReading > 25 * (ReportWorkDoneDate - PreviousCounterReadingDate).Value.Days)
                {
                    return "Invalid counter reading.";
                }
            }

            // Reached when no rule failed.
            return string.Empty;
        }


        /// <summary>
        /// Opens the component add/edit screen with this wrapper's ID and the component's PtrId.
        /// The vessel is carried in the UserMenuItem Identifier, which is null if VesselId was
        /// never set.
        /// </summary>
        void NavigateComponentDetail()
        {
            var serviceContext = new UserMenuItem() { Identifier = _vesselId };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, PtrId, null, serviceContext);
        }

        /// <summary>
        /// Opens the work history detail for this record, forwarding the current navigation context
        /// along with the PwoId, PwhId, PstId and PtrId taken from the entity.
        /// </summary>
        void NavigateViewWorkOrder()
        {
            var serviceContext = new UserMenuItem() { Identifier = _vesselId };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, serviceContext, PwoId, PwhId, PstId, PtrId);
        }

        /// <summary>
        /// Display-only value kept in the wrapper. The setter always raises notification and never
        /// marks the wrapper dirty.
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        /// <summary>
        /// MvvmLight's Set stores the value and raises notification only when it differs; the
        /// validator reads the backing field directly.
        /// </summary>
        public string SelectedIntervalTypeId
        {
            get { return _selectedIntervalTypeId; }
            set { Set(() => SelectedIntervalTypeId, ref _selectedIntervalTypeId, value); }
        }

        /// <summary>
        /// Read by both navigation commands at the moment they run, so it must be set before either
        /// command executes for the vessel to be passed on.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
    }
}

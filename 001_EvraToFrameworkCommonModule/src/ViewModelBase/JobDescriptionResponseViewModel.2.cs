using System;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a JobDescriptionResponse for the screen. The interval display values (Calendar, the
    /// type flags, the counters and MaxIntervalValue) are derived once from
    /// Entity.JobIntervalValues when the wrapper is built. They are never written back to the
    /// entity.
    /// </summary>
    public class JobDescriptionResponseViewModel : BaseEntityWrapper<JobDescriptionResponse>
    {
        /// <summary>
        /// These are public delegate fields, so assigning with = replaces any earlier handler;
        /// subscribe with +=. Cleanup clears both.
        /// </summary>
        public Action SelectionChanged;
        public Action ExternalChanges;

        private string _calendar;
        private string _calendarType;
        private string _calendarTypeId;
        private int _maxIntervalValue;
        private bool _isCalendar;
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        private int? _runningHoursForm;
        private int? _runningHoursTo;
        private int? _revolution;
        private int? _events;
        private bool _isSelected;
        private bool _isJobSelectable;
        private bool _isSelectedToAdd;

        public JobDescriptionResponseViewModel(JobDescriptionResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public JobDescriptionResponseViewModel(JobDescriptionResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty,true)
        {
            OnInitialised();
        }

        public JobDescriptionResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public JobDescriptionResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new JobDescriptionResponse(), context, true, isStartMarkingDirty,true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so every interval field keeps its default value.
        /// </summary>
        public JobDescriptionResponseViewModel()
        {
        }

        #region ViewModel Code
        /// <summary>
        /// Called only by the constructors that take or create an entity. Flags are only ever set
        /// to true here. When several items share an interval type, the last one wins.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null && Entity.JobIntervalValues != null && Entity.JobIntervalValues.Any())
            {
                foreach (var item in Entity.JobIntervalValues)
                {
                    // The calendar checks and the counter checks are two separate chains, so each
                    // item is tested against both.
                    if (item.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month))
                    {
                        Calendar = item.IntervalValue.HasValue ? item.IntervalValue + " month(s)" : null;
                        if (item.IntervalValue != null)
                        {
                            // Integer arithmetic drops the fraction: 6 months gives 6 * 30 / 10 =
                            // 18.
                            MaxIntervalValue = item.IntervalValue.Value * 30 / 10;
                        }
                        CalendarType = EnumsHelper.GetDescription(CalendarIntervalTypes.Month);
                        CalendarTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month);
                        IsCalendar = true;
                    }
                    else if (item.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week))
                    {
                        if (item.IntervalValue != null)
                        {
                          // 4 weeks gives 4 * 7 / 10 = 2, and 1 week gives 0, since the fraction
                          // is dropped.
                          MaxIntervalValue = item.IntervalValue.Value * 7 / 10;
                        }
                        Calendar = item.IntervalValue.HasValue ? item.IntervalValue + " week(s)" : null;
                        CalendarType = EnumsHelper.GetDescription(CalendarIntervalTypes.Week);
                        CalendarTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week);
                        IsCalendar = true;
                    }
                    if (item.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))
                    {
                        IsRunningHours = true;
                        RunningHoursForm = item.IntervalValue;
                        // Only running hours carry an upper bound; ToIntervalValue is ignored for
                        // every other type.
                        RunningHoursTo = item.ToIntervalValue;
                    }
                    else if (item.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))
                    {
                        IsRevolution = true;
                        Revolution = item.IntervalValue;
                    }
                    else if (item.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events))
                    {
                        IsEvents = true;
                        Events = item.IntervalValue;

                    }

                }
            }
            // Empty text is skipped. Text that already begins with the doctype is left as is.
            // StartsWith here is case- and culture-sensitive.
            if (!string.IsNullOrWhiteSpace(JobDescription) && !JobDescription.StartsWith("<!DOCTYPE html"))
            {
                // Writes the entity field directly rather than going through the JobDescription
                // property. As a result, this conversion neither marks the wrapper dirty nor
                // raises PropertyChanged.
                Entity.JobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(Entity.JobDescription);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Rule for every entity-backed setter below: with a null Entity the assignment does
        /// nothing. Dirty is marked only when the value differs, but PropertyChanged is raised on
        /// every assignment.
        /// </summary>
        public string JobId
        {
            get { return Entity?.JobId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobId);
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

        public string JobDescriptionId
        {
            get { return Entity?.JobDescriptionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescriptionId, value))
                    {
                        Entity.JobDescriptionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescriptionId);
                }
            }
        }

        public string JobDescription
        {
            get { return Entity?.JobDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        public string JobType
        {
            get { return Entity?.JobType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        public string JobGuidelineTemplateId
        {
            get { return Entity?.JobGuidelineTemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGuidelineTemplateId, value))
                    {
                        Entity.JobGuidelineTemplateId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobGuidelineTemplateId);
                }
            }
        }

        public string JobGuidelineTemplateText
        {
            get { return Entity?.JobGuidelineTemplateText; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGuidelineTemplateText, value))
                    {
                        Entity.JobGuidelineTemplateText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobGuidelineTemplateText);
                }
            }
        }

        public string JobIntervalTypeId
        {
            get { return Entity?.JobIntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalTypeId);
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

        public bool? ApproverRequired
        {
            get { return Entity?.ApproverRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRequired, value))
                    {
                        Entity.ApproverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverRequired);
                }
            }
        }
        
        public bool? IsCritical
        {
            get { return Entity?.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        


        /// <summary>
        /// Display-only state kept in fields rather than on the entity, so changing it never marks
        /// the wrapper dirty.
        /// </summary>
        public string Calendar
        {
            get { return _calendar; }
            set { Set(() => Calendar, ref _calendar, value); }
        }

        public string CalendarType
        {
            get { return _calendarType; }
            set { Set(() => CalendarType, ref _calendarType, value); }
        }

        public string CalendarTypeId
        {
            get { return _calendarTypeId; }
            set { Set(() => CalendarTypeId, ref _calendarTypeId, value); }
        }

        public int MaxIntervalValue
        {
            get { return _maxIntervalValue; }
            set { Set(() => MaxIntervalValue, ref _maxIntervalValue, value); }
        }

        public bool IsCalendar
        {
            get { return _isCalendar; }
            set { Set(() => IsCalendar, ref _isCalendar, value); }
        }

        public bool IsRunningHours
        {
            get { return _isRunningHours; }
            set { Set(() => IsRunningHours, ref _isRunningHours, value); }
        }

        public bool IsRevolution
        {
            get { return _isRevolution; }
            set { Set(() => IsRevolution, ref _isRevolution, value); }
        }

        public bool IsEvents
        {
            get { return _isEvents; }
            set { Set(() => IsEvents, ref _isEvents, value); }
        }

        public int? RunningHoursForm
        {
            get { return _runningHoursForm; }
            set { Set(() => RunningHoursForm, ref _runningHoursForm, value); }
        }

        public int? RunningHoursTo
        {
            get { return _runningHoursTo; }
            set { Set(() => RunningHoursTo, ref _runningHoursTo, value); }
        }

        public int? Revolution
        {
            get { return _revolution; }
            set { Set(() => Revolution, ref _revolution, value); }
        }

        public int? Events
        {
            get { return _events; }
            set { Set(() => Events, ref _events, value); }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {

                // SelectionChanged fires only on a real change, because Set returns false for an
                // equal value.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseSelectionChanged();
                }
            }
        }
        public bool IsJobSelectable
        {
            get { return _isJobSelectable; }
            set
            {
                Set(() => IsJobSelectable, ref _isJobSelectable, value);
            }
        }
        public bool IsSelectedToAdd
        {
            get { return _isSelectedToAdd; }
            set
            {
                // The same rule applies to ExternalChanges: re-assigning the current value raises
                // nothing.
                if (Set(() => IsSelectedToAdd, ref _isSelectedToAdd, value))
                {
                    RaiseExternalChanges();
                }
            }
        }
        #endregion

        #region Custom Methods
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Drops the handlers before base cleanup so this wrapper no longer holds references to its
        /// subscribers.
        /// </summary>
        public override void Cleanup()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }

            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.PMSBuilder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    /// <summary>
    /// The 'ViewModelBase' class
    /// </summary>
    public class OfficeJobsOnSystemAreaResponseViewModel : BaseEntityWrapper<OfficeJobsOnSystemAreaResponse>
    {

        #region Properties

        #region JobId

        /// <summary>
        /// Setup accessor for jobId.
        /// </summary>
        public System.String JobId
        {
            // Reads yield null while no entity is wrapped, and the setter ignores writes then
            // without raising anything. The Changing hook can rewrite the value by ref before it
            // is compared. Only a real change by object.Equals reaches the entity,
            // AddConditionalIsDirty and the Changed hook. PropertyChanged is raised even when
            // nothing changed, so bound controls re-read a value the hook may have altered. Every
            // entity-backed property below follows this same pattern.
            get { return Entity == null ? null : Entity.JobId; }
            set
            {
                if (Entity != null)
                {
                    OnJobIdChanging(ref value);

                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                        OnJobIdChanged();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        #endregion

        #region JobName

        /// <summary>
        /// Setup accessor for jobName.
        /// </summary>
        public System.String JobName
        {
            get { return Entity == null ? null : Entity.JobName; }
            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);

                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        #endregion

        #region JobType

        /// <summary>
        /// Setup accessor for jobType.
        /// </summary>
        public System.String JobType
        {
            get { return Entity == null ? null : Entity.JobType; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeChanging(ref value);

                    if (!object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        #endregion

        #region JobIntervalType

        /// <summary>
        /// Setup accessor for jobIntervalType.
        /// </summary>
        public System.String JobIntervalType
        {
            get { return Entity == null ? null : Entity.JobIntervalType; }
            set
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeChanging(ref value);

                    if (!object.Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                        OnJobIntervalTypeChanged();
                    }
                    RaisePropertyChanged(() => JobIntervalType);
                }
            }
        }

        #endregion

        #region SystemArea

        /// <summary>
        /// Setup accessor for systemArea.
        /// </summary>
        public System.String SystemArea
        {
            get { return Entity == null ? null : Entity.SystemArea; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaChanging(ref value);

                    if (!object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        #endregion

        #region SystemAreaId

        /// <summary>
        /// Setup accessor for systemAreaId.
        /// </summary>
        public System.String SystemAreaId
        {
            get { return Entity == null ? null : Entity.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);

                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        #endregion

        #region JobCode

        /// <summary>
        /// Setup accessor for jobCode.
        /// </summary>
        public System.String JobCode
        {
            get { return Entity == null ? null : Entity.JobCode; }
            set
            {
                if (Entity != null)
                {
                    OnJobCodeChanging(ref value);

                    if (!object.Equals(Entity.JobCode, value))
                    {
                        Entity.JobCode = value;
                        AddConditionalIsDirty();
                        OnJobCodeChanged();
                    }
                    RaisePropertyChanged(() => JobCode);
                }
            }
        }

        #endregion

        #region CalendarBasedCounter

        /// <summary>
        /// Setup accessor for calendarBasedCounter.
        /// </summary>
        public System.String CalendarBasedCounter
        {
            // When isCalendarRange is true, OnInitialised replaces this with the range text with
            // the type appended, not the raw counter. Code that reads it back must allow for
            // either form.
            get { return Entity == null ? null : Entity.CalendarBasedCounter; }
            set
            {
                if (Entity != null)
                {
                    OnCalendarBasedCounterChanging(ref value);

                    if (!object.Equals(Entity.CalendarBasedCounter, value))
                    {
                        Entity.CalendarBasedCounter = value;
                        AddConditionalIsDirty();
                        OnCalendarBasedCounterChanged();
                    }
                    RaisePropertyChanged(() => CalendarBasedCounter);
                }
            }
        }

        #endregion

        #region CalenderType

        /// <summary>
        /// Setup accessor for calenderType.
        /// </summary>
        public System.String CalenderType
        {
            get { return Entity == null ? null : Entity.CalenderType; }
            set
            {
                if (Entity != null)
                {
                    OnCalenderTypeChanging(ref value);

                    if (!object.Equals(Entity.CalenderType, value))
                    {
                        Entity.CalenderType = value;
                        AddConditionalIsDirty();
                        OnCalenderTypeChanged();
                    }
                    RaisePropertyChanged(() => CalenderType);
                }
            }
        }

        #endregion

        #region RunningHoursCounter

        /// <summary>
        /// Setup accessor for runningHoursCounter.
        /// </summary>
        public System.String RunningHoursCounter
        {
            get { return Entity == null ? null : Entity.RunningHoursCounter; }
            set
            {
                if (Entity != null)
                {
                    OnRunningHoursCounterChanging(ref value);

                    if (!object.Equals(Entity.RunningHoursCounter, value))
                    {
                        Entity.RunningHoursCounter = value;
                        AddConditionalIsDirty();
                        OnRunningHoursCounterChanged();
                    }
                    RaisePropertyChanged(() => RunningHoursCounter);
                }
            }
        }

        #endregion

        #region RevolutionCounter

        /// <summary>
        /// Setup accessor for revolutionCounter.
        /// </summary>
        public System.String RevolutionCounter
        {
            get { return Entity == null ? null : Entity.RevolutionCounter; }
            set
            {
                if (Entity != null)
                {
                    OnRevolutionCounterChanging(ref value);

                    if (!object.Equals(Entity.RevolutionCounter, value))
                    {
                        Entity.RevolutionCounter = value;
                        AddConditionalIsDirty();
                        OnRevolutionCounterChanged();
                    }
                    RaisePropertyChanged(() => RevolutionCounter);
                }
            }
        }

        #endregion

        #region EventCounter

        /// <summary>
        /// Setup accessor for eventCounter.
        /// </summary>
        public System.String EventCounter
        {
            get { return Entity == null ? null : Entity.EventCounter; }
            set
            {
                if (Entity != null)
                {
                    OnEventCounterChanging(ref value);

                    if (!object.Equals(Entity.EventCounter, value))
                    {
                        Entity.EventCounter = value;
                        AddConditionalIsDirty();
                        OnEventCounterChanged();
                    }
                    RaisePropertyChanged(() => EventCounter);
                }
            }
        }

        #endregion

        #region IsCritical

        /// <summary>
        /// Setup accessor for isCritical.
        /// </summary>
        public System.Nullable<System.Boolean> IsCritical
        {
            // The value is nullable, so object.Equals treats null and false as different. Clearing
            // a false flag to null counts as a change and calls AddConditionalIsDirty.
            get { return Entity == null ? (System.Nullable<System.Boolean>)null : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);

                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        #endregion

        #region MappedComponentCount

        /// <summary>
        /// Setup accessor for MappedComponentCount.
        /// </summary>
        public System.Nullable<System.Int32> MappedComponentCount
        {
            // This is null when no entity is wrapped or no count is set. OnInitialised treats null
            // the same as zero or one.
            get { return Entity == null ? (System.Nullable<System.Int32>)null : Entity.MappedComponentCount; }
            set
            {
                if (Entity != null)
                {
                    OnMappedComponentCountChanging(ref value);

                    if (!object.Equals(Entity.MappedComponentCount, value))
                    {
                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                        OnMappedComponentCountChanged();
                    }
                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }

        #endregion

        #region IndicationTypeId

        /// <summary>
        /// Setup accessor for indicationTypeId.
        /// </summary>
        public System.String IndicationTypeId
        {
            get { return Entity == null ? null : Entity.IndicationTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnIndicationTypeIdChanging(ref value);

                    if (!object.Equals(Entity.IndicationTypeId, value))
                    {
                        Entity.IndicationTypeId = value;
                        AddConditionalIsDirty();
                        OnIndicationTypeIdChanged();
                    }
                    RaisePropertyChanged(() => IndicationTypeId);
                }
            }
        }

        #endregion

        #region IndicationType

        /// <summary>
        /// Setup accessor for indicationType.
        /// </summary>
        public System.String IndicationType
        {
            get { return Entity == null ? null : Entity.IndicationType; }
            set
            {
                if (Entity != null)
                {
                    OnIndicationTypeChanging(ref value);

                    if (!object.Equals(Entity.IndicationType, value))
                    {
                        Entity.IndicationType = value;
                        AddConditionalIsDirty();
                        OnIndicationTypeChanged();
                    }
                    RaisePropertyChanged(() => IndicationType);
                }
            }
        }

        #endregion

        #region JsaRequired

        /// <summary>
        /// Setup accessor for jsaRequired.
        /// </summary>
        public System.Boolean JsaRequired
        {
            // The value is not nullable, so with no entity the getter reports false. A binding
            // cannot tell a missing entity from an unset flag.
            get { return Entity == null ? false : Entity.JsaRequired; }
            set
            {
                if (Entity != null)
                {
                    OnJsaRequiredChanging(ref value);

                    if (!object.Equals(Entity.JsaRequired, value))
                    {
                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                        OnJsaRequiredChanged();
                    }
                    RaisePropertyChanged(() => JsaRequired);
                }
            }
        }

        #endregion

        #region JsaPermit

        /// <summary>
        /// Setup accessor for jsaPermit.
        /// </summary>
        public System.Boolean JsaPermit
        {
            get { return Entity == null ? false : Entity.JsaPermit; }
            set
            {
                if (Entity != null)
                {
                    OnJsaPermitChanging(ref value);

                    if (!object.Equals(Entity.JsaPermit, value))
                    {
                        Entity.JsaPermit = value;
                        AddConditionalIsDirty();
                        OnJsaPermitChanged();
                    }
                    RaisePropertyChanged(() => JsaPermit);
                }
            }
        }

        #endregion

        #region CalendarToRangeValue

        /// <summary>
        /// Setup accessor for CalendarToRangeValue.
        /// </summary>
        public System.String CalendarToRangeValue
        {
            // This is read only during initialisation, where it is spliced into
            // CalendarBasedCounter for a calendar range. Changing it later does not rebuild that
            // text.
            get { return Entity == null ? null : Entity.CalendarToRangeValue; }
            set
            {
                if (Entity != null)
                {
                    OnCalendarToRangeValueChanging(ref value);

                    if (!object.Equals(Entity.CalendarToRangeValue, value))
                    {
                        Entity.CalendarToRangeValue = value;
                        AddConditionalIsDirty();
                        OnCalendarToRangeValueChanged();
                    }
                    RaisePropertyChanged(() => CalendarToRangeValue);
                }
            }
        }

        #endregion

        #region RunningHrsToRangeValue

        /// <summary>
        /// Setup accessor for RunningHrsToRangeValue.
        /// </summary>
        public System.String RunningHrsToRangeValue
        {
            get { return Entity == null ? null : Entity.RunningHrsToRangeValue; }
            set
            {
                if (Entity != null)
                {
                    OnRunningHrsToRangeValueChanging(ref value);

                    if (!object.Equals(Entity.RunningHrsToRangeValue, value))
                    {
                        Entity.RunningHrsToRangeValue = value;
                        AddConditionalIsDirty();
                        OnRunningHrsToRangeValueChanged();
                    }
                    RaisePropertyChanged(() => RunningHrsToRangeValue);
                }
            }
        }

        #endregion

        #region JobIntervalTypeId

        /// <summary>
        /// Setup accessor for JobIntervalTypeId.
        /// </summary>
        public System.String JobIntervalTypeId
        {
            get { return Entity == null ? null : Entity.JobIntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeIdChanging(ref value);

                    if (!object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                        OnJobIntervalTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        #endregion

        #region JobClassId

        /// <summary>
        /// Setup accessor for JobClassId.
        /// </summary>
        public System.String JobClassId
        {
            get { return Entity == null ? null : Entity.JobClassId; }
            set
            {
                if (Entity != null)
                {
                    OnJobClassIdChanging(ref value);

                    if (!object.Equals(Entity.JobClassId, value))
                    {
                        Entity.JobClassId = value;
                        AddConditionalIsDirty();
                        OnJobClassIdChanged();
                    }
                    RaisePropertyChanged(() => JobClassId);
                }
            }
        }

        #endregion

        #region ScheduleBasedOnName

        /// <summary>
        /// Setup accessor for ScheduleBasedOnName.
        /// </summary>
        public System.String ScheduleBasedOnName
        {
            get { return Entity == null ? null : Entity.ScheduleBasedOnName; }
            set
            {
                if (Entity != null)
                {
                    OnScheduleBasedOnNameChanging(ref value);

                    if (!object.Equals(Entity.ScheduleBasedOnName, value))
                    {
                        Entity.ScheduleBasedOnName = value;
                        AddConditionalIsDirty();
                        OnScheduleBasedOnNameChanged();
                    }
                    RaisePropertyChanged(() => ScheduleBasedOnName);
                }
            }
        }

        #endregion

        #region ScheduleBasedOnId

        /// <summary>
        /// Setup accessor for ScheduleBasedOnId.
        /// </summary>
        public System.String ScheduleBasedOnId
        {
            get { return Entity == null ? null : Entity.ScheduleBasedOnId; }
            set
            {
                if (Entity != null)
                {
                    OnScheduleBasedOnIdChanging(ref value);

                    if (!object.Equals(Entity.ScheduleBasedOnId, value))
                    {
                        Entity.ScheduleBasedOnId = value;
                        AddConditionalIsDirty();
                        OnScheduleBasedOnIdChanged();
                    }
                    RaisePropertyChanged(() => ScheduleBasedOnId);
                }
            }
        }

        #endregion

        #region IsMappedComponents

        /// <summary>
        /// This is held on the view model only, not on the entity, so it is not dirty-tracked. Set
        /// raises PropertyChanged only when the value actually changes.
        /// </summary>
        bool _isMappedComponents = false;
        public bool IsMappedComponents
        {
            get => _isMappedComponents;
            set => Set(() => IsMappedComponents, ref _isMappedComponents, value);
        }

        #endregion

        #region CalendarCounterValue

        /// <summary>
        /// Display-only text kept apart from the entity. It starts empty and is not dirty-tracked.
        /// Edits to CalendarBasedCounter or CalenderType after construction do not refresh it.
        /// </summary>
        string _calendarCounterValue = string.Empty;
        public string CalendarCounterValue
        {
            get => _calendarCounterValue;
            set => Set(() => CalendarCounterValue, ref _calendarCounterValue, value);
        }

        #endregion

        #region isCalendarRange

        bool _isCalendarRange = false;
        /// <summary>
        /// Bound views get no change notification for this flag. It is fixed once OnInitialised has
        /// run.
        /// </summary>
        public bool isCalendarRange
        {
            get => _isCalendarRange;
        }

        #endregion


        #endregion

        #region  Constructors
        /// <summary>
        /// The public constructor for wrapping an instance of the 'EvraTo.Framework.Common.Model.PMSBuilder.OfficeJobsOnSystemAreaResponse' class
        /// </summary>
        public OfficeJobsOnSystemAreaResponseViewModel(EvraTo.Framework.Common.Model.PMSBuilder.OfficeJobsOnSystemAreaResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The public constructor for wrapping an instance of the 'EvraTo.Framework.Common.Model.PMSBuilder.OfficeJobsOnSystemAreaResponse' class
        /// </summary>
        public OfficeJobsOnSystemAreaResponseViewModel(EvraTo.Framework.Common.Model.PMSBuilder.OfficeJobsOnSystemAreaResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The wrapping path skips OnCreated. OnInitialised runs on both paths.
            OnInitialised();
        }

        /// <summary>
        /// The public constructor for creating a new instance of the 'EvraTo.Framework.Common.Model.PMSBuilder.OfficeJobsOnSystemAreaResponse' class
        /// </summary>
        public OfficeJobsOnSystemAreaResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The public constructor for creating a new instance of the 'EvraTo.Framework.Common.Model.PMSBuilder.OfficeJobsOnSystemAreaResponse' class
        /// </summary>
        public OfficeJobsOnSystemAreaResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.PMSBuilder.OfficeJobsOnSystemAreaResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it fills on the new entity is seen
            // by the derived values.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This skips the base wiring and OnInitialised. IsMappedComponents, CalendarCounterValue
        /// and isCalendarRange therefore keep their field defaults of false, empty and false.
        /// </summary>
        public OfficeJobsOnSystemAreaResponseViewModel()
        {

        }
        #endregion



        #region Event Implementations

        /// <summary>
        /// These hooks are empty. Each setter calls its Changing hook before the equality check,
        /// and its Changed hook only after the entity has been updated.
        /// </summary>
        public void OnJobIdChanging(ref System.String value) { }
        public void OnJobIdChanged() { }
        public void OnJobNameChanging(ref System.String value) { }
        public void OnJobNameChanged() { }
        public void OnJobTypeChanging(ref System.String value) { }
        public void OnJobTypeChanged() { }
        public void OnJobIntervalTypeChanging(ref System.String value) { }
        public void OnJobIntervalTypeChanged() { }
        public void OnSystemAreaChanging(ref System.String value) { }
        public void OnSystemAreaChanged() { }
        public void OnSystemAreaIdChanging(ref System.String value) { }
        public void OnSystemAreaIdChanged() { }
        public void OnJobCodeChanging(ref System.String value) { }
        public void OnJobCodeChanged() { }
        public void OnCalendarBasedCounterChanging(ref System.String value) { }
        public void OnCalendarBasedCounterChanged() { }
        public void OnCalenderTypeChanging(ref System.String value) { }
        public void OnCalenderTypeChanged() { }
        public void OnRunningHoursCounterChanging(ref System.String value) { }
        public void OnRunningHoursCounterChanged() { }
        public void OnRevolutionCounterChanging(ref System.String value) { }
        public void OnRevolutionCounterChanged() { }
        public void OnEventCounterChanging(ref System.String value) { }
        public void OnEventCounterChanged() { }
        public void OnIsCriticalChanging(ref System.Nullable<System.Boolean> value) { }
        public void OnIsCriticalChanged() { }
        public void OnMappedComponentCountChanging(ref System.Nullable<System.Int32> value) { }
        public void OnMappedComponentCountChanged() { }
        public void OnIndicationTypeIdChanging(ref System.String value) { }
        public void OnIndicationTypeIdChanged() { }
        public void OnIndicationTypeChanging(ref System.String value) { }
        public void OnIndicationTypeChanged() { }
        public void OnJsaRequiredChanging(ref System.Boolean value) { }
        public void OnJsaRequiredChanged() { }
        public void OnJsaPermitChanging(ref System.Boolean value) { }
        public void OnJsaPermitChanged() { }
        public void OnCalendarToRangeValueChanging(ref System.String value) { }
        public void OnCalendarToRangeValueChanged() { }
        public void OnRunningHrsToRangeValueChanging(ref System.String value) { }
        public void OnRunningHrsToRangeValueChanged() { }
        public void OnJobIntervalTypeIdChanging(ref System.String value) { }
        public void OnJobIntervalTypeIdChanged() { }
        public void OnJobClassIdChanging(ref System.String value) { }
        public void OnJobClassIdChanged() { }
        public void OnScheduleBasedOnNameChanging(ref System.String value) { }
        public void OnScheduleBasedOnNameChanged() { }
        public void OnScheduleBasedOnIdChanging(ref System.String value) { }
        public void OnScheduleBasedOnIdChanged() { }

        #endregion



        #region Helper Methods
        /// <summary>
        /// Derives the display-only values from the wrapped entity. It must run after the base
        /// constructor has taken the entity, because every property read below returns null while
        /// no entity is wrapped.
        /// </summary>
        void OnInitialised()
        {
            // The lifted comparison is false for null, so a null, zero or single mapped count
            // leaves the flag false. Nothing here sets it back to false; it can only turn it on.
            if (MappedComponentCount > 1)
            {
                IsMappedComponents = true;
            }
            // This is built before the range rewrite below, so it always holds the plain form,
            // never the range. For example, "6" and "Months" give "6 Months". A null part
            // concatenates as empty, so if both are null the value is a single space.
            CalendarCounterValue = CalendarBasedCounter + " " + CalenderType;
            // The property has only a getter, so the flag is written straight to its field. It is
            // worked out once here and is not recomputed if JobIntervalTypeId changes later. The
            // compare is plain string equality, so a null JobIntervalTypeId gives false unless the
            // key is null too.
            _isCalendarRange = (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRunningHourRange));
            if (isCalendarRange)
            {
                // This goes through the CalendarBasedCounter setter, so the entity value is
                // replaced, AddConditionalIsDirty runs as it would for a user edit, and
                // PropertyChanged is raised. Example: counter "6", to-range "12" and type "Months"
                // give "6-12 Months". The result already holds the type, so this must run only
                // once per instance. A second pass would give "6-12 Months-12 Months".
                CalendarBasedCounter = CalendarBasedCounter + "-" + CalendarToRangeValue + " " + CalenderType;
            }
        }
        #endregion

        /// <summary>
        /// Runs only when a new entity is created here, before OnInitialised. It currently does
        /// nothing.
        /// </summary>
        void OnCreated()
        {
        }
       
    }
}

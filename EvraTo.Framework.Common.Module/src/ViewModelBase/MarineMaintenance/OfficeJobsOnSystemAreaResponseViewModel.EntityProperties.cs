/*
 * Wraps one office job attached to a system area so the maintenance screens can bind to it. Almost
 * every property forwards to the wrapped contract through the same steps: changing hook, equality
 * test, store, AddConditionalIsDirty, changed hook, then a PropertyChanged notification.
 * IsMappedComponents, CalendarCounterValue and isCalendarRange sit in fields on the view model
 * instead, and never pass through the contract, the hooks or the dirty check. The constructors
 * either wrap a supplied contract or create a new one, and then call OnInitialised.
 */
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
    public partial class OfficeJobsOnSystemAreaResponseViewModel : BaseEntityWrapper<OfficeJobsOnSystemAreaResponse>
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
            // A write made while no entity is wrapped is not kept anywhere, so attaching an entity
            // afterwards does not bring it back.
            set
            {
                if (Entity != null)
                {
                    // Runs on every assignment, repeats included, so a hook here also sees values
                    // that will turn out to be no-ops.
                    OnJobIdChanging(ref value);

                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        // Called before the Changed hook, so whatever AddConditionalIsDirty
                        // records is already in place when that hook runs.
                        AddConditionalIsDirty();
                        OnJobIdChanged();
                    }
                    // The expression names the property, so the notification carries JobId and
                    // bound controls read this getter again.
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

                    // Example: with "Overhaul" stored, assigning null is unequal, so null is
                    // stored and the dirty check runs; assigning "Overhaul" while it is already
                    // stored only sends the notification.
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

                    // object.Equals compares strings by value with ordinal, case-sensitive rules,
                    // so changing "Routine" to "routine" counts as a change and runs the dirty
                    // check.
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

                    // The interval type text and JobIntervalTypeId are separate contract fields;
                    // setting one leaves the other as it was, so they can disagree until both have
                    // been assigned.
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

                    // The area id is stored apart from SystemArea; changing the id neither clears
                    // nor refreshes the area name.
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

                    // An empty string and null are different values here: clearing a code from
                    // null to "" stores the empty string and runs the dirty check.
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

                    // Counters are kept as strings with no parsing, so "08" and "8" compare
                    // unequal, and switching between them stores the new text and runs the dirty
                    // check.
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

                    // No numeric or range check happens here; any text, including an empty string
                    // or a negative figure, is stored as given.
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
        #endregion
        #region MappedComponentCount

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
                    // If the hook rewrites the value to the id already stored, the equality test
                    // finds them equal and the assignment reduces to the notification alone.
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
            // While no entity is wrapped, assigning true is dropped and the getter still returns
            // false.
            set
            {
                if (Entity != null)
                {
                    OnJsaRequiredChanging(ref value);

                    // Both flags are boxed for object.Equals; true against true is equal, so only
                    // a flip between true and false reaches the entity, the dirty check and the
                    // Changed hook.
                    if (!object.Equals(Entity.JsaRequired, value))
                    {
                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                        OnJsaRequiredChanged();
                    }
                    // Sent even when the flag did not change, so a checkbox bound to it reads the
                    // value again after every assignment.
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

                    // The permit flag is stored apart from JsaRequired and nothing here ties them
                    // together, so JsaPermit can be true while JsaRequired is false.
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
                        // Stored as its own text next to RunningHoursCounter; setting the range
                        // value leaves the running-hours counter untouched.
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

                    // The schedule basis id and ScheduleBasedOnName are stored independently, like
                    // the other name and id pairs here; setting one neither looks up nor changes
                    // the other.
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
        /// Backed by a view-model field, not the contract, so a value set here is not written into
        /// the contract.
        /// </summary>
        public bool IsMappedComponents
        {
            get => _isMappedComponents;
            // The value goes to Set; unlike the entity-backed setters there is no Changing or
            // Changed hook and no AddConditionalIsDirty call, so toggling it leaves the dirty
            // state alone.
            set => Set(() => IsMappedComponents, ref _isMappedComponents, value);
        }

        #endregion
        #region CalendarCounterValue
        /// <summary>
        /// Also field-backed: nothing in this class copies it into the contract, and assigning it
        /// neither runs hooks nor calls AddConditionalIsDirty.
        /// </summary>
        public string CalendarCounterValue
        {
            get => _calendarCounterValue;
            set => Set(() => CalendarCounterValue, ref _calendarCounterValue, value);
        }

        #endregion
        #region isCalendarRange
        /// <summary>
        /// Bound views get no change notification for this flag. It is fixed once OnInitialised has
        /// run.
        /// </summary>
        public bool isCalendarRange
        {
            // Getter only, so outside callers cannot change it; only code inside the class that
            // writes _isCalendarRange can.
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
            // Runs after the base constructor and OnCreated, so any values worked out here see the
            // new contract as OnCreated left it.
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
        /// <summary>
        /// The Changed hooks do nothing now; logic added to one would run only for a differing
        /// value, never for a repeated one.
        /// </summary>
        public void OnJobIdChanged() { }
        /// <summary>
        /// These hooks are public, unlike OnCreated, so outside code can call one directly; doing
        /// so skips the setter's equality test, store, dirty check and notification.
        /// </summary>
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
        /// <summary>
        /// Whatever a Changing hook leaves in value is what gets compared and stored, so
        /// normalising the text here would also make an equivalent repeat count as no change.
        /// </summary>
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
        /// <summary>
        /// The Boolean hooks get a plain bool by ref, so a hook can force the flag either way
        /// before the comparison but has no null state to pass on.
        /// </summary>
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

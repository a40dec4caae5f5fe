/*
 * Wraps a FluidAnalysisReportWorkOrder entity as a bindable view model and saves it through the
 * work basket API's fluid analysis report call. Most properties pass straight through to the
 * wrapped entity. Their setters run a Changing hook, write the value and mark the wrapper dirty
 * only when it differs, run a Changed hook, and then raise PropertyChanged. The other properties
 * hold view-only state, such as previous and most recent readings and the counter visibility
 * flags. Construction runs OnCreated and then OnInitialised, which sets the Show counter flags
 * from the entered readings or from the job interval configuration and then registers the
 * validation rules.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class FluidAnalysisReportWorkOrderViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<FluidAnalysisReportWorkOrder>
    {
        /// <summary>
        /// once work done date changes action
        /// </summary>
        public Action OnWorkDoneDateChangedAction;

        #region property changed methods and local variables
        /// <summary>
        /// Pass-through to the wrapped entity's VesId. Every entity-backed property below uses the
        /// same getter and setter steps, so the notes on this property apply to them too.
        /// </summary>
        public string VesId
        {
            // Returns null instead of throwing when no entity is wrapped, so bindings can read it
            // before an entity is present.
            get { return this.Entity == null ? null : this.Entity.VesId; }
            // The setter steps run in a fixed order: Changing hook, equality check, entity write,
            // dirty marking, Changed hook, then the PropertyChanged notification.
            set
            {
                // With no wrapped entity the assignment is dropped without error and no
                // PropertyChanged is raised, so the view keeps whatever it last showed.
                if (this.Entity != null)
                {
                    // The hook receives the value by reference and may replace it, so the
                    // comparison and the stored value both use the value as the hook left it.
                    OnVesIdChanging(ref value);
                    // Object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning the same text again does nothing. Null and an empty string differ,
                    // so replacing one with the other counts as a change.
                    if (!Object.Equals(this.Entity.VesId, value))
                    {
                        // The entity is written before dirty marking and the Changed hook, so both
                        // see the new value when they run.
                        this.Entity.VesId = value;
                        // Dirty marking happens only inside the changed branch, so assigning an
                        // equal value never flags the record as edited.
                        AddConditionalIsDirty();
                        // Runs only when the stored value actually changed.
                        OnVesIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Date the work was done. The rule added in CreateValidations reports an error while it
        /// has no value.
        /// </summary>
        public System.Nullable<DateTime> WorkDoneDate
        {
            // Returns null when no entity is wrapped, which the validation rule treats the same as
            // an unset date.
            get { return this.Entity == null ? null : this.Entity.WorkDoneDate; }
            // Same step order as VesId, except that the Changed step is the ordinary method
            // OnWorkDoneDateChanged in this class, which forwards to OnWorkDoneDateChangedAction.
            set
            {
                if (this.Entity != null)
                {
                    // Any change the hook makes to value is what gets compared with the stored
                    // date.
                    OnWorkDoneDateChanging(ref value);
                    // Nullable dates compare by value, so setting the same date and time again
                    // skips the Changed step and the callback. A different time on the same day
                    // still counts as a change.
                    if (!Object.Equals(this.Entity.WorkDoneDate, value))
                    {
                        // Stored before the Changed step, so the callback reads the new date from
                        // this property.
                        this.Entity.WorkDoneDate = value;
                        // Marks the wrapper dirty only when the date really changed.
                        AddConditionalIsDirty();
                        // Triggers OnWorkDoneDateChangedAction, after the new date is already
                        // stored in the entity.
                        OnWorkDoneDateChanged();
                    }
                    // Raised even when the value was unchanged, so a bound view re-reads the
                    // stored date, including when the Changing hook turned the input back into the
                    // current value.
                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }

        /// <summary>
        /// Backing field for LastCompletedDate. It lives only on the view model and is never copied
        /// into the entity.
        /// </summary>
        private System.Nullable<DateTime> _lastCompletedDate;
        /// <summary>
        /// View-only date. Unlike the entity-backed properties, setting it calls no hook and does
        /// not mark the wrapper dirty.
        /// </summary>
        public System.Nullable<DateTime> LastCompletedDate
        {
            get { return this._lastCompletedDate; }
            // MVVM Light's Set stores the value and raises PropertyChanged only when it differs
            // from the current one.
            set { Set(() => LastCompletedDate, ref this._lastCompletedDate, value); }
        }

        /// <summary>
        /// Pass-through for the entity's PstId; null when no entity is wrapped.
        /// </summary>
        public string PstId
        {
            get { return this.Entity == null ? null : this.Entity.PstId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPstIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PstId, value))
                    {
                        this.Entity.PstId = value;
                        AddConditionalIsDirty();
                        OnPstIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's PwoId, with the same change handling as VesId.
        /// </summary>
        public string PwoId
        {
            get { return this.Entity == null ? null : this.Entity.PwoId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPwoIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PwoId, value))
                    {
                        this.Entity.PwoId = value;
                        AddConditionalIsDirty();
                        OnPwoIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        /// <summary>
        /// Remarks entered with the report. CreateValidations rejects a blank value and one shorter
        /// than 4 characters after trimming.
        /// </summary>
        public string Remarks
        {
            get { return this.Entity == null ? null : this.Entity.Remarks; }
            set
            {
                if (this.Entity != null)
                {
                    // Whitespace is kept as entered, because trimming happens only inside the
                    // validation rule. Two letters padded with spaces are stored as typed but fail
                    // the rule with a trimmed length of 2.
                    OnRemarksChanging(ref value);
                    // Changing only the surrounding spaces still counts as a change, because the
                    // comparison is on the untrimmed text.
                    if (!Object.Equals(this.Entity.Remarks, value))
                    {
                        this.Entity.Remarks = value;
                        AddConditionalIsDirty();
                        OnRemarksChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's WorkOrderName; null when no entity is wrapped.
        /// </summary>
        public string WorkOrderName
        {
            get { return this.Entity == null ? null : this.Entity.WorkOrderName; }
            set
            {
                if (this.Entity != null)
                {
                    OnWorkOrderNameChanging(ref value);
                    if (!Object.Equals(this.Entity.WorkOrderName, value))
                    {
                        this.Entity.WorkOrderName = value;
                        AddConditionalIsDirty();
                        OnWorkOrderNameChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this once during construction. A non-blank value makes the Show
        /// counter flags follow the entered counter readings; otherwise they follow the job
        /// interval configuration.
        /// </summary>
        public string WorkOrderHistoryId
        {
            get { return this.Entity == null ? null : this.Entity.WorkOrderHistoryId; }
            set
            {
                if (this.Entity != null)
                {
                    // A whitespace-only value counts as blank for that choice in OnInitialised,
                    // even though it is stored here as given.
                    OnWorkOrderHistoryIdChanging(ref value);
                    if (!Object.Equals(this.Entity.WorkOrderHistoryId, value))
                    {
                        this.Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderHistoryIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }

        /// <summary>
        /// Running hours counter reading. ValidateCounterReading checks it against PreviousReading,
        /// MostRecentReading and PreviousDate, unless the order is calendar based or IsCompleteWO
        /// is set.
        /// </summary>
        public System.Nullable<int> CounterReading
        {
            // Returns null when no entity is wrapped. A null reading makes every comparison in
            // ValidateCounterReading false, so it passes that check.
            get { return this.Entity == null ? null : this.Entity.CounterReading; }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may alter the reading before it is compared and stored.
                    OnCounterReadingChanging(ref value);
                    if (!Object.Equals(this.Entity.CounterReading, value))
                    {
                        this.Entity.CounterReading = value;
                        AddConditionalIsDirty();
                        OnCounterReadingChanged();
                    }
                    RaisePropertyChanged(() => CounterReading);
                }
            }
        }
        
        /// <summary>
        /// Revolutions counter reading. When WorkOrderHistoryId is non-blank during construction, a
        /// value above 0 turns on ShowCounterRevolutions.
        /// </summary>
        public System.Nullable<int> CounterRevolutionsReading
        {
            // Returns null when no entity is wrapped.
            get { return this.Entity == null ? null : this.Entity.CounterRevolutionsReading; }
            set
            {
                if (this.Entity != null)
                {
                    OnCounterRevolutionsReadingChanging(ref value);
                    if (!Object.Equals(this.Entity.CounterRevolutionsReading, value))
                    {
                        this.Entity.CounterRevolutionsReading = value;
                        AddConditionalIsDirty();
                        OnCounterRevolutionsReadingChanged();
                    }
                    RaisePropertyChanged(() => CounterRevolutionsReading);
                }
            }
        }

        /// <summary>
        /// Events counter reading. When WorkOrderHistoryId is non-blank during construction, a
        /// value above 0 turns on ShowCounterEvents.
        /// </summary>
        public System.Nullable<int> CounterEventsReading
        {
            get { return this.Entity == null ? null : this.Entity.CounterEventsReading; }
            set
            {
                if (this.Entity != null)
                {
                    // The hook sees the nullable value by reference and can clear or adjust it.
                    OnCounterEventsReadingChanging(ref value);
                    if (!Object.Equals(this.Entity.CounterEventsReading, value))
                    {
                        this.Entity.CounterEventsReading = value;
                        AddConditionalIsDirty();
                        OnCounterEventsReadingChanged();
                    }
                    RaisePropertyChanged(() => CounterEventsReading);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's JsaJobId; null when no entity is wrapped.
        /// </summary>
        public string JsaJobId
        {
            get { return this.Entity == null ? null : this.Entity.JsaJobId; }
            set
            {
                if (this.Entity != null)
                {
                    OnJsaJobIdChanging(ref value);
                    if (!Object.Equals(this.Entity.JsaJobId, value))
                    {
                        this.Entity.JsaJobId = value;
                        AddConditionalIsDirty();
                        OnJsaJobIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => JsaJobId);
                }
            }
        }

        /// <summary>
        /// Nullable meter value passed through to the entity. ValidateCounterReading checks
        /// CounterReading, not this value.
        /// </summary>
        public System.Nullable<int> RunningHoursMeterReading
        {
            get { return this.Entity == null ? null : this.Entity.RunningHoursMeterReading; }
            set
            {
                if (this.Entity != null)
                {
                    OnRunningHoursMeterReadingChanging(ref value);
                    if (!Object.Equals(this.Entity.RunningHoursMeterReading, value))
                    {
                        this.Entity.RunningHoursMeterReading = value;
                        AddConditionalIsDirty();
                        OnRunningHoursMeterReadingChanged();
                    }
                    RaisePropertyChanged(() => RunningHoursMeterReading);
                }
            }
        }

        /// <summary>
        /// Nullable revolutions meter value, passed through to the entity like
        /// RunningHoursMeterReading.
        /// </summary>
        public System.Nullable<int> RevolutionsMeterReading
        {
            get { return this.Entity == null ? null : this.Entity.RevolutionsMeterReading; }
            set
            {
                if (this.Entity != null)
                {
                    OnRevolutionsMeterReadingChanging(ref value);
                    if (!Object.Equals(this.Entity.RevolutionsMeterReading, value))
                    {
                        this.Entity.RevolutionsMeterReading = value;
                        AddConditionalIsDirty();
                        OnRevolutionsMeterReadingChanged();
                    }
                    RaisePropertyChanged(() => RevolutionsMeterReading);
                }
            }
        }

        /// <summary>
        /// Nullable events meter value, passed through to the entity like RunningHoursMeterReading.
        /// </summary>
        public System.Nullable<int> EventsMeterReading
        {
            get { return this.Entity == null ? null : this.Entity.EventsMeterReading; }
            set
            {
                if (this.Entity != null)
                {
                    OnEventsMeterReadingChanging(ref value);
                    if (!Object.Equals(this.Entity.EventsMeterReading, value))
                    {
                        this.Entity.EventsMeterReading = value;
                        AddConditionalIsDirty();
                        OnEventsMeterReadingChanged();
                    }
                    RaisePropertyChanged(() => EventsMeterReading);
                }
            }
        }

        /// <summary>
        /// Non-nullable date. With no wrapped entity the getter returns default(DateTime), the
        /// minimum DateTime value, rather than null.
        /// </summary>
        public DateTime DueDate
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.DueDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnDueDateChanging(ref value);
                    // Object.Equals boxes both DateTime values and compares them by value, so the
                    // same date and time again is not a change.
                    if (!Object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Non-nullable integer that reads as 0 when no entity is wrapped, which a view cannot tell
        /// apart from a stored 0.
        /// </summary>
        public int DueInterval
        {
            get { return this.Entity == null ? 0 : this.Entity.DueInterval; }
            set
            {
                if (this.Entity != null)
                {
                    OnDueIntervalChanging(ref value);
                    if (!Object.Equals(this.Entity.DueInterval, value))
                    {
                        this.Entity.DueInterval = value;
                        AddConditionalIsDirty();
                        OnDueIntervalChanged();
                    }
                    RaisePropertyChanged(() => DueInterval);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's PtrId; null when no entity is wrapped.
        /// </summary>
        public string PtrId
        {
            get { return this.Entity == null ? null : this.Entity.PtrId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// Interval type key for the job. DisplayCounterReadings compares the entity's value with
        /// ScheduleJobIntervalType keys to decide which Show counter flags to set.
        /// </summary>
        public string JobIntervalId
        {
            get { return this.Entity == null ? null : this.Entity.JobIntervalId; }
            set
            {
                if (this.Entity != null)
                {
                    // This setter does not call DisplayCounterReadings, so the Show flags set
                    // during construction stay as they were.
                    OnJobIntervalIdChanging(ref value);
                    if (!Object.Equals(this.Entity.JobIntervalId, value))
                    {
                        this.Entity.JobIntervalId = value;
                        AddConditionalIsDirty();
                        OnJobIntervalIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => JobIntervalId);
                }
            }
        }

        /// <summary>
        /// Reads false with no wrapped entity. DisplayCounterReadings combines this flag with a
        /// positive hours interval value to set ShowCounterRunningHours.
        /// </summary>
        public bool HasRunningHoursCounter
        {
            get { return this.Entity == null ? false : this.Entity.HasRunningHoursCounter; }
            set
            {
                if (this.Entity != null)
                {
                    OnHasRunningHoursCounterChanging(ref value);
                    if (!Object.Equals(this.Entity.HasRunningHoursCounter, value))
                    {
                        this.Entity.HasRunningHoursCounter = value;
                        AddConditionalIsDirty();
                        OnHasRunningHoursCounterChanged();
                    }
                    RaisePropertyChanged(() => HasRunningHoursCounter);
                }
            }
        }

        /// <summary>
        /// Reads false with no wrapped entity. For the four counter-based interval types it is
        /// combined with a positive events interval value to set ShowCounterEvents.
        /// </summary>
        public bool HasEventCounter
        {
            get { return this.Entity == null ? false : this.Entity.HasEventCounter; }
            set
            {
                if (this.Entity != null)
                {
                    OnHasEventCounterChanging(ref value);
                    if (!Object.Equals(this.Entity.HasEventCounter, value))
                    {
                        this.Entity.HasEventCounter = value;
                        AddConditionalIsDirty();
                        OnHasEventCounterChanged();
                    }
                    RaisePropertyChanged(() => HasEventCounter);
                }
            }
        }

        /// <summary>
        /// Reads false with no wrapped entity. It is combined with a positive revolutions interval
        /// value to set ShowCounterRevolutions.
        /// </summary>
        public bool HasRevolutionCounter
        {
            get { return this.Entity == null ? false : this.Entity.HasRevolutionCounter; }
            set
            {
                if (this.Entity != null)
                {
                    OnHasRevolutionCounterChanging(ref value);
                    if (!Object.Equals(this.Entity.HasRevolutionCounter, value))
                    {
                        this.Entity.HasRevolutionCounter = value;
                        AddConditionalIsDirty();
                        OnHasRevolutionCounterChanged();
                    }
                    RaisePropertyChanged(() => HasRevolutionCounter);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's DueDateIntervalTypeId; null when no entity is wrapped.
        /// </summary>
        public string DueDateIntervalTypeId
        {
            get { return this.Entity == null ? null : this.Entity.DueDateIntervalTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    OnDueDateIntervalTypeIdChanging(ref value);
                    if (!Object.Equals(this.Entity.DueDateIntervalTypeId, value))
                    {
                        this.Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                        OnDueDateIntervalTypeIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }

        /// <summary>
        /// When true, the counter reading rule in CreateValidations returns no error whatever the
        /// reading is. It reads false with no entity, so the rule does run then.
        /// </summary>
        public bool IsCalenderBased
        {
            get { return this.Entity == null ? false : this.Entity.IsCalenderBased; }
            set
            {
                if (this.Entity != null)
                {
                    OnIsCalenderBasedChanging(ref value);
                    if (!Object.Equals(this.Entity.IsCalenderBased, value))
                    {
                        this.Entity.IsCalenderBased = value;
                        AddConditionalIsDirty();
                        OnIsCalenderBasedChanged();
                    }
                    RaisePropertyChanged(() => IsCalenderBased);
                }
            }
        }

        /// <summary>
        /// Pass-through string for the entity's MeterMode; null when no entity is wrapped.
        /// </summary>
        public string MeterMode
        {
            get { return this.Entity == null ? null : this.Entity.MeterMode; }
            set
            {
                if (this.Entity != null)
                {
                    OnMeterModeChanging(ref value);
                    if (!Object.Equals(this.Entity.MeterMode, value))
                    {
                        this.Entity.MeterMode = value;
                        AddConditionalIsDirty();
                        OnMeterModeChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => MeterMode);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's PjbId.
        /// </summary>
        public string PjbId
        {
            get { return this.Entity == null ? null : this.Entity.PjbId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPjbIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PjbId, value))
                    {
                        this.Entity.PjbId = value;
                        AddConditionalIsDirty();
                        OnPjbIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's SystemAreaId. The text in SystemArea is a separate entity
        /// field, and this setter does not update it.
        /// </summary>
        public string SystemAreaId
        {
            get { return this.Entity == null ? null : this.Entity.SystemAreaId; }
            set
            {
                if (this.Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
                    if (!Object.Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's CbtId.
        /// </summary>
        public string CbtId
        {
            get { return this.Entity == null ? null : this.Entity.CbtId; }
            set
            {
                if (this.Entity != null)
                {
                    OnCbtIdChanging(ref value);
                    if (!Object.Equals(this.Entity.CbtId, value))
                    {
                        this.Entity.CbtId = value;
                        AddConditionalIsDirty();
                        OnCbtIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => CbtId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's JobTypeId. JobType holds separate text, and this setter
        /// does not keep it in step.
        /// </summary>
        public string JobTypeId
        {
            get { return this.Entity == null ? null : this.Entity.JobTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    OnJobTypeIdChanging(ref value);
                    if (!Object.Equals(this.Entity.JobTypeId, value))
                    {
                        this.Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        OnJobTypeIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's JobType string.
        /// </summary>
        public string JobType
        {
            get { return this.Entity == null ? null : this.Entity.JobType; }
            set
            {
                if (this.Entity != null)
                {
                    OnJobTypeChanging(ref value);
                    if (!Object.Equals(this.Entity.JobType, value))
                    {
                        this.Entity.JobType = value;
                        AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        /// <summary>
        /// Pass-through text; null when no entity is wrapped, like the other string properties.
        /// </summary>
        public string VesselJobDescription
        {
            get { return this.Entity == null ? null : this.Entity.VesselJobDescription; }
            set
            {
                if (this.Entity != null)
                {
                    OnVesselJobDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.VesselJobDescription, value))
                    {
                        this.Entity.VesselJobDescription = value;
                        AddConditionalIsDirty();
                        OnVesselJobDescriptionChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => VesselJobDescription);
                }
            }
        }
        
        /// <summary>
        /// Pass-through for the entity's JobGuidelineText.
        /// </summary>
        public string JobGuidelineText
        {
            get { return this.Entity == null ? null : this.Entity.JobGuidelineText; }
            set
            {
                if (this.Entity != null)
                {
                    OnJobGuidelineTextChanging(ref value);
                    if (!Object.Equals(this.Entity.JobGuidelineText, value))
                    {
                        this.Entity.JobGuidelineText = value;
                        AddConditionalIsDirty();
                        OnJobGuidelineTextChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => JobGuidelineText);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's JobDescription. It is separate from VesselJobDescription,
        /// and each setter touches only its own entity field.
        /// </summary>
        public string JobDescription
        {
            get { return this.Entity == null ? null : this.Entity.JobDescription; }
            set
            {
                if (this.Entity != null)
                {
                    OnJobDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.JobDescription, value))
                    {
                        this.Entity.JobDescription = value;
                        AddConditionalIsDirty();
                        OnJobDescriptionChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Pass-through text kept next to DueDateIntervalTypeId; each one is set independently.
        /// </summary>
        public string DueDateIntervalType
        {
            get { return this.Entity == null ? null : this.Entity.DueDateIntervalType; }
            set
            {
                if (this.Entity != null)
                {
                    OnDueDateIntervalTypeChanging(ref value);
                    if (!Object.Equals(this.Entity.DueDateIntervalType, value))
                    {
                        this.Entity.DueDateIntervalType = value;
                        AddConditionalIsDirty();
                        OnDueDateIntervalTypeChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => DueDateIntervalType);
                }
            }
        }

        
        /// <summary>
        /// Pass-through for the entity's StatusId; null when no entity is wrapped.
        /// </summary>
        public string StatusId
        {
            get { return this.Entity == null ? null : this.Entity.StatusId; }
            set
            {
                if (this.Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's MlaIdMeterMode. This class does not tie it to MeterMode.
        /// </summary>
        public string MlaIdMeterMode
        {
            get { return this.Entity == null ? null : this.Entity.MlaIdMeterMode; }
            set
            {
                if (this.Entity != null)
                {
                    OnMlaIdMeterModeChanging(ref value);
                    if (!Object.Equals(this.Entity.MlaIdMeterMode, value))
                    {
                        this.Entity.MlaIdMeterMode = value;
                        AddConditionalIsDirty();
                        OnMlaIdMeterModeChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => MlaIdMeterMode);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's JobName.
        /// </summary>
        public string JobName
        {
            get { return this.Entity == null ? null : this.Entity.JobName; }
            set
            {
                if (this.Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!Object.Equals(this.Entity.JobName, value))
                    {
                        this.Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's SystemArea text.
        /// </summary>
        public string SystemArea
        {
            get { return this.Entity == null ? null : this.Entity.SystemArea; }
            set
            {
                if (this.Entity != null)
                {
                    OnSystemAreaChanging(ref value);
                    if (!Object.Equals(this.Entity.SystemArea, value))
                    {
                        this.Entity.SystemArea = value;
                        AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's ComponentName.
        /// </summary>
        public string ComponentName
        {
            get { return this.Entity == null ? null : this.Entity.ComponentName; }
            set
            {
                if (this.Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!Object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Reads false when no entity is wrapped. Setting it only updates the entity flag, marks
        /// the wrapper dirty and raises the notification.
        /// </summary>
        public bool OfficeApprovalRequired
        {
            get { return this.Entity == null ? false : this.Entity.OfficeApprovalRequired; }
            set
            {
                if (this.Entity != null)
                {
                    OnOfficeApprovalRequiredChanging(ref value);
                    if (!Object.Equals(this.Entity.OfficeApprovalRequired, value))
                    {
                        this.Entity.OfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                        OnOfficeApprovalRequiredChanged();
                    }
                    RaisePropertyChanged(() => OfficeApprovalRequired);
                }
            }
        }

        /// <summary>
        /// Reads false when no entity is wrapped. CreateValidations adds no rule for it.
        /// </summary>
        public bool HSEAssessmentRequired
        {
            get { return this.Entity == null ? false : this.Entity.HSEAssessmentRequired; }
            set
            {
                if (this.Entity != null)
                {
                    OnHSEAssessmentRequiredChanging(ref value);
                    if (!Object.Equals(this.Entity.HSEAssessmentRequired, value))
                    {
                        this.Entity.HSEAssessmentRequired = value;
                        AddConditionalIsDirty();
                        OnHSEAssessmentRequiredChanged();
                    }
                    RaisePropertyChanged(() => HSEAssessmentRequired);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's PorId.
        /// </summary>
        public string PorId
        {
            get { return this.Entity == null ? null : this.Entity.PorId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPorIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PorId, value))
                    {
                        this.Entity.PorId = value;
                        AddConditionalIsDirty();
                        OnPorIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => PorId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's ReschedulePorId.
        /// </summary>
        public string ReschedulePorId
        {
            get { return this.Entity == null ? null : this.Entity.ReschedulePorId; }
            set
            {
                if (this.Entity != null)
                {
                    OnReschedulePorIdChanging(ref value);
                    if (!Object.Equals(this.Entity.ReschedulePorId, value))
                    {
                        this.Entity.ReschedulePorId = value;
                        AddConditionalIsDirty();
                        OnReschedulePorIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => ReschedulePorId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's ReschedulePorRequestId.
        /// </summary>
        public string ReschedulePorRequestId
        {
            get { return this.Entity == null ? null : this.Entity.ReschedulePorRequestId; }
            set
            {
                if (this.Entity != null)
                {
                    OnReschedulePorRequestIdChanging(ref value);
                    if (!Object.Equals(this.Entity.ReschedulePorRequestId, value))
                    {
                        this.Entity.ReschedulePorRequestId = value;
                        AddConditionalIsDirty();
                        OnReschedulePorRequestIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => ReschedulePorRequestId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's CbmTaskType.
        /// </summary>
        public string CbmTaskType
        {
            get { return this.Entity == null ? null : this.Entity.CbmTaskType; }
            set
            {
                if (this.Entity != null)
                {
                    OnCbmTaskTypeChanging(ref value);
                    if (!Object.Equals(this.Entity.CbmTaskType, value))
                    {
                        this.Entity.CbmTaskType = value;
                        AddConditionalIsDirty();
                        OnCbmTaskTypeChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => CbmTaskType);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's LfdId.
        /// </summary>
        public string LfdId
        {
            get { return this.Entity == null ? null : this.Entity.LfdId; }
            set
            {
                if (this.Entity != null)
                {
                    OnLfdIdChanging(ref value);
                    if (!Object.Equals(this.Entity.LfdId, value))
                    {
                        this.Entity.LfdId = value;
                        AddConditionalIsDirty();
                        OnLfdIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => LfdId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's OilCondition string. CreateValidations adds no rule for
        /// it.
        /// </summary>
        public string OilCondition
        {
            get { return this.Entity == null ? null : this.Entity.OilCondition; }
            set
            {
                if (this.Entity != null)
                {
                    OnOilConditionChanging(ref value);
                    if (!Object.Equals(this.Entity.OilCondition, value))
                    {
                        this.Entity.OilCondition = value;
                        AddConditionalIsDirty();
                        OnOilConditionChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => OilCondition);
                }
            }
        }

        /// <summary>
        /// Date the report was received. CreateValidations makes it required only while
        /// IsCompleteWO is true.
        /// </summary>
        public System.Nullable<DateTime> ReportReceivedDate
        {
            get { return this.Entity == null ? null : this.Entity.ReportReceivedDate; }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may adjust the date before the comparison, as with WorkDoneDate.
                    OnReportReceivedDateChanging(ref value);
                    if (!Object.Equals(this.Entity.ReportReceivedDate, value))
                    {
                        this.Entity.ReportReceivedDate = value;
                        AddConditionalIsDirty();
                        OnReportReceivedDateChanged();
                    }
                    RaisePropertyChanged(() => ReportReceivedDate);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's CmpId.
        /// </summary>
        public string CmpId
        {
            get { return this.Entity == null ? null : this.Entity.CmpId; }
            set
            {
                if (this.Entity != null)
                {
                    OnCmpIdChanging(ref value);
                    if (!Object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        AddConditionalIsDirty();
                        OnCmpIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's GrdId.
        /// </summary>
        public string GrdId
        {
            get { return this.Entity == null ? null : this.Entity.GrdId; }
            set
            {
                if (this.Entity != null)
                {
                    OnGrdIdChanging(ref value);
                    if (!Object.Equals(this.Entity.GrdId, value))
                    {
                        this.Entity.GrdId = value;
                        AddConditionalIsDirty();
                        OnGrdIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => GrdId);
                }
            }
        }

        /// <summary>
        /// Pass-through for the entity's MlaSourceId, the last of the entity-backed properties.
        /// </summary>
        public string MlaSourceId
        {
            get { return this.Entity == null ? null : this.Entity.MlaSourceId; }
            set
            {
                if (this.Entity != null)
                {
                    OnMlaSourceIdChanging(ref value);
                    if (!Object.Equals(this.Entity.MlaSourceId, value))
                    {
                        this.Entity.MlaSourceId = value;
                        AddConditionalIsDirty();
                        OnMlaSourceIdChanged();
                    }
                    // Call for when all changes have ocurred for this property.
                    RaisePropertyChanged(() => MlaSourceId);
                }
            }
        }

        /// <summary>
        /// Backing field for PreviousDate, held only on the view model.
        /// </summary>
        private System.Nullable<DateTime> _previousDate;
        /// <summary>
        /// Date of the previous reading. ValidateCounterReading uses it with WorkDoneDate to limit
        /// how far CounterReading may exceed PreviousReading.
        /// </summary>
        public System.Nullable<DateTime> PreviousDate
        {
            get { return this._previousDate; }
            set { Set(() => PreviousDate, ref this._previousDate, value); }
        }

        /// <summary>
        /// Backing field for MostRecentDate.
        /// </summary>
        private System.Nullable<DateTime> _mostRecentDate;
        /// <summary>
        /// View-only date kept next to MostRecentReading. The counter rule reads MostRecentReading,
        /// not this date.
        /// </summary>
        public System.Nullable<DateTime> MostRecentDate
        {
            get { return this._mostRecentDate; }
            set { Set(() => MostRecentDate, ref this._mostRecentDate, value); }
        }

        /// <summary>
        /// Backing field for PreviousReading.
        /// </summary>
        private System.Nullable<int> _previousReading;
        /// <summary>
        /// Lower bound for CounterReading in ValidateCounterReading. When it is null, none of that
        /// method's checks apply.
        /// </summary>
        public System.Nullable<int> PreviousReading
        {
            get { return this._previousReading; }
            set { Set(() => PreviousReading, ref this._previousReading, value); }
        }

        /// <summary>
        /// Backing field for MostRecentReading.
        /// </summary>
        private System.Nullable<int> _mostRecentReading;
        /// <summary>
        /// Upper bound for CounterReading. When it is null, the reading only has to reach
        /// PreviousReading and stay within the per-day growth limit.
        /// </summary>
        public System.Nullable<int> MostRecentReading
        {
            get { return this._mostRecentReading; }
            set { Set(() => MostRecentReading, ref this._mostRecentReading, value); }
        }

        /// <summary>
        /// Backing field that starts false and changes only when the property is set.
        /// </summary>
        private bool _showCounterRunningHours;
        /// <summary>
        /// Whether the running hours counter is shown. OnInitialised sets it during construction.
        /// </summary>
        public bool ShowCounterRunningHours
        {
            get { return this._showCounterRunningHours; }
            set { Set(() => ShowCounterRunningHours, ref this._showCounterRunningHours, value); }
        }

        private bool _showCounterRevolutions;
        /// <summary>
        /// Whether the revolutions counter is shown; set during construction like
        /// ShowCounterRunningHours.
        /// </summary>
        public bool ShowCounterRevolutions
        {
            get { return this._showCounterRevolutions; }
            set { Set(() => ShowCounterRevolutions, ref this._showCounterRevolutions, value); }
        }

        private bool _showCounterEvents;
        /// <summary>
        /// Whether the events counter is shown. OnInitialised leaves it false for operational-hours
        /// jobs and for interval types it does not list.
        /// </summary>
        public bool ShowCounterEvents
        {
            get { return this._showCounterEvents; }
            set { Set(() => ShowCounterEvents, ref this._showCounterEvents, value); }
        }

        private System.Nullable<DateTime> _previousRevolutionReadingDate;
        /// <summary>
        /// Revolutions counterpart of PreviousDate, held only on the view model.
        /// </summary>
        public System.Nullable<DateTime> PreviousRevolutionReadingDate
        {
            get { return this._previousRevolutionReadingDate; }
            set { Set(() => PreviousRevolutionReadingDate, ref this._previousRevolutionReadingDate, value); }
        }

        private System.Nullable<DateTime> _mostRecentRevolutionReadingDate;
        /// <summary>
        /// Revolutions counterpart of MostRecentDate, held only on the view model.
        /// </summary>
        public System.Nullable<DateTime> MostRecentRevolutionReadingDate
        {
            get { return this._mostRecentRevolutionReadingDate; }
            set { Set(() => MostRecentRevolutionReadingDate, ref this._mostRecentRevolutionReadingDate, value); }
        }

        private System.Nullable<int> _previousRevolutionReading;
        /// <summary>
        /// Revolutions counterpart of PreviousReading. The counter rule in this class compares only
        /// CounterReading.
        /// </summary>
        public System.Nullable<int> PreviousRevolutionReading
        {
            get { return this._previousRevolutionReading; }
            set { Set(() => PreviousRevolutionReading, ref this._previousRevolutionReading, value); }
        }

        private System.Nullable<int> _mostRecentRevolutionReading;
        /// <summary>
        /// Revolutions counterpart of MostRecentReading, held only on the view model.
        /// </summary>
        public System.Nullable<int> MostRecentRevolutionReading
        {
            get { return this._mostRecentRevolutionReading; }
            set { Set(() => MostRecentRevolutionReading, ref this._mostRecentRevolutionReading, value); }
        }

        private System.Nullable<DateTime> _previousEventReadingDate;
        /// <summary>
        /// Events counterpart of PreviousDate, held only on the view model.
        /// </summary>
        public System.Nullable<DateTime> PreviousEventReadingDate
        {
            get { return this._previousEventReadingDate; }
            set { Set(() => PreviousEventReadingDate, ref this._previousEventReadingDate, value); }
        }

        private System.Nullable<DateTime> _mostRecentEventReadingDate;
        /// <summary>
        /// Events counterpart of MostRecentDate, held only on the view model.
        /// </summary>
        public System.Nullable<DateTime> MostRecentEventReadingDate
        {
            get { return this._mostRecentEventReadingDate; }
            set { Set(() => MostRecentEventReadingDate, ref this._mostRecentEventReadingDate, value); }
        }

        private System.Nullable<int> _previousEventReading;
        /// <summary>
        /// Events counterpart of PreviousReading, held only on the view model.
        /// </summary>
        public System.Nullable<int> PreviousEventReading
        {
            get { return this._previousEventReading; }
            set { Set(() => PreviousEventReading, ref this._previousEventReading, value); }
        }

        private System.Nullable<int> _mostRecentEventReading;
        /// <summary>
        /// Events counterpart of MostRecentReading, held only on the view model.
        /// </summary>
        public System.Nullable<int> MostRecentEventReading
        {
            get { return this._mostRecentEventReading; }
            set { Set(() => MostRecentEventReading, ref this._mostRecentEventReading, value); }
        }

        private bool _hasSecondLastHistoricalReading;
        /// <summary>
        /// View-only flag. Setting it raises PropertyChanged only when the value changes and never
        /// touches the entity.
        /// </summary>
        public bool HasSecondLastHistoricalReading
        {
            get { return this._hasSecondLastHistoricalReading; }
            set { Set(() => HasSecondLastHistoricalReading, ref this._hasSecondLastHistoricalReading, value); }
        }

        private bool _hasLastHistoricalReading;
        /// <summary>
        /// View-only flag, paired with LastHistoricalReadingDate.
        /// </summary>
        public bool HasLastHistoricalReading
        {
            get { return this._hasLastHistoricalReading; }
            set { Set(() => HasLastHistoricalReading, ref this._hasLastHistoricalReading, value); }
        }

        private System.Nullable<DateTime> _lastHistoricalReadingDate;
        /// <summary>
        /// View-only date, paired with HasLastHistoricalReading.
        /// </summary>
        public System.Nullable<DateTime> LastHistoricalReadingDate
        {
            get { return this._lastHistoricalReadingDate; }
            set { Set(() => LastHistoricalReadingDate, ref this._lastHistoricalReadingDate, value); }
        }

        private System.Nullable<DateTime> _secondLastHistoricalReadingDate;
        /// <summary>
        /// View-only date, paired with HasSecondLastHistoricalReading.
        /// </summary>
        public System.Nullable<DateTime> SecondLastHistoricalReadingDate
        {
            get { return this._secondLastHistoricalReadingDate; }
            set { Set(() => SecondLastHistoricalReadingDate, ref this._secondLastHistoricalReadingDate, value); }
        }

        /// <summary>
        /// Backing field for IsCompleteWO.
        /// </summary>
        private bool _isCompleteWO;
        /// <summary>
        /// Switches the validation rules: when true, the counter reading rule is skipped and
        /// ReportReceivedDate becomes required. It is not part of the entity that ExecuteSave
        /// sends.
        /// </summary>
        public bool IsCompleteWO
        {
            get { return this._isCompleteWO; }
            set { Set(() => IsCompleteWO, ref this._isCompleteWO, value); }
        }

        #endregion property changed methods and local variables

        /// <summary>
        /// Creates the view model over a new entity by chaining to the two-argument constructor
        /// with isStartMarkingDirty set to true.
        /// </summary>
        public FluidAnalysisReportWorkOrderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity by chaining with isStartMarkingDirty set to true.
        /// </summary>
        public FluidAnalysisReportWorkOrderViewModel(FluidAnalysisReportWorkOrder entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument; the new-entity constructor passes true in that
        /// place.
        /// </summary>
        public FluidAnalysisReportWorkOrderViewModel(FluidAnalysisReportWorkOrder entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised. OnInitialised reads entity values such as
            // WorkOrderHistoryId and JobIntervalId, so the entity must already hold them when this
            // constructor is called.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Creates new object instance
        /// </summary>        
        public FluidAnalysisReportWorkOrderViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new FluidAnalysisReportWorkOrder(), context, true, isStartMarkingDirty, true) 
        {
            // Same order as the constructor above, applied to the freshly created entity.
            OnCreated();
            OnInitialised();
        }

        #region custom code
        /// <summary>
        /// Sets the Show counter flags and then registers the validation rules. Each full
        /// constructor calls it once.
        /// </summary>
        private void OnInitialised()
        {
            // A non-blank history id takes the reading-based branch; a null, empty or
            // whitespace-only id falls through to the interval-based DisplayCounterReadings.
            if(!string.IsNullOrWhiteSpace(this.WorkOrderHistoryId))
            {
                // A flag is on only for a reading above 0. For example, a CounterReading of 120
                // shows the running hours counter, while 0 or null hides it.
                ShowCounterRunningHours = (this.CounterReading != null && this.CounterReading > 0);
                ShowCounterRevolutions = (this.CounterRevolutionsReading != null && this.CounterRevolutionsReading > 0);
                ShowCounterEvents = (this.CounterEventsReading != null && this.CounterEventsReading > 0);
            }
            else
            {
                // Uses the entity's job interval values and counter flags instead of the readings.
                DisplayCounterReadings();
            }

            // Registered after the flags are set. The rules are lambdas, so they read property
            // values when they are evaluated, not the values at this moment.
            CreateValidations();
        }

        /// <summary>
        /// Changed step for WorkDoneDate; runs only when the stored date actually changed.
        /// </summary>
        private void OnWorkDoneDateChanged()
        {
            // The action is optional. With none assigned, the change is only stored and notified.
            if (OnWorkDoneDateChangedAction != null)
            {
                // Invoked synchronously inside the WorkDoneDate setter, before PropertyChanged is
                // raised for WorkDoneDate.
                OnWorkDoneDateChangedAction();
            }
        }

        /// <summary>
        /// Executes when record is saving to database
        /// </summary>
        /// <param name="entity">entity object</param>
        /// <param name="token">cancellation token</param>
        /// <returns>Model with response</returns>
        protected override async Task<UpdateResponse<FluidAnalysisReportWorkOrder>> ExecuteSave(FluidAnalysisReportWorkOrder entity, CancellationToken token)
        {
            // Sends the entity to the work basket API's ReportFluidAnalysisWorkOrder call with the
            // same cancellation token and returns its response.
            return await base.VMService.DataService.SSMarineWorkBasketAPI.ReportFluidAnalysisWorkOrder(entity, token);
        }

        /// <summary>
        /// Registers one rule each for WorkDoneDate, Remarks, CounterReading and
        /// ReportReceivedDate. Each rule returns an error message, or an empty string when the
        /// value is valid.
        /// </summary>
        private void CreateValidations()
        {
            // Fails whenever no date is set, including when no entity is wrapped.
            base.AddPropertyValidation(() => this.WorkDoneDate,
                () => !this.WorkDoneDate.HasValue ? "Sample landed date cannot be blank." : string.Empty);

            // Checks for blank text first, so null or whitespace-only text gets the blank message.
            // Otherwise the trimmed text must be at least 4 characters; three letters with
            // trailing spaces fail with the length message.
            base.AddPropertyValidation(() => this.Remarks,
                () => string.IsNullOrWhiteSpace(this.Remarks)
                    ? "Remarks and findings cannot be blank."
                    : this.Remarks.Trim().Length < 4 ? "Remarks and findings should be of atleast 4 characters." : string.Empty);

            // Calendar-based and completed orders skip ValidateCounterReading entirely, so any
            // reading passes for them, including none.
            base.AddPropertyValidation(() => this.CounterReading,
                () => (this.IsCalenderBased || this.IsCompleteWO) ? string.Empty : ValidateCounterReading());

            // Required only when IsCompleteWO is true; otherwise any value, or none, passes.
            base.AddPropertyValidation(() => this.ReportReceivedDate,
                () => (this.IsCompleteWO && !this.ReportReceivedDate.HasValue) 
                        ? "Report received date cannot be blank."
                        : string.Empty);
        }

        /// <summary>
        /// Checks CounterReading against PreviousReading and MostRecentReading, then limits how
        /// much it has grown since PreviousDate. The first failing check wins and its message is
        /// returned.
        /// </summary>
        private string ValidateCounterReading()
        {
            // With no MostRecentReading, the reading only needs to reach PreviousReading. With a
            // PreviousReading of 1000, a reading of 950 fails and 1000 passes.
            if (this.MostRecentReading == null 
                && this.PreviousReading != null
                && this.CounterReading < this.PreviousReading)
            {
                return string.Format("Counter Reading should be greater than {0}.", this.PreviousReading);
            }
            else if (this.MostRecentReading != null
                && this.PreviousReading != null
                && ((this.CounterReading > this.MostRecentReading) || (this.CounterReading < this.PreviousReading))) 
            {
                // Reached when both bounds are known and the reading falls outside them; the ends
                // themselves are allowed. With bounds of 1000 and 1500, 1500 passes and 1600
                // fails.
                return string.Format("Counter Reading should be between {0} and  {1}.", this.PreviousReading, this.MostRecentReading);
            }
            else if (this.PreviousReading != null 
                && this.WorkDoneDate.HasValue
                && this.PreviousDate.HasValue
                && (this.CounterReading - this.PreviousReading) > (25 * (this.WorkDoneDate - this.PreviousDate).Value.Days))
            {
                // Reached when the reading has grown by more than 25 times the whole days between
                // PreviousDate and WorkDoneDate. Ten days after a PreviousReading of 1000, 1250
                // passes and 1300 fails. TimeSpan.Days drops any partial day, so 10.9 days still
                // allows only 250.
                return "Invalid counter reading.";
            }
            // A null CounterReading makes every lifted comparison above false, so it ends here
            // with no error, as does a null PreviousReading.
            return string.Empty;
        }

        /// <summary>
        /// Sets the Show counter flags from the job's interval configuration. A counter is shown
        /// only when the job has a positive interval of that kind and the entity's matching counter
        /// flag is true.
        /// </summary>
        private void DisplayCounterReadings()
        {
            // The three results start false, so an absent or empty JobIntervalValues list means no
            // kind has a positive interval.
            bool hasHours = false;
            bool hasRev = false;
            bool hasEvents = false;
            // Guards the interval list. An empty list also leaves the three results false.
            if (this.Entity != null
                && this.Entity.JobIntervalValues != null
                && this.Entity.JobIntervalValues.Any())
            {
                // Matches entries whose PjiId equals the HOURS key and whose IntervalValue is
                // above 0; an entry with a value of 0 does not count.
                hasHours = this.Entity.JobIntervalValues.Any(x =>
                    x.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.HOURS)
                    && x.IntervalValue > 0);

                // Same test, using the Revolutions key.
                hasRev = this.Entity.JobIntervalValues.Any(x =>
                    x.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions)
                    && x.IntervalValue > 0);

                // Same test, using the Events key.
                hasEvents = this.Entity.JobIntervalValues.Any(x =>
                    x.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Events)
                    && x.IntervalValue > 0);
            }

            // For any of these four schedule interval types, all three Show flags are assigned
            // from the interval results and the entity's counter flags.
            if (this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RUNNING_HOURS_DAYS)
                || this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.HOURS)
                || this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.REVOLUTIONS_DAYS)
                || this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RUNNING_HOURS_REVOLUTIONS))
            {
                // Example: an hours interval of 500 with HasRunningHoursCounter true shows the
                // running hours counter; if either is missing, the counter is hidden.
                ShowCounterRunningHours = (hasHours && this.Entity.HasRunningHoursCounter);
                ShowCounterEvents = (hasEvents && this.Entity.HasEventCounter);
                ShowCounterRevolutions = (hasRev && this.Entity.HasRevolutionCounter); ;
            }
            else if (this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.OPERATIONAL_HOURS))
            {
                // Operational hours assigns only the running hours flag and leaves the revolutions
                // and events flags as they were. Any other interval type leaves all three
                // unchanged.
                ShowCounterRunningHours = (hasHours && HasRunningHoursCounter);
            }
        }
        #endregion custom code
        /// <summary>
        /// Hook declarations used by the setters above. Each Changing hook takes the value by
        /// reference before the comparison, and each Changed hook is called only after an actual
        /// change has been stored.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        /// <summary>
        /// WorkDoneDate has a Changing hook here, but its Changed step is the ordinary
        /// OnWorkDoneDateChanged method in this class.
        /// </summary>
        partial void OnWorkDoneDateChanging(ref System.Nullable<DateTime> value);
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnPwoIdChanging(ref string value);
        partial void OnPwoIdChanged();
        partial void OnRemarksChanging(ref string value);
        partial void OnRemarksChanged();
        partial void OnWorkOrderNameChanging(ref string value);
        partial void OnWorkOrderNameChanged();
        partial void OnWorkOrderHistoryIdChanging(ref string value);
        partial void OnWorkOrderHistoryIdChanged();
        /// <summary>
        /// Hooks for CounterReading. A Changing hook that rewrites the value changes what
        /// ValidateCounterReading later checks.
        /// </summary>
        partial void OnCounterReadingChanging(ref System.Nullable<int> value);
        partial void OnCounterReadingChanged();
        partial void OnCounterRevolutionsReadingChanging(ref System.Nullable<int> value);
        partial void OnCounterRevolutionsReadingChanged();
        partial void OnCounterEventsReadingChanging(ref System.Nullable<int> value);
        partial void OnCounterEventsReadingChanged();
        partial void OnJsaJobIdChanging(ref string value);
        partial void OnJsaJobIdChanged();
        partial void OnRunningHoursMeterReadingChanging(ref System.Nullable<int> value);
        partial void OnRunningHoursMeterReadingChanged();
        partial void OnRevolutionsMeterReadingChanging(ref System.Nullable<int> value);
        partial void OnRevolutionsMeterReadingChanged();
        partial void OnEventsMeterReadingChanging(ref System.Nullable<int> value);
        partial void OnEventsMeterReadingChanged();
        partial void OnDueDateChanging(ref DateTime value);
        partial void OnDueDateChanged();
        partial void OnDueIntervalChanging(ref int value);
        partial void OnDueIntervalChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnJobIntervalIdChanging(ref string value);
        partial void OnJobIntervalIdChanged();
        partial void OnHasRunningHoursCounterChanging(ref bool value);
        partial void OnHasRunningHoursCounterChanged();
        partial void OnHasEventCounterChanging(ref bool value);
        partial void OnHasEventCounterChanged();
        partial void OnHasRevolutionCounterChanging(ref bool value);
        partial void OnHasRevolutionCounterChanged();
        partial void OnDueDateIntervalTypeIdChanging(ref string value);
        partial void OnDueDateIntervalTypeIdChanged();
        /// <summary>
        /// Hooks for IsCalenderBased, whose value decides whether the counter reading rule runs.
        /// </summary>
        partial void OnIsCalenderBasedChanging(ref bool value);
        partial void OnIsCalenderBasedChanged();
        partial void OnMeterModeChanging(ref string value);
        partial void OnMeterModeChanged();
        partial void OnPjbIdChanging(ref string value);
        partial void OnPjbIdChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnCbtIdChanging(ref string value);
        partial void OnCbtIdChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnJobTypeChanging(ref string value);
        partial void OnJobTypeChanged();
        partial void OnVesselJobDescriptionChanging(ref string value);
        partial void OnVesselJobDescriptionChanged();
        partial void OnJobGuidelineTextChanging(ref string value);
        partial void OnJobGuidelineTextChanged();
        partial void OnJobDescriptionChanging(ref string value);
        partial void OnJobDescriptionChanged();
        partial void OnDueDateIntervalTypeChanging(ref string value);
        partial void OnDueDateIntervalTypeChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnMlaIdMeterModeChanging(ref string value);
        partial void OnMlaIdMeterModeChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnSystemAreaChanging(ref string value);
        partial void OnSystemAreaChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnOfficeApprovalRequiredChanging(ref bool value);
        partial void OnOfficeApprovalRequiredChanged();
        partial void OnHSEAssessmentRequiredChanging(ref bool value);
        partial void OnHSEAssessmentRequiredChanged();
        partial void OnPorIdChanging(ref string value);
        partial void OnPorIdChanged();
        partial void OnReschedulePorIdChanging(ref string value);
        partial void OnReschedulePorIdChanged();
        partial void OnReschedulePorRequestIdChanging(ref string value);
        partial void OnReschedulePorRequestIdChanged();
        partial void OnCbmTaskTypeChanging(ref string value);
        partial void OnCbmTaskTypeChanged();
        partial void OnLfdIdChanging(ref string value);
        partial void OnLfdIdChanged();
        partial void OnOilConditionChanging(ref string value);
        partial void OnOilConditionChanged();
        /// <summary>
        /// Hooks for ReportReceivedDate, the date that is required while IsCompleteWO is set.
        /// </summary>
        partial void OnReportReceivedDateChanging(ref System.Nullable<DateTime> value);
        partial void OnReportReceivedDateChanged();
        partial void OnCmpIdChanging(ref string value);
        partial void OnCmpIdChanged();
        partial void OnGrdIdChanging(ref string value);
        partial void OnGrdIdChanged();
        partial void OnMlaSourceIdChanging(ref string value);
        partial void OnMlaSourceIdChanged();
    }
}

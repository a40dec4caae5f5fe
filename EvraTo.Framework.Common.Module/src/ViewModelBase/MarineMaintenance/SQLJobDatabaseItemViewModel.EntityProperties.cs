/*
 * Presents one job library record for editing and binding. Each record field becomes a property
 * that reads through to the wrapped contract, and on set it runs a changing hook, an equality
 * test, the write, dirty marking and a changed hook, then raises PropertyChanged. Beside these sit
 * fields held only in the view model: the mapped flag, the calendar display text and range flag,
 * and the merge id and name. All constructors except the parameterless one attach a given or fresh
 * contract through the base, then run OnInitialised, which derives the display fields once from
 * the record's values at that moment. Later edits through the setters do not rerun that
 * derivation.
 */
using System;
using System.Xml.Serialization;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    /// <summary>
    /// Editing wrapper over a job library record. Besides the record's own fields it holds display
    /// state (the mapped flag and the calendar text), computed once in OnInitialised. It also holds
    /// merge fields that live only in this view model.
    /// </summary>
    public partial class SQLJobDatabaseItemViewModel : BaseEntityWrapper<SQLJobDatabaseContract>
    {

        /// <summary>
        /// The wrapped contract's JobId. With no entity the getter reads null, and a set stores
        /// nothing and raises nothing.
        /// </summary>
        public string JobId
        {
            get
            {
                // Reads straight from the contract on every call, so a value written to the
                // contract directly shows here at once but raises no notice.
                return (Entity == null) ? null : Entity.JobId;
            }

            set
            {
                // The whole body sits inside this check, so with no contract the changing hook,
                // dirty marking and notification are all skipped.
                if (Entity != null)
                {
                    // All setters here follow one pattern. The hook may rewrite value before the
                    // comparison. Dirty marking and the changed hook run only on a real change.
                    // The notice at the end is raised even when nothing changed.
                    OnJobIdChanging(ref value);
                    // Object.Equals compares strings by content, so writing "J1" over "J1" counts
                    // as no change even if the two are different string instances; null over null
                    // is also no change.
                    if (!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        // Dirty marking here goes through AddConditionalIsDirty, whereas the merge
                        // fields test IsMarkDirty themselves before calling AddIsDirty.
                        AddConditionalIsDirty();
                        // Runs after the write, so a changed hook that reads JobId sees the new
                        // value.
                        OnJobIdChanged();
                    }
                    // Raised on every set while a contract is attached, so bound controls refresh
                    // even when a changing hook has rewritten the value back to the stored one.
                    this.RaisePropertyChanged(() => JobId);
                }
            }        
        }

        public string JobName
        {
            get
            {
                return (Entity == null) ? null : Entity.JobName;
            }

            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    this.RaisePropertyChanged(() => JobName);
                }
            }        
        }

        public string JobType
        {
            get
            {
                return (Entity == null) ? null : Entity.JobType;
            }

            set
            {
                if (Entity != null)
                {
                    OnJobTypeChanging(ref value);
                    if (!Object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }
                    this.RaisePropertyChanged(() => JobType);
                }
            }        
        }

        /// <summary>
        /// A text field separate from JobIntervalTypeId. The calendar range test reads only the id,
        /// so setting this alone never changes isCalendarRange.
        /// </summary>
        public string JobIntervalType
        {
            get
            {
                return (Entity == null) ? null : Entity.JobIntervalType;
            }

            set
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeChanging(ref value);
                    if (!Object.Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                        OnJobIntervalTypeChanged();
                    }
                    this.RaisePropertyChanged(() => JobIntervalType);
                }
            }        
        }

        public string SystemArea
        {
            get
            {
                return (Entity == null) ? null : Entity.SystemArea;
            }

            set
            {
                if (Entity != null)
                {
                    OnSystemAreaChanging(ref value);
                    if (!Object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    this.RaisePropertyChanged(() => SystemArea);
                }
            }        
        }

        /// <summary>
        /// Stored apart from SystemArea; setting the id leaves the name field as it was, and the
        /// reverse holds too.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return (Entity == null) ? null : Entity.SystemAreaId;
            }

            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    this.RaisePropertyChanged(() => SystemAreaId);
                }
            }        
        }

        public string JobCode
        {
            get
            {
                return (Entity == null) ? null : Entity.JobCode;
            }

            set
            {
                if (Entity != null)
                {
                    OnJobCodeChanging(ref value);
                    if (!Object.Equals(Entity.JobCode, value))
                    {
                        Entity.JobCode = value;
                        AddConditionalIsDirty();
                        OnJobCodeChanged();
                    }
                    this.RaisePropertyChanged(() => JobCode);
                }
            }        
        }

        /// <summary>
        /// For calendar interval jobs, initialisation rewrites this field. After construction it
        /// can hold range text such as "6-12 Months" rather than the bare counter.
        /// </summary>
        public string CalenderBasedCounter
        {
            get
            {
                return (Entity == null) ? null : Entity.CalenderBasedCounter;
            }

            // Changing the counter here leaves CalendarCounterValue at the text built during
            // construction, because this setter does not call SetCalendarValues and its hooks are
            // empty.
            set
            {
                if (Entity != null)
                {
                    OnCalenderBasedCounterChanging(ref value);
                    if (!Object.Equals(Entity.CalenderBasedCounter, value))
                    {
                        Entity.CalenderBasedCounter = value;
                        AddConditionalIsDirty();
                        OnCalenderBasedCounterChanged();
                    }
                    this.RaisePropertyChanged(() => CalenderBasedCounter);
                }
            }        
        }

        public string CalenderType
        {
            get
            {
                return (Entity == null) ? null : Entity.CalenderType;
            }

            // As with the counter, the display text keeps the type it had at construction. For
            // example, "3 Months" stays even after the type is set to "Weeks".
            set
            {
                if (Entity != null)
                {
                    OnCalenderTypeChanging(ref value);
                    if (!Object.Equals(Entity.CalenderType, value))
                    {
                        Entity.CalenderType = value;
                        AddConditionalIsDirty();
                        OnCalenderTypeChanged();
                    }
                    this.RaisePropertyChanged(() => CalenderType);
                }
            }        
        }

        /// <summary>
        /// A plain string; no numeric check is made here, so for example "abc" is stored as given.
        /// </summary>
        public string RunningHoursCounter
        {
            get
            {
                return (Entity == null) ? null : Entity.RunningHoursCounter;
            }

            set
            {
                if (Entity != null)
                {
                    OnRunningHoursCounterChanging(ref value);
                    if (!Object.Equals(Entity.RunningHoursCounter, value))
                    {
                        Entity.RunningHoursCounter = value;
                        AddConditionalIsDirty();
                        OnRunningHoursCounterChanged();
                    }
                    this.RaisePropertyChanged(() => RunningHoursCounter);
                }
            }        
        }

        /// <summary>
        /// Stored apart from RunningHoursCounter. Nothing here compares the two, so a range end
        /// below the start is accepted.
        /// </summary>
        public string RunningHoursToRangeCounter
        {
            get
            {
                return (Entity == null) ? null : Entity.RunningHoursToRangeCounter;
            }

            set
            {
                if (Entity != null)
                {
                    OnRunningHoursToRangeCounterChanging(ref value);
                    if (!Object.Equals(Entity.RunningHoursToRangeCounter, value))
                    {
                        Entity.RunningHoursToRangeCounter = value;
                        AddConditionalIsDirty();
                        OnRunningHoursToRangeCounterChanged();
                    }
                    this.RaisePropertyChanged(() => RunningHoursToRangeCounter);
                }
            }        
        }

        /// <summary>
        /// Another string counter. The calendar text is the only counter display built here, so
        /// event, revolution and running hours values reach the view unchanged.
        /// </summary>
        public string EventCounter
        {
            get
            {
                return (Entity == null) ? null : Entity.EventCounter;
            }

            set
            {
                if (Entity != null)
                {
                    OnEventCounterChanging(ref value);
                    if (!Object.Equals(Entity.EventCounter, value))
                    {
                        Entity.EventCounter = value;
                        AddConditionalIsDirty();
                        OnEventCounterChanged();
                    }
                    this.RaisePropertyChanged(() => EventCounter);
                }
            }        
        }

        public string RevolutionCounter
        {
            get
            {
                return (Entity == null) ? null : Entity.RevolutionCounter;
            }

            set
            {
                if (Entity != null)
                {
                    OnRevolutionCounterChanging(ref value);
                    if (!Object.Equals(Entity.RevolutionCounter, value))
                    {
                        Entity.RevolutionCounter = value;
                        AddConditionalIsDirty();
                        OnRevolutionCounterChanged();
                    }
                    this.RaisePropertyChanged(() => RevolutionCounter);
                }
            }        
        }

        public string MlaIndicationTypeId
        {
            get
            {
                return (Entity == null) ? null : Entity.MlaIndicationTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    OnMlaIndicationTypeIdChanging(ref value);
                    if (!Object.Equals(Entity.MlaIndicationTypeId, value))
                    {
                        Entity.MlaIndicationTypeId = value;
                        AddConditionalIsDirty();
                        OnMlaIndicationTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => MlaIndicationTypeId);
                }
            }        
        }

        /// <summary>
        /// Held apart from MlaIndicationTypeId; neither setter updates the other.
        /// </summary>
        public string MlaIndicationType
        {
            get
            {
                return (Entity == null) ? null : Entity.MlaIndicationType;
            }

            set
            {
                if (Entity != null)
                {
                    OnMlaIndicationTypeChanging(ref value);
                    if (!Object.Equals(Entity.MlaIndicationType, value))
                    {
                        Entity.MlaIndicationType = value;
                        AddConditionalIsDirty();
                        OnMlaIndicationTypeChanged();
                    }
                    this.RaisePropertyChanged(() => MlaIndicationType);
                }
            }        
        }

        /// <summary>
        /// Compared against the Calendar key during initialisation to decide whether the counter
        /// gets range text.
        /// </summary>
        public string JobIntervalTypeId
        {
            get
            {
                return (Entity == null) ? null : Entity.JobIntervalTypeId;
            }

            // A later change of id leaves isCalendarRange and CalendarCounterValue as
            // initialisation set them, since only SetCalendarValues writes the range flag.
            set
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeIdChanging(ref value);
                    if (!Object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                        OnJobIntervalTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }        
        }

        #region Calculative Properties
        /// <summary>
        /// Held in a view model field, not on the contract, and its setter calls no dirty helper.
        /// Initialisation derives it from MappedComponentCount, and nothing here refreshes it when
        /// the count changes later.
        /// </summary>
        public Boolean IsMappedComponents
        {
            get { return this._isMappedComponents; }
            set
            {
                // Ignores Set's Boolean result, which the merge setters use to gate dirty marking.
                this.Set<Boolean>(() => this.IsMappedComponents, ref this._isMappedComponents, value);
            }
        }
        /// <summary>
        /// Display text built at initialisation. For example, counter "2" and type "Years" give "2
        /// Years", and a calendar range with upper value 4 gives "2-4 Years". With a null counter
        /// and type the text is a single space, since concatenation treats null as empty. Setting
        /// it directly changes only this text.
        /// </summary>
        public String CalendarCounterValue
        {
            get { return this._calendarCounterValue; }
            set
            {
                // For a calendar range this is written twice during SetCalendarValues: first the
                // plain text, then the range text.
                this.Set<String>(() => this.CalendarCounterValue, ref this._calendarCounterValue, value);
            }
        }
        /// <summary>
        /// Read-only. SetCalendarValues writes its backing field directly, not through Set, and
        /// nothing here raises PropertyChanged for it, so it holds the value from construction.
        /// </summary>
        public Boolean isCalendarRange
        {
            get { return this._isCalendarRange; }
          
        }
        /// <summary>
        /// Kept only in the view model, so the value never reaches the contract through this
        /// property.
        /// </summary>
        public String MergeJobId
        {
            get { return this._mergeJobId; }
            set
            {
                // Set's Boolean result gates the dirty step, and IsMarkDirty gates it again: with
                // marking off, the id is still stored but AddIsDirty is skipped.
                if (this.Set<String>(() => this.MergeJobId, ref this._mergeJobId, value))
                {
                    // IsMarkDirty is read at set time, so a merge value set while marking is off
                    // stays unmarked even after marking is later switched on.
                    if (this.IsMarkDirty)
                    {
                        this.AddIsDirty();
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same rule as MergeJobId. The two are stored independently, so setting one
        /// leaves the other as it was.
        /// </summary>
        public String MergeJobName
        {
            get { return this._mergeJobName; }
            set
            {
                if (this.Set<String>(() => this.MergeJobName, ref this._mergeJobName, value))
                {
                    if (this.IsMarkDirty)
                    {
                        this.AddIsDirty();
                    }
                }
            }
        }


        #endregion



        /// <summary>
        /// Wraps an existing record and starts dirty tracking by default.
        /// </summary>
        public SQLJobDatabaseItemViewModel(SQLJobDatabaseContract entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here and true in the constructor that builds a fresh
        /// contract. OnInitialised computes the display state from the record's values as they
        /// stand.
        /// </summary>
        public SQLJobDatabaseItemViewModel(SQLJobDatabaseContract entity, INavigationContext context, Boolean isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the contract, so the derived fields
            // reflect the record exactly as passed in.
            this.OnInitialised();
        }

        /// <summary>
        /// Defaults to starting dirty tracking, as the entity constructor does.
        /// </summary>
        public SQLJobDatabaseItemViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a blank contract. OnCreated runs before OnInitialised, so any defaults set
        /// there would be visible to the calendar and mapped-count logic.
        /// </summary>
        public SQLJobDatabaseItemViewModel(INavigationContext context, Boolean isStartMarkingDirty) :
            base(new SQLJobDatabaseContract(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base has attached the new contract, so it can write defaults straight
            // onto Entity.
            this.OnCreated();
            // OnCreated is empty, so on this path OnInitialised sees the blank contract exactly as
            // its own constructor left it.
            this.OnInitialised();
        }

        /// <summary>
        /// No initialisation runs here. IsMappedComponents stays false, CalendarCounterValue stays
        /// null and isCalendarRange stays false.
        /// </summary>
        public SQLJobDatabaseItemViewModel()
        {
        }


        /// <summary>
        /// These hooks are public and empty. The setters call them in a fixed order: the changing
        /// hook before the comparison, the changed hook only after a real change.
        /// </summary>
        public void OnJobIdChanging(ref string value)
        {

        }
        /// <summary>
        /// Runs between the dirty mark and PropertyChanged, so at that point the record is already
        /// marked.
        /// </summary>
        public void OnJobIdChanged()
        {

        }
        public void OnJobNameChanging(ref string value)
        {

        }
        public void OnJobNameChanged()
        {

        }
        public void OnJobTypeChanging(ref string value)
        {

        }
        public void OnJobTypeChanged()
        {

        }
        public void OnJobIntervalTypeChanging(ref string value)
        {

        }
        public void OnJobIntervalTypeChanged()
        {

        }
        public void OnSystemAreaChanging(ref string value)
        {

        }
        public void OnSystemAreaChanged()
        {

        }
        public void OnSystemAreaIdChanging(ref string value)
        {

        }
        public void OnSystemAreaIdChanged()
        {

        }
        public void OnJobCodeChanging(ref string value)
        {

        }
        public void OnJobCodeChanged()
        {

        }
        public void OnCalenderBasedCounterChanging(ref string value)
        {

        }
        public void OnCalenderBasedCounterChanged()
        {

        }
        public void OnCalenderTypeChanging(ref string value)
        {

        }
        public void OnCalenderTypeChanged()
        {

        }
        public void OnRunningHoursCounterChanging(ref string value)
        {

        }
        public void OnRunningHoursCounterChanged()
        {

        }
        public void OnRunningHoursToRangeCounterChanging(ref string value)
        {

        }
        public void OnRunningHoursToRangeCounterChanged()
        {

        }
        public void OnEventCounterChanging(ref string value)
        {

        }
        public void OnEventCounterChanged()
        {

        }
        public void OnRevolutionCounterChanging(ref string value)
        {

        }
        public void OnRevolutionCounterChanged()
        {

        }
        /// <summary>
        /// Takes bool? because IsCritical is nullable on the record, so a hook could also turn a
        /// value into null.
        /// </summary>
        public void OnIsCriticalChanging(ref bool? value)
        {

        }
        public void OnIsCriticalChanged()
        {

        }
        /// <summary>
        /// Receives int?, matching the nullable count on the record.
        /// </summary>
        public void OnMappedComponentCountChanging(ref int? value)
        {

        }
        public void OnMappedComponentCountChanged()
        {

        }
        public void OnMlaIndicationTypeIdChanging(ref string value)
        {

        }
        public void OnMlaIndicationTypeIdChanged()
        {

        }
        public void OnMlaIndicationTypeChanging(ref string value)
        {

        }
        public void OnMlaIndicationTypeChanged()
        {

        }
        /// <summary>
        /// The JSA hooks take bool? to match the nullable JsaRequired and JsaPermit properties.
        /// </summary>
        public void OnJsaRequiredChanging(ref bool? value)
        {

        }
        public void OnJsaRequiredChanged()
        {

        }
        public void OnJsaPermitChanging(ref bool? value)
        {

        }
        public void OnJsaPermitChanged()
        {

        }
        public void OnCalendarRangeToValueChanging(ref int? value)
        {

        }
        /// <summary>
        /// Empty, so a new upper range value leaves CalendarCounterValue with the range text built
        /// at construction.
        /// </summary>
        public void OnCalendarRangeToValueChanged()
        {

        }
        public void OnJobIntervalTypeIdChanging(ref string value)
        {

        }
        /// <summary>
        /// Like every changed hook here, this one cannot see the old value, since the write has
        /// already replaced it.
        /// </summary>
        public void OnJobIntervalTypeIdChanged()
        {

        }

        /// <summary>
        /// Runs only for a freshly created contract, before OnInitialised.
        /// </summary>
        private void OnCreated()
        {

        }
    }


}

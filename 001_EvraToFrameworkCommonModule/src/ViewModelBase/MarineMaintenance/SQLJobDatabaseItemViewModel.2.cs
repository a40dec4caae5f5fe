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
    public class SQLJobDatabaseItemViewModel : BaseEntityWrapper<SQLJobDatabaseContract>
    {

        public string JobId
        {
            get
            {
                return (Entity == null) ? null : Entity.JobId;
            }

            set
            {
                if (Entity != null)
                {
                    // All setters here follow one pattern. The hook may rewrite value before the
                    // comparison. Dirty marking and the changed hook run only on a real change.
                    // The notice at the end is raised even when nothing changed.
                    OnJobIdChanging(ref value);
                    if (!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                        OnJobIdChanged();
                    }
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

        public bool? IsCritical
        {
            get
            {
                return (Entity == null) ? default(bool?) : Entity.IsCritical;
            }

            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    this.RaisePropertyChanged(() => IsCritical);
                }
            }        
        }

        public int? MappedComponentCount
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.MappedComponentCount;
            }

            set
            {
                if (Entity != null)
                {
                    OnMappedComponentCountChanging(ref value);
                    if (!Object.Equals(Entity.MappedComponentCount, value))
                    {
                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                        OnMappedComponentCountChanged();
                    }
                    this.RaisePropertyChanged(() => MappedComponentCount);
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

        public bool? JsaRequired
        {
            get
            {
                return (Entity == null) ? default(bool?) : Entity.JsaRequired;
            }

            set
            {
                if (Entity != null)
                {
                    OnJsaRequiredChanging(ref value);
                    if (!Object.Equals(Entity.JsaRequired, value))
                    {
                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                        OnJsaRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => JsaRequired);
                }
            }        
        }

        public bool? JsaPermit
        {
            get
            {
                return (Entity == null) ? default(bool?) : Entity.JsaPermit;
            }

            set
            {
                if (Entity != null)
                {
                    OnJsaPermitChanging(ref value);
                    if (!Object.Equals(Entity.JsaPermit, value))
                    {
                        Entity.JsaPermit = value;
                        AddConditionalIsDirty();
                        OnJsaPermitChanged();
                    }
                    this.RaisePropertyChanged(() => JsaPermit);
                }
            }        
        }

        /// <summary>
        /// The upper end of a calendar range. It is read only when the interval type id matches the
        /// Calendar key. A null value shows as nothing, giving text such as "6- Months".
        /// </summary>
        public int? CalendarRangeToValue
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.CalendarRangeToValue;
            }

            set
            {
                if (Entity != null)
                {
                    OnCalendarRangeToValueChanging(ref value);
                    if (!Object.Equals(Entity.CalendarRangeToValue, value))
                    {
                        Entity.CalendarRangeToValue = value;
                        AddConditionalIsDirty();
                        OnCalendarRangeToValueChanged();
                    }
                    this.RaisePropertyChanged(() => CalendarRangeToValue);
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
        /// Computed once in OnInitialised. Later edits to MappedComponentCount do not update it
        /// unless something assigns it again.
        /// </summary>
        private Boolean _isMappedComponents;
        public Boolean IsMappedComponents
        {
            get { return this._isMappedComponents; }
            set
            {
                this.Set<Boolean>(() => this.IsMappedComponents, ref this._isMappedComponents, value);
            }
        }

        /// <summary>
        /// Filled once in OnInitialised from the counter and the calendar type. It does not follow
        /// later edits to either field.
        /// </summary>
        private String _calendarCounterValue;
        public String CalendarCounterValue
        {
            get { return this._calendarCounterValue; }
            set
            {
                this.Set<String>(() => this.CalendarCounterValue, ref this._calendarCounterValue, value);
            }
        }


        /// <summary>
        /// Read-only from outside. The field is assigned directly in SetCalendarValues, so no
        /// change notice is raised for it.
        /// </summary>
        private Boolean _isCalendarRange;
        public Boolean isCalendarRange
        {
            get { return this._isCalendarRange; }
          
        }



        /// <summary>
        /// Stored only in this view model and never copied to Entity. Set returns true only when
        /// the value changes, so repeated assignments of the same text never mark dirty. Dirty
        /// marking also needs IsMarkDirty to be on.
        /// </summary>
        private String _mergeJobId;
        public String MergeJobId
        {
            get { return this._mergeJobId; }
            set
            {
                if (this.Set<String>(() => this.MergeJobId, ref this._mergeJobId, value))
                {
                    if (this.IsMarkDirty)
                    {
                        this.AddIsDirty();
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as MergeJobId: kept off the record, and marked dirty only on a real change
        /// while IsMarkDirty is on.
        /// </summary>
        private String _mergeJobName;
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
            this.OnInitialised();
        }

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
            this.OnCreated();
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
        /// Order matters. The mapped flag reads only the count. SetCalendarValues reads the counter
        /// before it rewrites it.
        /// </summary>
        private void OnInitialised()
        {
            // True only for a count of 2 or more. A count of 1, 0 or null gives false, because a
            // lifted comparison with null is false.
            IsMappedComponents = MappedComponentCount > 1 && MappedComponentCount!=null;
            SetCalendarValues();
        }

        private void SetCalendarValues()
        {
            // Built before the range rewrite below, so it keeps the single value. For example,
            // counter "6" and type "Months" give "6 Months". Null parts concatenate as empty, so
            // two nulls give a single space.
            CalendarCounterValue = CalenderBasedCounter + " " + CalenderType;
            // String == is an ordinal, case-sensitive comparison. The key is cast with as, so a
            // key that is not a string becomes null and cannot match a non-null id.
            _isCalendarRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar) as String;
            if (isCalendarRange)
            {
                // Writes back through the property setter, so the record itself changes. For
                // example, counter "6", range-to 12 and type "Months" become "6-12 Months". A
                // second run would append again, giving "6-12 Months-12 Months", so this belongs
                // only to a single initialisation.
                CalenderBasedCounter = CalenderBasedCounter + "-" + this.CalendarRangeToValue + " " + CalenderType;    
            }
        }


        /// <summary>
        /// These hooks are public and empty. The setters call them in a fixed order: the changing
        /// hook before the comparison, the changed hook only after a real change.
        /// </summary>
        public void OnJobIdChanging(ref string value)
        {

        }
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
        public void OnIsCriticalChanging(ref bool? value)
        {

        }
        public void OnIsCriticalChanged()
        {

        }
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
        public void OnCalendarRangeToValueChanged()
        {

        }
        public void OnJobIntervalTypeIdChanging(ref string value)
        {

        }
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

/*
 * Exposes one linked job detail response to bindings through two groups of properties. The
 * entity-backed group reads straight from the wrapped entity and, on set, runs a Changing hook,
 * writes and records dirtiness only on a real change, runs a Changed hook, and raises
 * PropertyChanged whenever an entity is present. The display group (calendar and running-hours
 * counters, range flags, combined counter text) lives in view-model fields set through base.Set
 * and never reaches the entity. Constructors either wrap a given entity or create an empty one,
 * then call OnInitialised; the parameterless constructor calls neither. isCalendarRange and
 * IsCalendarRange share one field.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Exporting;
using Telerik.Windows.Controls.GridView;


namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    /// <summary>
    /// DocManLinkedJobDetailResponse ViewModel
    /// </summary>
    public partial class DocManLinkedJobDetailResponseViewModel : BaseEntityWrapper<DocManLinkedJobDetailResponse>
    {

        #region Fields
        #endregion

        #region Properties
        /// <summary>
        /// Entity-backed properties all follow this pattern. With no Entity, the getter returns the
        /// type's default and the setter does nothing. Otherwise the Changing hook may replace the
        /// value by ref before it is compared. The entity is written and dirtiness recorded only
        /// when the value differs. PropertyChanged is raised even when it does not differ.
        /// </summary>
        public string VesId
        {
            get
            {
                // Every read goes to the entity, so a value changed on the entity object directly
                // shows on the next read, though this wrapper raises no PropertyChanged for it.
                return this.Entity != null ? this.Entity.VesId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook runs before the equality check, so a value it rewrites to equal the
                    // current one causes no write and no dirty mark.
                    OnVesIdChanging(ref value);
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                        // Runs after the write and AddConditionalIsDirty, so a Changed hook sees
                        // the new value already stored on the entity.
                        OnVesIdChanged();
                    }
                    // This is raised outside the equality check, so bindings are notified even
                    // when the entity keeps its value.
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// Each setter writes only its own entity field; setting VesName leaves VesId untouched,
        /// and nothing in these setters keeps a name in step with its id.
        /// </summary>
        public string VesName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnVesNameChanging(ref value);
                    if (!object.Equals(this.Entity.VesName, value))
                    {
                        this.Entity.VesName = value;
                        this.AddConditionalIsDirty();
                        OnVesNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesName);
                }
            }
        }

        public string DatId
        {
            get
            {
                return this.Entity != null ? this.Entity.DatId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnDatIdChanging(ref value);
                    if (!object.Equals(this.Entity.DatId, value))
                    {
                        this.Entity.DatId = value;
                        this.AddConditionalIsDirty();
                        OnDatIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.DatId);
                }
            }
        }

        public string PjbId
        {
            get
            {
                return this.Entity != null ? this.Entity.PjbId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Null and empty differ here: with PjbId null, setting it to an empty string
                    // counts as a change, so it is written and the record is marked dirty.
                    OnPjbIdChanging(ref value);
                    if (!object.Equals(this.Entity.PjbId, value))
                    {
                        this.Entity.PjbId = value;
                        this.AddConditionalIsDirty();
                        OnPjbIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PjbId);
                }
            }
        }

        public string PjbName
        {
            get
            {
                return this.Entity != null ? this.Entity.PjbName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPjbNameChanging(ref value);
                    if (!object.Equals(this.Entity.PjbName, value))
                    {
                        this.Entity.PjbName = value;
                        this.AddConditionalIsDirty();
                        OnPjbNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.PjbName);
                }
            }
        }

        public string JobType
        {
            get
            {
                return this.Entity != null ? this.Entity.JobType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnJobTypeChanging(ref value);
                    if (!object.Equals(this.Entity.JobType, value))
                    {
                        this.Entity.JobType = value;
                        this.AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobType);
                }
            }
        }

        public string JobIntervalType
        {
            get
            {
                return this.Entity != null ? this.Entity.JobIntervalType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnJobIntervalTypeChanging(ref value);
                    if (!object.Equals(this.Entity.JobIntervalType, value))
                    {
                        this.Entity.JobIntervalType = value;
                        this.AddConditionalIsDirty();
                        OnJobIntervalTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobIntervalType);
                }
            }
        }

        /// <summary>
        /// JobIntervalTypeId and JobIntervalType are separate entity fields; setting the id neither
        /// looks up nor clears the type text.
        /// </summary>
        public string JobIntervalTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.JobIntervalTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnJobIntervalTypeIdChanging(ref value);
                    if (!object.Equals(this.Entity.JobIntervalTypeId, value))
                    {
                        this.Entity.JobIntervalTypeId = value;
                        this.AddConditionalIsDirty();
                        OnJobIntervalTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobIntervalTypeId);
                }
            }
        }

        public string PjiId
        {
            get
            {
                return this.Entity != null ? this.Entity.PjiId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPjiIdChanging(ref value);
                    if (!object.Equals(this.Entity.PjiId, value))
                    {
                        this.Entity.PjiId = value;
                        this.AddConditionalIsDirty();
                        OnPjiIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PjiId);
                }
            }
        }

        public bool IsCalendar
        {
            get
            {
                // Without an entity this returns false, which a binding cannot tell apart from an
                // entity whose IsCalendar is false.
                return this.Entity != null ? this.Entity.IsCalendar : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsCalendarChanging(ref value);
                    // Neither isCalendarRange nor IsCalendarRange reads IsCalendar, so changing it
                    // here leaves the range flags and counter texts as they are.
                    if (!object.Equals(this.Entity.IsCalendar, value))
                    {
                        this.Entity.IsCalendar = value;
                        this.AddConditionalIsDirty();
                        OnIsCalendarChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsCalendar);
                }
            }
        }

        public string PjvIntervalValue
        {
            get
            {
                return this.Entity != null ? this.Entity.PjvIntervalValue : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPjvIntervalValueChanging(ref value);
                    if (!object.Equals(this.Entity.PjvIntervalValue, value))
                    {
                        this.Entity.PjvIntervalValue = value;
                        this.AddConditionalIsDirty();
                        OnPjvIntervalValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.PjvIntervalValue);
                }
            }
        }

        /// <summary>
        /// Both interval values are held as text, with no parsing or check on set, and nothing here
        /// ties PjvIntervalToValue to PjvIntervalValue.
        /// </summary>
        public string PjvIntervalToValue
        {
            get
            {
                return this.Entity != null ? this.Entity.PjvIntervalToValue : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPjvIntervalToValueChanging(ref value);
                    if (!object.Equals(this.Entity.PjvIntervalToValue, value))
                    {
                        this.Entity.PjvIntervalToValue = value;
                        this.AddConditionalIsDirty();
                        OnPjvIntervalToValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.PjvIntervalToValue);
                }
            }
        }

        public string PjiShortName
        {
            get
            {
                return this.Entity != null ? this.Entity.PjiShortName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPjiShortNameChanging(ref value);
                    if (!object.Equals(this.Entity.PjiShortName, value))
                    {
                        this.Entity.PjiShortName = value;
                        this.AddConditionalIsDirty();
                        OnPjiShortNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.PjiShortName);
                }
            }
        }

        public int MappedComponentCount
        {
            get
            {
                // Returns 0 when no entity is wrapped. IsMappedComponents is a separate view-model
                // field, so changing this count does not update it.
                return this.Entity != null ? this.Entity.MappedComponentCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // No range check happens in this setter, so any int, negative included,
                    // reaches the entity unless a Changing hook rewrites it.
                    OnMappedComponentCountChanging(ref value);
                    // object.Equals boxes both ints and compares them by value, so an unchanged
                    // count is skipped here.
                    if (!object.Equals(this.Entity.MappedComponentCount, value))
                    {
                        this.Entity.MappedComponentCount = value;
                        this.AddConditionalIsDirty();
                        OnMappedComponentCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.MappedComponentCount);
                }
            }
        }

        public bool JsaRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.JsaRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Toggling a flag on and then off again is two real changes, each calling
                    // AddConditionalIsDirty; nothing in this setter clears dirtiness when the
                    // original value returns.
                    OnJsaRequiredChanging(ref value);
                    if (!object.Equals(this.Entity.JsaRequired, value))
                    {
                        this.Entity.JsaRequired = value;
                        this.AddConditionalIsDirty();
                        OnJsaRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.JsaRequired);
                }
            }
        }

        public string SystemArea
        {
            get
            {
                return this.Entity != null ? this.Entity.SystemArea : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnSystemAreaChanging(ref value);
                    if (!object.Equals(this.Entity.SystemArea, value))
                    {
                        this.Entity.SystemArea = value;
                        this.AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    this.RaisePropertyChanged(() => this.SystemArea);
                }
            }
        }

        public string IndicationTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.IndicationTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIndicationTypeIdChanging(ref value);
                    if (!object.Equals(this.Entity.IndicationTypeId, value))
                    {
                        this.Entity.IndicationTypeId = value;
                        this.AddConditionalIsDirty();
                        OnIndicationTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.IndicationTypeId);
                }
            }
        }

        public bool CertificationAndTrainingRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.CertificationAndTrainingRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCertificationAndTrainingRequiredChanging(ref value);
                    if (!object.Equals(this.Entity.CertificationAndTrainingRequired, value))
                    {
                        this.Entity.CertificationAndTrainingRequired = value;
                        this.AddConditionalIsDirty();
                        OnCertificationAndTrainingRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.CertificationAndTrainingRequired);
                }
            }
        }

        public bool ToolsAndJigsRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.ToolsAndJigsRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnToolsAndJigsRequiredChanging(ref value);
                    if (!object.Equals(this.Entity.ToolsAndJigsRequired, value))
                    {
                        this.Entity.ToolsAndJigsRequired = value;
                        this.AddConditionalIsDirty();
                        OnToolsAndJigsRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.ToolsAndJigsRequired);
                }
            }
        }

        /// <summary>
        /// The calendar and running-hours counters are filled only from the entity in
        /// OnInitialised. Later edits to PjvIntervalValue, PjvIntervalToValue or PjiShortName do
        /// not refresh them.
        /// </summary>
        public string CalendarBasedCounter
        {
            get
            {
                return _calendarBasedCounter;
            }
            set
            {
                // base.Set stores the value and raises PropertyChanged only when it differs, and
                // never calls AddConditionalIsDirty, so edits to this and the other display fields
                // leave both the entity and the dirty state untouched.
                base.Set(() => CalendarBasedCounter, ref _calendarBasedCounter, value);
            }
        }

        public string CalendarType
        {
            get
            {
                return _calendarType;
            }
            set
            {
                base.Set(() => CalendarType, ref _calendarType, value);
            }
        }

        public string CalendarToRangeValue
        {
            get
            {
                return _calendarToRangeValue;
            }
            set
            {
                // Assigning the to-range text does not set IsCalendarRange or isCalendarRange; the
                // range flag is kept separately.
                base.Set(() => CalendarToRangeValue, ref _calendarToRangeValue, value);
            }
        }

        public string RunningHoursCounter
        {
            get
            {
                return _runningHoursCounter;
            }
            set
            {
                // The running-hours counter and its to-range text are kept apart from the calendar
                // pair; setting one group does not recompute the other.
                base.Set(() => RunningHoursCounter, ref _runningHoursCounter, value);
            }
        }

        public string RunningHrsToRangeValue
        {
            get
            {
                return _runningHrsToRangeValue;
            }
            set
            {
                // Setting this does not set IsRunningHrsRange, which has no setter in this class.
                base.Set(() => RunningHrsToRangeValue, ref _runningHrsToRangeValue, value);
            }
        }

        public bool IsMappedComponents
        {
            get
            {
                return _isMappedComponents;
            }
            set
            {
                base.Set(() => IsMappedComponents, ref _isMappedComponents, value);
            }
        }

        /// <summary>
        /// This holds the combined text shown for a calendar interval: the counter, an optional
        /// "-to" part, then the type.
        /// </summary>
        public string CalendarCounterValue
        {
            get
            {
                return _calendarCounterValue;
            }
            set
            {
                // Stored as given rather than rebuilt: setting CalendarBasedCounter,
                // CalendarToRangeValue or CalendarType later does not refresh this text, so a
                // caller changing them must assign it as well.
                base.Set(() => CalendarCounterValue, ref _calendarCounterValue, value);
            }
        }

        /// <summary>
        /// This is read-only and set only in OnInitialised. Its lower-case name is the binding
        /// path, so renaming it affects any binding that uses it.
        /// </summary>
        public bool isCalendarRange
        {
            get
            {
                return _isCalendarRange;
            }
        }

        public bool IsRunningHrsRange
        {
            get
            {
                // Getter only, with no setter or notification for this name in the class, so a
                // two-way binding cannot write it.
                return _isRunningHrsRange;
            }
        }

        public bool IsRoundJob
        {
            get
            {
                // Read-only in the same way; no property setter in this class assigns _isRoundJob.
                return _isRoundJob;
            }
        }
        #endregion

        #region Default Constructors
        /// <summary>
        /// This wraps an existing entity. It passes false as the third base argument and skips
        /// OnCreated, so only OnInitialised derives the display fields.
        /// </summary>
        public DocManLinkedJobDetailResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedJobDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called after the base constructor has stored the entity, so OnInitialised sees this
            // instance's data through the entity-backed getters rather than their no-entity
            // defaults.
            OnInitialised();
        }
        /// <summary>
        /// Dirty marking starts on (true) when the caller does not choose.
        /// </summary>
        public DocManLinkedJobDetailResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedJobDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// This wraps a new, empty entity and passes true as the third base argument. OnCreated
        /// runs before OnInitialised, so any set-up added there is visible when the display fields
        /// are derived.
        /// </summary>
        public DocManLinkedJobDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedJobDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This creates a new entity but chains to the entity-taking constructor. That path passes
        /// false as the third base argument and never runs OnCreated, unlike the (context, bool)
        /// overload.
        /// </summary>
        public DocManLinkedJobDetailResponseViewModel(INavigationContext context)
            : this(new EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedJobDetailResponse(), context, true)
        {

        }
        /// <summary>
        /// Neither OnCreated nor OnInitialised runs here. The derived fields and flags stay at
        /// their defaults until they are set some other way.
        /// </summary>
        public DocManLinkedJobDetailResponseViewModel()
        {

        }
        /// <summary>
        /// Private with an empty body, so the (context, bool) constructor adds nothing before
        /// OnInitialised; set-up placed here would affect only that constructor, not the (context)
        /// overload.
        /// </summary>
        private void OnCreated()
        {

        }
        #endregion

        #region Partial Methods
        /// <summary>
        /// Each Changing hook receives the incoming value by ref and may replace it. Each Changed
        /// hook runs only after the entity has taken a new value.
        /// </summary>
        partial void OnSystemAreaChanging(ref string value);
        /// <summary>
        /// C# removes a call to a partial void method that has no implementing declaration,
        /// arguments included, so for any such hook the setter runs as if the call were absent and
        /// the incoming value reaches the equality check unchanged.
        /// </summary>
        partial void OnSystemAreaChanged();
        partial void OnJsaRequiredChanging(ref bool value);
        partial void OnJsaRequiredChanged();
        partial void OnMappedComponentCountChanging(ref int value);
        partial void OnMappedComponentCountChanged();
        partial void OnPjiShortNameChanging(ref string value);
        partial void OnPjiShortNameChanged();
        partial void OnPjvIntervalToValueChanging(ref string value);
        partial void OnPjvIntervalToValueChanged();
        partial void OnPjvIntervalValueChanging(ref string value);
        partial void OnPjvIntervalValueChanged();
        partial void OnIsCalendarChanging(ref bool value);
        partial void OnIsCalendarChanged();
        partial void OnPjiIdChanging(ref string value);
        partial void OnPjiIdChanged();
        partial void OnJobIntervalTypeIdChanging(ref string value);
        partial void OnJobIntervalTypeIdChanged();
        partial void OnJobIntervalTypeChanging(ref string value);
        partial void OnJobIntervalTypeChanged();
        partial void OnJobTypeChanging(ref string value);
        partial void OnJobTypeChanged();
        partial void OnPjbNameChanging(ref string value);
        partial void OnPjbNameChanged();
        partial void OnPjbIdChanging(ref string value);
        partial void OnPjbIdChanged();
        partial void OnDatIdChanging(ref string value);
        partial void OnDatIdChanged();
        partial void OnVesNameChanging(ref string value);
        partial void OnVesNameChanged();
        /// <summary>
        /// The Changing hooks run only when an entity is wrapped, because every setter checks
        /// Entity first.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnIndicationTypeIdChanging(ref string value);
        partial void OnIndicationTypeIdChanged();
        /// <summary>
        /// Hooks on bool and int properties also take their values by ref. Example: the entity's
        /// ToolsAndJigsRequired is false, a caller sets true and a hook rewrites it to false; the
        /// equality check then finds no change, so nothing is written or marked dirty, yet
        /// PropertyChanged still fires and the binding rereads false.
        /// </summary>
        partial void OnToolsAndJigsRequiredChanging(ref bool value);
        partial void OnToolsAndJigsRequiredChanged();
        partial void OnCertificationAndTrainingRequiredChanging(ref bool value);
        partial void OnCertificationAndTrainingRequiredChanged();
        #endregion

        /// <summary>
        /// Writable twin of isCalendarRange: both read _isCalendarRange, so a value set here is
        /// also what the lower-case property returns.
        /// </summary>
        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
            set
            {
                // There is no equality check, so every assignment writes the field, even with the
                // same value, unlike the base.Set properties above.
                _isCalendarRange = value;
                // Raises PropertyChanged for IsCalendarRange only, so a binding on the lower-case
                // isCalendarRange picks up the new value only when it next re-reads for another
                // reason.
                RaisePropertyChanged(() => IsCalendarRange);
            }
        }
    }
}

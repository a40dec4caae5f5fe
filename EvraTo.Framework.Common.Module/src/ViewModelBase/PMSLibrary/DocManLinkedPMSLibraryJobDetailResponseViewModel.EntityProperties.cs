/*
 * Exposes a planned maintenance library job for binding in two layers. Entity-backed properties
 * read and write the response record. View-only properties live in the wrapper's own fields and
 * never reach the entity. Each entity setter first passes the incoming value by reference to a
 * Changing hook and then compares the resulting value with the stored one. Only on a difference
 * does it assign the value, mark the record dirty and call the Changed hook. The notification
 * follows in every case while an entity exists. The view-only properties go through Set, and the
 * two range flags have getters only.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    /// <summary>
    /// Wraps a planned maintenance job linked from the library and derives readable interval text
    /// for it. The derived text is built once in OnInitialised and is not updated by later edits to
    /// the interval properties.
    /// </summary>
    public partial class DocManLinkedPMSLibraryJobDetailResponseViewModel : BaseEntityWrapper<DocManLinkedPMSLibraryJobDetailResponse>
    {
        #region Constructors

        /// <summary>
        /// Wraps an existing response. OnInitialised runs after the base constructor has received
        /// the entity, so it works from the values that came in.
        /// </summary>
        public DocManLinkedPMSLibraryJobDetailResponseViewModel(DocManLinkedPMSLibraryJobDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and gets the OnInitialised call through the chained
        /// constructor.
        /// </summary>
        public DocManLinkedPMSLibraryJobDetailResponseViewModel(DocManLinkedPMSLibraryJobDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Runs OnCreated and then OnInitialised, so the interval text comes from whatever the new
        /// entity holds.
        /// </summary>
        public DocManLinkedPMSLibraryJobDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DocManLinkedPMSLibraryJobDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so anything it sets on the new entity is already in place when
            // OnInitialised reads it. Its body is empty, so for now the record reaches
            // OnInitialised unchanged.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Goes through the entity constructor, so OnInitialised runs but OnCreated does not.
        /// </summary>
        public DocManLinkedPMSLibraryJobDetailResponseViewModel(INavigationContext context) : this(new DocManLinkedPMSLibraryJobDetailResponse(), context, true)
        {
        }

        /// <summary>
        /// No entity and no OnInitialised. Every derived counter stays null and both range flags
        /// stay false.
        /// </summary>
        public DocManLinkedPMSLibraryJobDetailResponseViewModel()
        {
        }

        #endregion Constructors 

        #region Public API
        public string JobId 
        {
            // Returns null both when there is no entity and when the stored id is null.
            get { return Entity != null ? Entity.JobId : null; }
            set 
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison and may replace value. What gets
                    // compared and stored is whatever the hook leaves behind. It runs even when
                    // the incoming value equals the stored one.
                    OnJobIdChanging(ref value);
                    if(!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                        // This runs after the entity is updated and marked dirty, so a body added
                        // to the hook would see the new value.
                        OnJobIdChanged();
                    }
                    // The notification goes out whether or not the value changed, but never when
                    // Entity is null.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set 
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if(!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : null; }
            set 
            {
                if (Entity != null)
                {
                    OnSystemAreaChanging(ref value);
                    if(!Object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        public string JobType
        {
            get { return Entity != null ? Entity.JobType : null; }
            set 
            {
                if (Entity != null)
                {
                    OnJobTypeChanging(ref value);
                    if(!Object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        /// <summary>
        /// Nothing in this setter touches the view-only counter or range properties, and its
        /// Changed hook is empty.
        /// </summary>
        public string JobIntervalType
        {
            get { return Entity != null ? Entity.JobIntervalType : null; }
            set 
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeChanging(ref value);
                    if(!Object.Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                        // Because this hook is empty, editing the interval type does not update
                        // the derived counter text.
                        OnJobIntervalTypeChanged();
                    }
                    RaisePropertyChanged(() => JobIntervalType);
                }
            }
        }

        /// <summary>
        /// The id is kept separately from JobIntervalType, and setting one never updates the other.
        /// </summary>
        public string JobIntervalTypeId
        {
            get { return Entity != null ? Entity.JobIntervalTypeId : null; }
            set 
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeIdChanging(ref value);
                    if(!Object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                        OnJobIntervalTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public string PjiId
        {
            get { return Entity != null ? Entity.PjiId : null; }
            set 
            {
                if (Entity != null)
                {
                    OnPjiIdChanging(ref value);
                    if(!Object.Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                        OnPjiIdChanged();
                    }
                    RaisePropertyChanged(() => PjiId);
                }
            }
        }

        /// <summary>
        /// With no entity this reads false, the same as a record that stores false.
        /// </summary>
        public bool IsCalendar
        {
            get { return Entity != null ? Entity.IsCalendar : default(bool); }
            set 
            {
                if (Entity != null)
                {
                    OnIsCalendarChanging(ref value);
                    // The bool is boxed for Object.Equals but compared by value, so setting the
                    // same flag again does not mark the record dirty.
                    if(!Object.Equals(Entity.IsCalendar, value))
                    {
                        Entity.IsCalendar = value;
                        AddConditionalIsDirty();
                        OnIsCalendarChanged();
                    }
                    RaisePropertyChanged(() => IsCalendar);
                }
            }
        }

        /// <summary>
        /// The interval is held as text with no parsing, so "10" and "10.0" differ, and so do ""
        /// and null.
        /// </summary>
        public string PjvIntervalValue
        {
            get { return Entity != null ? Entity.PjvIntervalValue : null; }
            set 
            {
                if (Entity != null)
                {
                    OnPjvIntervalValueChanging(ref value);
                    if(!Object.Equals(Entity.PjvIntervalValue, value))
                    {
                        Entity.PjvIntervalValue = value;
                        AddConditionalIsDirty();
                        OnPjvIntervalValueChanged();
                    }
                    RaisePropertyChanged(() => PjvIntervalValue);
                }
            }
        }

        /// <summary>
        /// The upper bound is kept independently of PjvIntervalValue. No check here keeps it at or
        /// above the lower value.
        /// </summary>
        public string PjvIntervalToValue
        {
            get { return Entity != null ? Entity.PjvIntervalToValue : null; }
            set 
            {
                if (Entity != null)
                {
                    OnPjvIntervalToValueChanging(ref value);
                    if(!Object.Equals(Entity.PjvIntervalToValue, value))
                    {
                        Entity.PjvIntervalToValue = value;
                        AddConditionalIsDirty();
                        OnPjvIntervalToValueChanged();
                    }
                    RaisePropertyChanged(() => PjvIntervalToValue);
                }
            }
        }

        public string PjiShortName
        {
            get { return Entity != null ? Entity.PjiShortName : null; }
            set 
            {
                if (Entity != null)
                {
                    OnPjiShortNameChanging(ref value);
                    if(!Object.Equals(Entity.PjiShortName, value))
                    {
                        Entity.PjiShortName = value;
                        AddConditionalIsDirty();
                        OnPjiShortNameChanged();
                    }
                    RaisePropertyChanged(() => PjiShortName);
                }
            }
        }

        /// <summary>
        /// A missing entity reads as false, the same as a job whose flag is off.
        /// </summary>
        public bool JsaRequired
        {
            get { return Entity != null ? Entity.JsaRequired : default(bool); }
            set 
            {
                if (Entity != null)
                {
                    OnJsaRequiredChanging(ref value);
                    if(!Object.Equals(Entity.JsaRequired, value))
                    {
                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                        OnJsaRequiredChanged();
                    }
                    RaisePropertyChanged(() => JsaRequired);
                }
            }
        }

        #endregion Public API
        #region Non-DTO properties

        /// <summary>
        /// This is kept in the wrapper's own field and never written to Entity. Setting it never
        /// calls AddConditionalIsDirty.
        /// </summary>
        public string CalendarBasedCounter
        {
            get { return _calendarBasedCounter; }
            set
            {
                // Set receives the backing field by reference and takes the property name for the
                // notification from the expression.
                Set(() => CalendarBasedCounter, ref _calendarBasedCounter, value);
            }
        }
        /// <summary>
        /// Like the other view-only values, this is not part of the entity and leaves its dirty
        /// state alone.
        /// </summary>
        public string CalendarType
        {
            get { return _calendarType; }
            set
            {
                Set(() => CalendarType, ref _calendarType, value);
            }
        }
       /// <summary>
       /// This is stored independently of PjvIntervalToValue, so changes to either one do not reach
       /// the other.
       /// </summary>
       public string CalendarToRangeValue
        {
            get { return _calendarToRangeValue; }
            set
            {
                Set(() => CalendarToRangeValue, ref _calendarToRangeValue, value);
            }
        }
        /// <summary>
        /// This is a separate text field from CalendarBasedCounter. A job can have both filled or
        /// either one empty.
        /// </summary>
        public string RunningHoursCounter
        {
            get { return _runningHoursCounter; }
            set
            {
                Set(() => RunningHoursCounter, ref _runningHoursCounter, value);
            }
        }
       
        /// <summary>
        /// Editing PjvIntervalToValue afterwards leaves this text as it was.
        /// </summary>
        public string RunningHrsToRangeValue
        {
            get { return _runningHrsToRangeValue; }
            set
            {
                Set(() => RunningHrsToRangeValue, ref _runningHrsToRangeValue, value);
            }
        }

        /// <summary>
        /// This flag is kept in the wrapper only, and changing it does not touch the entity or mark
        /// it dirty.
        /// </summary>
        public bool IsMappedComponents
        {
            get { return _isMappedComponents; }
            set
            {
                Set(() => IsMappedComponents, ref _isMappedComponents, value);
            }
        }
        /// <summary>
        /// This is separate from CalendarBasedCounter, and each has its own backing field and
        /// notification.
        /// </summary>
        public string CalendarCounterValue
        {
            get { return _calendarCounterValue; }
            set
            {
                Set(() => CalendarCounterValue, ref _calendarCounterValue, value);
            }
        }
        /// <summary>
        /// Has no setter. OnInitialised assigns the field directly and raises the change itself.
        /// </summary>
        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
        }
        /// <summary>
        /// Together with IsCalendarRange, this has only a getter, so bindings can read it but never
        /// write it.
        /// </summary>
        public bool IsRunningHrsRange
        {
            get { return _isRunningHrsRange; }
        }
        #endregion

        #region Partial methods

        /// <summary>
        /// Only the constructor that creates a new entity with an explicit flag calls this.
        /// </summary>
        private void OnCreated() { }

        /// <summary>
        /// Each Changing hook receives the setter's local value by reference, and whatever it
        /// assigns is what gets compared and stored. All of these bodies are empty, so the value
        /// passes through unchanged.
        /// </summary>
        private void OnSystemAreaChanging(ref string value) { }
        private void OnSystemAreaChanged() { }

        private void OnJsaRequiredChanging(ref bool value) { }
        /// <summary>
        /// Changed hooks run only when the stored value really changed, and always after
        /// AddConditionalIsDirty.
        /// </summary>
        private void OnJsaRequiredChanged() { }

        private void OnMappedComponentCountChanging(ref int? value) { }
        private void OnMappedComponentCountChanged() { }

        private void OnPjiShortNameChanging(ref string value) { }
        private void OnPjiShortNameChanged() { }

        private void OnPjvIntervalToValueChanging(ref string value) { }
        private void OnPjvIntervalToValueChanged() { }

        private void OnPjvIntervalValueChanging(ref string value) { }
        private void OnPjvIntervalValueChanged() { }

        /// <summary>
        /// These hooks belong to the IsCalendar setter. Because they are empty, the IsCalendarRange
        /// and IsRunningHrsRange flags are not recomputed when the calendar flag changes.
        /// </summary>
        private void OnIsCalendarChanging(ref bool value) { }
        private void OnIsCalendarChanged() { }

        private void OnPjiIdChanging(ref string value) { }
        private void OnPjiIdChanged() { }

        private void OnJobIntervalTypeIdChanging(ref string value) { }
        private void OnJobIntervalTypeIdChanged() { }

        private void OnJobIntervalTypeChanging(ref string value) { }
        private void OnJobIntervalTypeChanged() { }

        private void OnJobTypeChanging(ref string value) { }
        private void OnJobTypeChanged() { }

        private void OnJobNameChanging(ref string value) { }
        private void OnJobNameChanged() { }

        /// <summary>
        /// The JobId hooks follow the same rules as the rest: the first may rewrite the incoming id
        /// before the comparison, and the second runs only after a real change.
        /// </summary>
        private void OnJobIdChanging(ref string value) { }
        private void OnJobIdChanged() { }

        #endregion Partial methods
    }
}

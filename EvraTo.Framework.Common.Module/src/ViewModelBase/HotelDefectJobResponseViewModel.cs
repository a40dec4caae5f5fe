/*
 * Wraps one hotel-defect job list entry for binding and selection. Entity-backed properties fall
 * back to null with no entity, write only to a loaded entity, mark the wrapper dirty on a real
 * change and raise the change notification on every write. Both constructors end with
 * OnInitialised, which sets IsMappedComponents once from MappedComponentCount. CalendarSubtype is
 * a read-only display string rebuilt from the calendar counter and type on each read.
 * IsMappedComponents and IsJobSelectable are wrapper state outside the entity, and
 * IsSelectedChanged is an optional callback run by RaiseIsSelectedChanged.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectJobResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<HotelDefectJobResponse>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HotelDefectJobResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HotelDefectJobResponse(), context, true)
        {
            // OnInitialised runs after base(...) has stored the new entity, so
            // MappedComponentCount is read from it rather than from a missing entity.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectJobResponseViewModel(HotelDefectJobResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // With a null entity MappedComponentCount reads as null, so IsMappedComponents stays
            // false and no notification is raised.
            OnInitialised();
        }

        #region Private Fields
        /// <summary>
        /// Optional callback raised by RaiseIsSelectedChanged. The method checks for null before
        /// calling it.
        /// </summary>
        public Action IsSelectedChanged;

        /// <summary>
        /// These selection and mapping fields back properties declared in the other part of this
        /// partial class.
        /// </summary>
        private bool _isSelected;
        private bool _isJobSelectable;
        /// <summary>
        /// Backing store for IsMappedComponents, written both by OnInitialised and by the property
        /// setter.
        /// </summary>
        private bool _isMappedComponents;

        #endregion Private Fields

        //Entity props

        public string JobId
        {
            get
            {
                return (Entity != null) ? Entity.JobId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by content, and null equals null, so
                    // assigning the same id again does not mark the wrapper dirty; the string
                    // properties below behave the same way.
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised for every write to a loaded entity, even an unchanged one; writes
                    // while Entity is null raise nothing.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get
            {
                return (Entity != null) ? Entity.JobName : null;
            }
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

        public string JobType
        {
            get
            {
                return (Entity != null) ? Entity.JobType : null;
            }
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

        public string JobIntervalType
        {
            get
            {
                return (Entity != null) ? Entity.JobIntervalType : null;
            }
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

        /// <summary>
        /// A nullable date. With no entity, or with no date stored, this reads as null.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                // Null both without an entity and when the entity holds no date; the two cannot be
                // told apart through this property.
                return (Entity != null) ? Entity.UpdatedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Both DateTime? values are boxed, so two nulls compare equal and two dates
                    // compare by ticks; DateTime.Equals ignores Kind, so the same ticks as Utc and
                    // as Local count as unchanged.
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string SystemArea
        {
            get
            {
                return (Entity != null) ? Entity.SystemArea : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        // SystemArea and SystemAreaId are separate entity fields; setting one
                        // never updates the other, so callers must keep them in step.
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return (Entity != null) ? Entity.SystemAreaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string JobCode
        {
            get
            {
                return (Entity != null) ? Entity.JobCode : null;
            }
            set
            {
                // Writes to a wrapper with no entity are dropped silently, so reading JobCode back
                // afterwards still gives null.
                if (Entity != null)
                {
                    if (!Equals(Entity.JobCode, value))
                    {
                        Entity.JobCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobCode);
                }
            }
        }

        public string CalendarBasedCounter
        {
            get
            {
                return (Entity != null) ? Entity.CalendarBasedCounter : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CalendarBasedCounter, value))
                    {
                        // Stored as text, so nothing here checks that the counter is numeric;
                        // CalendarSubtype joins whatever string is held.
                        Entity.CalendarBasedCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CalendarBasedCounter);
                }
            }
        }

        public string CalendarType
        {
            get
            {
                return (Entity != null) ? Entity.CalendarType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CalendarType, value))
                    {
                        Entity.CalendarType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CalendarType);
                }
            }
        }

        /// <summary>
        /// This and the other counters below are plain strings passed through to the entity,
        /// neither parsed nor validated.
        /// </summary>
        public string RunningHoursCounter
        {
            get
            {
                return (Entity != null) ? Entity.RunningHoursCounter : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunningHoursCounter, value))
                    {
                        Entity.RunningHoursCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RunningHoursCounter);
                }
            }
        }

        public string RunningHoursToRangeCounter
        {
            get
            {
                return (Entity != null) ? Entity.RunningHoursToRangeCounter : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunningHoursToRangeCounter, value))
                    {
                        Entity.RunningHoursToRangeCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RunningHoursToRangeCounter);
                }
            }
        }

        public string EventCounter
        {
            get
            {
                return (Entity != null) ? Entity.EventCounter : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventCounter, value))
                    {
                        Entity.EventCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventCounter);
                }
            }
        }

        public string RevolutionCounter
        {
            get
            {
                return (Entity != null) ? Entity.RevolutionCounter : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RevolutionCounter, value))
                    {
                        Entity.RevolutionCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RevolutionCounter);
                }
            }
        }

        /// <summary>
        /// Nullable so that a missing entity reads as null rather than false. Unlike the other job
        /// wrappers, this one keeps "unknown" apart from "not critical".
        /// </summary>
        public bool? IsCritical
        {
            get
            {
                // The entity field is itself nullable, since the setter stores a bool? in it, so a
                // stored null also reads as null.
                return (Entity != null) ? Entity.IsCritical : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on two boxed bool? values treats null and null as equal, so clearing
                    // an already cleared flag does not dirty the wrapper, while going from true to
                    // null does.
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
        /// Null means the count is unknown. OnInitialised treats null the same as 0 or 1.
        /// </summary>
        public int? MappedComponentCount
        {
            get
            {
                return (Entity != null) ? Entity.MappedComponentCount : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Compared by value after boxing: 2 over 2 is no change, while 0 to null is a
                    // change and marks the wrapper dirty.
                    if (!Equals(Entity.MappedComponentCount, value))
                    {
                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }

        public string MlaIndicationTypeId
        {
            get
            {
                return (Entity != null) ? Entity.MlaIndicationTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // MlaIndicationTypeId and MlaIndicationType are stored independently; nothing
                    // here looks the name up from the id or the reverse.
                    if (!Equals(Entity.MlaIndicationTypeId, value))
                    {
                        Entity.MlaIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIndicationTypeId);
                }
            }
        }

        public string MlaIndicationType
        {
            get
            {
                return (Entity != null) ? Entity.MlaIndicationType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIndicationType, value))
                    {
                        Entity.MlaIndicationType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIndicationType);
                }
            }
        }



        /// <summary>
        /// Sets the flag only when more than one component is mapped, for example 2 or more. A
        /// count of 1 leaves it false. The flag is never reset here and is not recomputed when
        /// MappedComponentCount changes later.
        /// </summary>
        private void OnInitialised()
        {
            // C# lifted comparison already makes null > 1 false, so the null test only makes that
            // case explicit. Trace: a count of 3 gives 3 > 1 and the flag turns true; a count of 1
            // or null skips the block.
            if (this.MappedComponentCount != null && this.MappedComponentCount > 1)
            {
                // Writes the field instead of going through the IsMappedComponents setter, then
                // raises the same notification by hand; the effect matches using the setter.
                _isMappedComponents = true;
                RaisePropertyChanged(() => IsMappedComponents);
            }
        }

        #region Public Properties
        /// <summary>
        /// A display string built by plain concatenation, for example "6" + " " + "Months" gives "6
        /// Months". Null parts become empty, so two nulls give a single space. No change
        /// notification is raised when either source property changes.
        /// </summary>
        public string CalendarSubtype
        {
            // Rebuilt from the current entity values on every read, so the text is current
            // whenever a view asks for it again.
            get { return this.CalendarBasedCounter + " " + this.CalendarType; }
        }
        #endregion Public Properties

        #region Private Methods
        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                // Invoked synchronously; an exception from the callback propagates out of
                // RaiseIsSelectedChanged.
                IsSelectedChanged();
            }
        }
        #endregion Private Methods

        public bool IsMappedComponents
        {
            // Reads only the field; it is not recomputed from MappedComponentCount on access.
            get { return _isMappedComponents; }
            set
            {
                // Written without an equality check or dirty marking, so every assignment raises a
                // notification and the entity is never touched.
                _isMappedComponents = value;
                RaisePropertyChanged(() => IsMappedComponents);
            }
        }

        /// <summary>
        /// Starts true, so every new wrapper is selectable until something assigns false.
        /// </summary>
        private bool _isJobSelectableValue = true;

        /// <summary>
        /// Whether the job may still be picked (false once it is mapped).
        /// </summary>
        public bool IsJobSelectable
        {
            get { return _isJobSelectableValue; }
            // Set (MVVM Light) raises the notification only when the value changes; no
            // AddConditionalIsDirty call is made, so selectability is view state, not record data.
            set { Set(() => IsJobSelectable, ref _isJobSelectableValue, value); }
        }
    }
}

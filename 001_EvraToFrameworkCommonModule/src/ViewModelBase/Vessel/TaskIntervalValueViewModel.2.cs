using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Screen wrapper around a maintenance task interval. Each entity setter calls a Changing hook
    /// that may replace the incoming value by ref. It then calls a Changed hook only when the
    /// stored value actually differs.
    /// </summary>
    public class TaskIntervalValueViewModel : BaseEntityWrapper<TaskIntervalValue>
    {
        #region Fields

        /// <summary>
        /// This flag is held outside the entity, so changing it never marks the record dirty.
        /// </summary>
        private bool _isCalendarBased;

        #endregion

        #region Properties
        public bool IsCalendarBased
        {
            get
            {
                return _isCalendarBased;
            }
            set
            {
                Set(() => this.IsCalendarBased, ref _isCalendarBased, value);
            }
        }
        public bool IsDeleted
        {
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison, so any value it substitutes is what
                    // gets compared and stored.
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        /// <summary>
        /// These ids are read-only here. With no entity they return string.Empty rather than null,
        /// unlike the other string properties.
        /// </summary>
        public string PtvId
        {
            get { return Entity == null ? string.Empty : Entity.PtvId; }
        }
        public string PstId
        {
            get { return Entity == null ? string.Empty : Entity.PstId; }
        }
        public string PjiId
        {
            get { return Entity == null ? null : Entity.PjiId; }
            set
            {
                if (Entity != null)
                {
                    OnPjiIdChanging(ref value);
                    if (!Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                        OnPjiIdChanged();
                    }
                    RaisePropertyChanged(() => this.PjiId);
                }
            }
        }
        public int? IntervalValue
        {
            get { return Entity == null ? default(int?) : Entity.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalValueChanging(ref value);
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                        OnIntervalValueChanged();
                    }
                    RaisePropertyChanged(() => this.IntervalValue);
                }
            }
        }
        public int? IntervalToValue
        {
            get { return Entity == null ? default(int?) : Entity.IntervalToValue; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalToValueChanging(ref value);
                    if (!Equals(Entity.IntervalToValue, value))
                    {
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                        OnIntervalToValueChanged();
                    }
                    RaisePropertyChanged(() => this.IntervalToValue);
                }
            }
        }
        public string EventDescription
        {
            get { return Entity == null ? null : Entity.EventDescription; }
            set
            {
                if (Entity != null)
                {
                    OnEventDescriptionChanging(ref value);
                    if (!Equals(Entity.EventDescription, value))
                    {
                        Entity.EventDescription = value;
                        AddConditionalIsDirty();
                        OnEventDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.EventDescription);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// This runs after the three-argument constructor, so OnInitialised has already been called
        /// by then.
        /// </summary>
        public TaskIntervalValueViewModel(TaskIntervalValue entity, INavigationContext context)
            : this(entity, context, true)
        {
            if (entity != null)
            {
                // Only this constructor derives IsCalendarBased, once, from PjiId matching either
                // date-based interval key. The other constructors and later PjiId changes leave it
                // as it is.
                if (entity.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.DateBased) || entity.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.DateBasedRepeated))
                {
                    this.IsCalendarBased = true;
                }
            }
        }
        public TaskIntervalValueViewModel(TaskIntervalValue entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        public TaskIntervalValueViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        public TaskIntervalValueViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TaskIntervalValue(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only when a new entity is created here, and always before
            // OnInitialised.
            this.OnCreated();
            this.OnInitialised();
        }
        private void OnCreated()
        {
        }

        private void OnInitialised()
        {
        }
        #endregion

        #region Methods

        private void OnIsDeletedChanging(ref bool value)
        {
        }

        private void OnIsDeletedChanged()
        {
        }

        private void OnIntervalValueChanging(ref int? value)
        {
        }

        private void OnIntervalValueChanged()
        {
        }

        private void OnEventDescriptionChanging(ref string value)
        {
        }

        private void OnEventDescriptionChanged()
        {
        }

        private void OnIntervalToValueChanging(ref int? value)
        {
        }

        private void OnIntervalToValueChanged()
        {
        }

        private void OnPjiIdChanging(ref string value)
        {
        }

        private void OnPjiIdChanged()
        {
        }
        #endregion
    }
}

/*
 * Presents a task interval entity to screens. IsDeleted, PjiId and EventDescription here, and the
 * interval numbers in the other part, all read through to the entity and write back with dirty
 * marking, while IsCalendarBased lives only in the view model. The hook methods this part defines
 * have empty bodies, so values pass through unchanged and only the store, dirty and notify steps
 * take effect.
 */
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
    public partial class TaskIntervalValueViewModel : BaseEntityWrapper<TaskIntervalValue>
    {

        #region Fields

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
                // Held in the view model, not the entity, so setting it never marks the wrapper
                // dirty.
                Set(() => this.IsCalendarBased, ref _isCalendarBased, value);
            }
        }
        public bool IsDeleted
        {
            // Reads false without an entity, which cannot be told apart from a record that is not
            // deleted.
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
        public string PjiId
        {
            // Returns null without an entity, whereas PtvId and PstId in the other part return
            // string.Empty.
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
        /// This constructor never sets IsCalendarBased. Only the two-argument entity constructor in
        /// the other part does, after chaining here, so callers passing isStartMarkingDirty
        /// directly get false.
        /// </summary>
        public TaskIntervalValueViewModel(TaskIntervalValue entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Chains with dirty marking on, which creates a new empty entity whose PjiId is never
        /// checked, so IsCalendarBased stays false.
        /// </summary>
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

        /// <summary>
        /// Empty, so no validations are registered and nothing is derived from the entity after
        /// construction.
        /// </summary>
        private void OnInitialised()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Empty hooks leave the incoming value unchanged; filling one in changes what every write
        /// to that property stores.
        /// </summary>
        private void OnIsDeletedChanging(ref bool value)
        {
        }

        private void OnIsDeletedChanged()
        {
        }

        /// <summary>
        /// Used by the IntervalValue setter in the other part; the IntervalToValue pair below
        /// serves its twin the same way.
        /// </summary>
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

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Represents a ViewModelBase class for TaskIntervalValue with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class TaskIntervalValueViewModel : BaseEntityWrapper<TaskIntervalValue>
    {
        #region Property Fields

        /// <summary>
        /// Set only by the constructor below, for both running-hours and calendar interval types.
        /// </summary>
        private bool _isCalendarBased;

        #endregion



        #region Accessible Properties

        /// <summary>
        /// Represents the PtvId property of the entity.
        /// </summary>     
        public string PtvId => Entity != null ? Entity.PtvId : string.Empty;


        /// <summary>
        /// Represents the PstId property of the entity.
        /// </summary>       
        public string PstId => Entity != null ? Entity.PstId : string.Empty;

        /// <summary>
        /// Represents the IntervalValue property of the entity.
        /// </summary>       
        public int? IntervalValue
        {
            get => Entity?.IntervalValue;
            set
            {
                if (Entity == null) return;
                // The changing hook receives the value by ref and may alter it, so the equality
                // test uses the adjusted value.
                OnIntervalValueChanging(ref value);
                if (!Equals(Entity.IntervalValue, value))
                {
                    Entity.IntervalValue = value;
                    AddConditionalIsDirty();
                    // The changed hook runs only after the entity holds the new value, and only on
                    // a real change.
                    OnIntervalValueChanged();
                }
                RaisePropertyChanged(() => IntervalValue);
            }
        }

        /// <summary>
        /// Represents the IntervalToValue property of the entity.
        /// </summary>       
        public int? IntervalToValue
        {
            get => Entity?.IntervalToValue;
            set
            {
                if (Entity == null) return;
                // Same order as IntervalValue: hook adjusts, compare, store, mark dirty, then
                // notify.
                OnIntervalToValueChanging(ref value);
                if (!Equals(Entity.IntervalToValue, value))
                {
                    Entity.IntervalToValue = value;
                    AddConditionalIsDirty();
                    OnIntervalToValueChanged();
                }
                RaisePropertyChanged(() => IntervalToValue);
            }
        }

        #endregion



        #region Constructor

        /// <summary>
        /// Initializes a new instance for the given entity and navigation context.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public TaskIntervalValueViewModel(TaskIntervalValue entity, INavigationContext context)
            : this(entity, context, true)
        {
            // A null entity skips the check and leaves IsCalendarBased false.
            if (entity != null)
            {
                // Running-hours based intervals also set the calendar flag, so both types take
                // that path.
                if (entity.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHoursBased)
                    || entity.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarBased)
                    )
                {
                    IsCalendarBased = true;
                }
            }
        }

        #endregion



        #region Validations


        #endregion

        #region Commands



        #endregion

        #region Entity Events



        #endregion
    }
}

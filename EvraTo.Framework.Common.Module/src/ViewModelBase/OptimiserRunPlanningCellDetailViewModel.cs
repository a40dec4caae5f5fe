/*
 * Wraps an OptimiserRunPlanningCellDetail entity as a bindable view model, exposing the planning
 * cell, user and berth counts as properties that write through to the entity. Each setter marks
 * the wrapper dirty only on a real change and raises a notification on every write. ManningFactor
 * lives only on the view model and is set directly or by CalculateManningFactor, which divides the
 * unsolved berth count by the solved one. Constructors wrap an existing entity or a new one, then
 * call OnInitialised.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OptimiserRunPlanningCellDetailViewModel : BaseEntityWrapper<OptimiserRunPlanningCellDetail>
    {
        /// <summary>
        /// Passes nothing to the base and does not call OnInitialised, unlike the other
        /// constructors.
        /// </summary>
        public OptimiserRunPlanningCellDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserRunPlanningCellDetailViewModel(OptimiserRunPlanningCellDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserRunPlanningCellDetailViewModel(OptimiserRunPlanningCellDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called after the base constructor has stored the entity, so the entity-backed
            // properties read real values from this point on.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OptimiserRunPlanningCellDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Backs ManningFactor on the view model only, so changing it neither alters the entity nor
        /// marks the wrapper dirty.
        /// </summary>
        private double _manningFactor;

        /// <summary>
        /// The getter yields null with no entity. The setter drops the value when there is no
        /// entity, and otherwise marks dirty only on a change, while still notifying on every
        /// write.
        /// </summary>
        public string PlanningCellId
        {
            get
            {
                return Entity != null ? Entity.PlanningCellId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellId, value))
                    {
                        Entity.PlanningCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellId);
                }
            }
        }
        public string PlanningCellDescription
        {
            get
            {
                return Entity != null ? Entity.PlanningCellDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellDescription, value))
                    {
                        Entity.PlanningCellDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellDescription);
                }
            }
        }
        /// <summary>
        /// Falls back to 0 when no entity is wrapped. The same fallback applies to SolvedBerth and
        /// UnsolvedBerth.
        /// </summary>
        public int VesselCount
        {
            get
            {
                return Entity != null ? Entity.VesselCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCount, value))
                    {
                        Entity.VesselCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCount);
                }
            }
        }
        public string UserId
        {
            get
            {
                return Entity != null ? Entity.UserId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string UserDisplayName
        {
            get
            {
                return Entity != null ? Entity.UserDisplayName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }
        /// <summary>
        /// Serves as the divisor in CalculateManningFactor. Setting it does not recompute
        /// ManningFactor by itself.
        /// </summary>
        public int SolvedBerth
        {
            get
            {
                return Entity != null ? Entity.SolvedBerth : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SolvedBerth, value))
                    {
                        Entity.SolvedBerth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SolvedBerth);
                }
            }
        }
        /// <summary>
        /// Serves as the numerator in CalculateManningFactor and, like SolvedBerth, does not
        /// trigger a recalculation when set.
        /// </summary>
        public int UnsolvedBerth
        {
            get
            {
                return Entity != null ? Entity.UnsolvedBerth : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsolvedBerth, value))
                    {
                        Entity.UnsolvedBerth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsolvedBerth);
                }
            }
        }
        /// <summary>
        /// Wraps a freshly created OptimiserRunPlanningCellDetail and passes true as the third base
        /// argument, where the existing-entity constructor passes false.
        /// </summary>
        public OptimiserRunPlanningCellDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OptimiserRunPlanningCellDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Recomputes ManningFactor from the current berth counts through its setter, so bound
        /// views receive a notification.
        /// </summary>
        private void CalculateManningFactor()
        {
            // The cast makes the division floating point, for example 3 unsolved over 4 solved
            // gives 0.75 instead of integer 0. A zero SolvedBerth yields 0 rather than the
            // infinity or NaN that a double division by zero would produce.
            ManningFactor = SolvedBerth == 0 ? 0 : (double)UnsolvedBerth / SolvedBerth;
        }

        public double ManningFactor
        {
            get { return _manningFactor; }
            set
            {
                // Stored and announced with no equality check, so each recalculation raises a
                // notification even when the ratio is unchanged.
                _manningFactor = value;
                RaisePropertyChanged(() => ManningFactor);
            }
        }
    }
}

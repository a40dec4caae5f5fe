/*
 * Wraps an OptimiserRunDetail entity as a bindable view model, with a property for each entity
 * field that reads from and writes to the wrapped entity. Each setter marks the wrapper dirty only
 * when the value really changes and raises a change notification on every write. Constructors
 * either wrap an existing entity or create a fresh one, then call OnInitialised. OnInitialised
 * derives the display text RunTypeValue from RunType. That text is kept on the view model rather
 * than the entity, and it is worked out once at construction.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OptimiserRunDetailViewModel : BaseEntityWrapper<OptimiserRunDetail>
    {
        /// <summary>
        /// Passes nothing to the base and skips OnInitialised, so RunTypeValue stays null until it
        /// is assigned.
        /// </summary>
        public OptimiserRunDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserRunDetailViewModel(OptimiserRunDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserRunDetailViewModel(OptimiserRunDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so RunType here reads the
            // wrapped value and not the 0 fallback.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OptimiserRunDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Holds the RunTypeValue text on the view model only, so writing it never touches the
        /// entity or its dirty state.
        /// </summary>
        private string _runTypeValue;
        /// <summary>
        /// Every entity-backed property below follows this pattern: the getter falls back to a
        /// default when Entity is null, and the setter writes through to Entity.
        /// </summary>
        public string RequestId
        {
            get
            {
                return Entity != null ? Entity.RequestId : null;
            }
            set
            {
                // With no entity the value is silently dropped and no notification is raised.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal, so setting null over
                    // null does not mark the wrapper dirty.
                    if (!Equals(Entity.RequestId, value))
                    {
                        Entity.RequestId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every
                    // write, not only on real changes.
                    RaisePropertyChanged(() => RequestId);
                }
            }
        }
        /// <summary>
        /// Reads as 0 without an entity, and OnInitialised treats 0 as having no run type.
        /// </summary>
        public int RunType
        {
            get
            {
                return Entity != null ? Entity.RunType : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunType, value))
                    {
                        Entity.RunType = value;
                        // The RunType setter does not recompute RunTypeValue, so the text keeps
                        // its constructor-time value after RunType changes.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunType);
                }
            }
        }
        public int SolveType
        {
            get
            {
                return Entity != null ? Entity.SolveType : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SolveType, value))
                    {
                        Entity.SolveType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SolveType);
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
        public DateTime RequestDate
        {
            get
            {
                // Returns DateTime.MinValue (the default DateTime) when no entity is wrapped, not
                // a nullable empty value.
                return Entity != null ? Entity.RequestDate : new DateTime();
            }
            set
            {
                if (Entity != null)
                {
                    // Both DateTime values are boxed and compared by value, so only a different
                    // instant counts as a change.
                    if (!Equals(Entity.RequestDate, value))
                    {
                        Entity.RequestDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestDate);
                }
            }
        }
        public string RequestStatusId
        {
            get
            {
                return Entity != null ? Entity.RequestStatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestStatusId, value))
                    {
                        Entity.RequestStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestStatusId);
                }
            }
        }
        public string RequestStatusDescription
        {
            get
            {
                return Entity != null ? Entity.RequestStatusDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestStatusDescription, value))
                    {
                        Entity.RequestStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestStatusDescription);
                }
            }
        }
        public string RequestNumber
        {
            get
            {
                return Entity != null ? Entity.RequestNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestNumber, value))
                    {
                        Entity.RequestNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestNumber);
                }
            }
        }
        /// <summary>
        /// Builds a new OptimiserRunDetail to wrap and passes true as the third base argument,
        /// where the existing-entity constructor passes false.
        /// </summary>
        public OptimiserRunDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OptimiserRunDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Converts the numeric RunType into its VesselPlanningType description. When RunType is 0,
        /// RunTypeValue is left as it was, which is null right after construction.
        /// </summary>
        private void OnInitialised()
        {
            if (RunType != 0)
            {
                // RunType is passed to EnumsHelper as its string form. For example, RunType 3
                // becomes "3": if EnumsHelper finds a matching VesselPlanningType member, its
                // description is stored, otherwise RunTypeValue is set to null.
                RunTypeValue = EnumsHelper.HasValidEnumById<VesselPlanningType>(RunType.ToString()) ? EnumsHelper.GetDescription(EnumsHelper.GetEnumById<VesselPlanningType>(RunType.ToString())) : null;
            }
        }

        public string RunTypeValue
        {
            get { return _runTypeValue; }
            set
            {
                // Assigns and notifies without an equality check, so repeating the same text still
                // raises a change notification.
                _runTypeValue = value;
                RaisePropertyChanged(() => RunTypeValue);
            }
        }
    }
}

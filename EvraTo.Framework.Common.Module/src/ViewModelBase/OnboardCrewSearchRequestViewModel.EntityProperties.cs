/*
 * Presents an OnboardCrewSearchRequest as bindable properties, both string criteria and boolean
 * switches. String setters use a null-aware, case-sensitive comparison and boolean setters use
 * Equals. Both kinds write to the entity and call AddConditionalIsDirty only on a real change,
 * then raise a notification whenever an entity is wrapped. With no entity, getters return null or
 * false and setters do nothing. The constructors either wrap a given request or build a new one,
 * and pass that choice and the dirty-marking flag to BaseEntityWrapper.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OnboardCrewSearchRequestViewModel : BaseEntityWrapper<OnboardCrewSearchRequest>
    {
        public String LastName
        {
            get => Entity?.LastName;
            // Setters neither trim nor validate, so whitespace or empty text is stored as given
            // and counts as a change from null.
            set
            {
                if (Entity != null)
                {
                    // Clearing a criterion: stored "X" with value null gives false, negated to
                    // true, so null is written and dirty marking runs. Stored null with value null
                    // gives true and is skipped.
                    if (!(Entity.LastName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after the write, so a handler that reads LastName already sees the
                    // new criterion.
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public String FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.FirstName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public String VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.VesselId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public Boolean IsCrewLookup
        {
            // A missing entity reads as false, which cannot be told apart from a wrapped entity
            // whose flag is false.
            get => Entity != null ? Entity.IsCrewLookup : default(Boolean);
            set
            {
                if (Entity != null)
                {
                    // bool.Equals makes this a plain value comparison: setting false on a flag
                    // that is already false skips the write and the dirty call, but the
                    // notification below still fires.
                    if (!Entity.IsCrewLookup.Equals(value))
                    {
                        Entity.IsCrewLookup = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCrewLookup);
                }
            }
        }

        public Boolean IsCrewAdvancedLookup
        {
            get => Entity != null ? Entity.IsCrewAdvancedLookup : default(Boolean);
            set
            {
                if (Entity != null)
                {
                    // IsCrewAdvancedLookup is stored apart from IsCrewLookup; setting one changes
                    // neither the other flag nor any string criterion.
                    if (!Entity.IsCrewAdvancedLookup.Equals(value))
                    {
                        Entity.IsCrewAdvancedLookup = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCrewAdvancedLookup);
                }
            }
        }

        public String DepId
        {
            get => Entity?.DepId;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.DepId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public Boolean IsFromHotelMaintenance
        {
            get => Entity != null ? Entity.IsFromHotelMaintenance : default(Boolean);
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsFromHotelMaintenance.Equals(value))
                    {
                        Entity.IsFromHotelMaintenance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsFromHotelMaintenance);
                }
            }
        }

        public Boolean IsTempCrewRequired
        {
            get => Entity != null ? Entity.IsTempCrewRequired : default(Boolean);
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsTempCrewRequired.Equals(value))
                    {
                        Entity.IsTempCrewRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsTempCrewRequired);
                }
            }
        }

        public Boolean DepartmentUsedInMarine
        {
            get => Entity != null ? Entity.DepartmentUsedInMarine : default(Boolean);
            set
            {
                if (Entity != null)
                {
                    if (!Entity.DepartmentUsedInMarine.Equals(value))
                    {
                        Entity.DepartmentUsedInMarine = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentUsedInMarine);
                }
            }
        }

        public String RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.RankDescription?.Equals(value) ?? value == default(string)))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public String CrewTeamHierarchyId
        {
            get => Entity?.CrewTeamHierarchyId;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.CrewTeamHierarchyId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.CrewTeamHierarchyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewTeamHierarchyId);
                }
            }
        }

        /// <summary>
        /// The two-argument constructors forward true for isStartMarkingDirty; only the
        /// three-argument ones let a caller pass false.
        /// </summary>
        public OnboardCrewSearchRequestViewModel(OnboardCrewSearchRequest entity, INavigationContext context) : this(entity, context, true)
        {

        }

        public OnboardCrewSearchRequestViewModel(OnboardCrewSearchRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public OnboardCrewSearchRequestViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Builds a new OnboardCrewSearchRequest and passes true as the base's third argument,
        /// unlike the entity-taking constructors, which pass false.
        /// </summary>
        public OnboardCrewSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OnboardCrewSearchRequest(), context, true, isStartMarkingDirty)
        {

        }

        /// <summary>
        /// Leaves entity assignment to the base; until one is wrapped, every getter returns null or
        /// false and every setter is ignored.
        /// </summary>
        public OnboardCrewSearchRequestViewModel()
        {
        }
    }
}

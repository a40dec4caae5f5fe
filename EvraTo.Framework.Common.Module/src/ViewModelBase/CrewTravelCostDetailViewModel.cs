/*
 * Exposes a CrewTravelCostDetail entity to bindings through the base wrapper, with each property
 * reading and writing straight through to Entity. Every setter follows one pattern: it does
 * nothing while Entity is null; it writes the value and calls AddConditionalIsDirty only when the
 * value differs; and it raises PropertyChanged for that property in both cases.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewTravelCostDetailViewModel : BaseEntityWrapper<CrewTravelCostDetail>
    {
        public string CountryId
        {
            get => Entity?.CountryId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the strings by value and treats two nulls as equal,
                    // so assigning the current value leaves the dirty state untouched.
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when nothing changed, as long as Entity is
                    // set.
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string CountryFrom
        {
            get => Entity?.CountryFrom;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryFrom, value))
                    {
                        Entity.CountryFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryFrom);
                }
            }
        }

        public string CountryDescription
        {
            get => Entity?.CountryDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryDescription, value))
                    {
                        Entity.CountryDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryDescription);
                }
            }
        }

        public string TravelCostId
        {
            get => Entity?.TravelCostId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelCostId, value))
                    {
                        Entity.TravelCostId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TravelCostId);
                }
            }
        }

        public double TravelCost
        {
            // With no entity the getter reports 0 rather than throwing.
            get => Entity?.TravelCost ?? default;
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both doubles and uses double.Equals, which counts NaN as
                    // equal to NaN, so setting NaN over NaN is not treated as a change.
                    if (!object.Equals(Entity.TravelCost, value))
                    {
                        Entity.TravelCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TravelCost);
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read, so "FR" and "France" give "FR - France", and two nulls give " -
        /// ".
        /// </summary>
        public string CountryIdAndDescription => $"{CountryId} - {CountryDescription}";

        /// <summary>
        /// The entity and context are handed to the base, along with three fixed flags.
        /// </summary>
        public CrewTravelCostDetailViewModel(CrewTravelCostDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        public CrewTravelCostDetailViewModel()
        {
        }
    }
}

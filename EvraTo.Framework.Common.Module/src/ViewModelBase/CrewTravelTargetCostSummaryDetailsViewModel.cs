/*
 * Wraps a crew travel cost summary entity for a bound view, exposing each entity field as a
 * property that writes through to the entity, marks the wrapper dirty only on a real change, and
 * raises change notification. Three display strings, the full name and the two formatted costs,
 * are not stored on the entity but held in fields and rebuilt together by OnInitialised. The
 * constructor builds them once, and the setters of the name, cost and currency properties rebuild
 * them after every set. Each entity-backed setter does nothing at all, not even notify, while no
 * entity is attached.
 */
using System;
using EvraTo.Contracts.Kpi;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewTravelTargetCostSummaryDetailsViewModel : BaseEntityWrapper<CrewTravelTargetCostSummaryDetails>
    {
        #region "private fields"
        /// <summary>
        /// Backing fields for the three display strings. Their public setters let other code assign
        /// them, but the next OnInitialised run overwrites all three.
        /// </summary>
        private string _CrewFullName;
        private string _formatedTargetCost;
        private string _formattedActualCost;
        #endregion

        #region Constructor

        /// <summary>
        /// Always wraps a fresh, empty CrewTravelTargetCostSummaryDetails. The display strings are
        /// computed here from that new entity, and recomputed when names, costs or the currency
        /// change.
        /// </summary>
        public CrewTravelTargetCostSummaryDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTravelTargetCostSummaryDetails(), context, true, isStartMarkingDirty, true)
        {
            // Without this call the three display strings stay null until one of the recomputing
            // setters runs.
            OnInitialised();
        }

        #endregion
        
        #region Private Methodss

        /// <summary>
        /// Rebuilds all three display strings from the current entity values and the module's
        /// global settings, setting each through its property so each raises its own change
        /// notification. The group currency is read again on every call, so a changed setting only
        /// shows after the next recompute.
        /// </summary>
        private void OnInitialised()
        {
            // Falls back to USD when there are no global settings or the group currency is blank,
            // so a non-null target cost always gets a currency prefix.
            string groupCurrency = VMService.ModuleService.GlobalSettings != null
                && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) ? VMService.ModuleService.GlobalSettings.GroupCurrency : "USD";

            // With last name L and fore name F this gives "L, F"; a null fore name gives "L, "
            // because string.Format writes null as empty. A blank last name gives an empty string
            // whatever the fore name is.
            this.CrewFullName = string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : string.Format("{0}, {1}", CrewLastName, CrewForeName);
            // Uses the group currency, not the row's CurrencyId, and two decimals with grouping
            // from the current culture: with group currency EUR and a target cost of 1234.5 under
            // an en-US culture this gives "EUR 1,234.50". A null target cost gives an empty
            // string.
            this.FormatedTargetCost = TargetCost != null && !string.IsNullOrWhiteSpace(groupCurrency) ? string.Format("{0} {1}", groupCurrency, string.Format("{0:N2}", TargetCost.Value)) : string.Empty;
            // Unlike the target cost, this uses the row's own CurrencyId and the decimal's default
            // text with its stored scale and no grouping. CurrencyId GBP and cost 1234.5 give "GBP
            // 1234.5"; a blank CurrencyId and cost 80 give just "80"; a null cost gives null, not
            // an empty string.
            this.FormattedActualCost = string.IsNullOrWhiteSpace(CurrencyId) || ActualCost == null ? ActualCost != null ? ActualCost.Value.ToString() : null : string.Format("{0} {1}", CurrencyId, ActualCost.Value);
        }
        #endregion

        #region "Public properties"

        #region String Properties 

        public string CrewLastName
        {
            // Reads go straight to the entity, and with no entity attached the getter returns
            // null; the other entity-backed properties follow the same pattern.
            get { return Entity == null ? null : Entity.CrewLastName; }
            set
            {
                if (Entity == null)
                    return;

                // Object.Equals compares by value, so setting the current value again leaves both
                // the entity and the dirty state alone.
                if (!Object.Equals(Entity.CrewLastName, value))
                {
                    Entity.CrewLastName = value;
                    AddConditionalIsDirty();
                }

                // This is raised on every set with an entity attached, changed or not. The display
                // strings, including CrewFullName, are then recomputed.
                RaisePropertyChanged(() => CrewLastName);
                OnInitialised();
            }
        }

        /// <summary>
        /// Triggers a recompute because the fore name is part of CrewFullName, though it only shows
        /// there once a last name is set.
        /// </summary>
        public string CrewForeName
        {
            get { return Entity == null ? null : Entity.CrewForeName; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.CrewForeName, value))
                {
                    Entity.CrewForeName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewForeName);
                OnInitialised();
            }
        }

        /// <summary>
        /// Like the other identity, lineup, booking and travel fields below, this feeds none of the
        /// display strings, so its setter does not call OnInitialised.
        /// </summary>
        public string CrewId
        {
            get { return Entity == null ? null : Entity.CrewId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewId);
            }
        }

        public string CrewPcn
        {
            get { return Entity == null ? null : Entity.CrewPcn; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.CrewPcn, value))
                {
                    Entity.CrewPcn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewPcn);
            }
        }

        public string CrewRank
        {
            get { return Entity == null ? null : Entity.CrewRank; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.CrewRank, value))
                {
                    Entity.CrewRank = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewRank);
            }
        }

        public string LineupName
        {
            get { return Entity == null ? null : Entity.LineupName; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.LineupName, value))
                {
                    Entity.LineupName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LineupName);
            }
        }

        public string LineupId
        {
            get { return Entity == null ? null : Entity.LineupId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.LineupId, value))
                {
                    Entity.LineupId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LineupId);
            }
        }

        public string BookingStatus
        {
            get { return Entity == null ? null : Entity.BookingStatus; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.BookingStatus, value))
                {
                    Entity.BookingStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BookingStatus);
            }
        }

        public string TravelFrom
        {
            get { return Entity == null ? null : Entity.TravelFrom; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.TravelFrom, value))
                {
                    Entity.TravelFrom = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TravelFrom);
            }
        }

        public string TravelTo
        {
            get { return Entity == null ? null : Entity.TravelTo; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.TravelTo, value))
                {
                    Entity.TravelTo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TravelTo);
            }
        }

        #endregion

        #region DateTime? Properties
        /// <summary>
        /// Object.Equals on two nullable dates compares the boxed values, so equal dates or two
        /// nulls count as no change.
        /// </summary>
        public DateTime? ArrivalDate
        {
            get { return Entity == null ? null : Entity.ArrivalDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.ArrivalDate, value))
                {
                    Entity.ArrivalDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ArrivalDate);
            }
        }

        public DateTime? DepartureDate
        {
            get { return Entity == null ? null : Entity.DepartureDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.DepartureDate, value))
                {
                    Entity.DepartureDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepartureDate);
            }
        }
        #endregion

        #region Decimal? Properties

        /// <summary>
        /// Editing this also updates FormatedTargetCost.
        /// </summary>
        public Decimal? TargetCost
        {
            get { return Entity == null ? null : Entity.TargetCost; }
            set
            {
                if (Entity == null)
                    return;

                // Decimal equality ignores scale, so setting 5.00 over 5.0 counts as no change:
                // the entity keeps 5.0 and the wrapper is not marked dirty.
                if (!Object.Equals(Entity.TargetCost, value))
                {
                    Entity.TargetCost = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TargetCost);
                // Recomputes all three display strings, not only FormatedTargetCost, so every set
                // raises three further change notifications after this one.
                OnInitialised();
            }
        }

        /// <summary>
        /// Editing this also updates FormattedActualCost.
        /// </summary>
        public Decimal? ActualCost
        {
            get { return Entity == null ? null : Entity.ActualCost; }
            set
            {
                if (Entity == null)
                    return;

                // Because equality ignores scale, a value that differs only in trailing zeros is
                // not stored, and FormattedActualCost keeps showing the old scale.
                if (!Object.Equals(Entity.ActualCost, value))
                {
                    Entity.ActualCost = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ActualCost);
                OnInitialised();
            }
        }

        #endregion

        #region Vessel And Currency Properties

        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselName);
            }
        }

        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselId);
            }
        }

        public string CurrencyId
        {
            get { return Entity == null ? null : Entity.CurrencyId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.CurrencyId, value))
                {
                    Entity.CurrencyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CurrencyId);
                // Only FormattedActualCost depends on this value; the target cost text uses the
                // group currency instead.
                OnInitialised();
            }
        }

        #endregion

        #endregion


        /// <summary>
        /// These display-only values have no entity counterpart; their setters store and notify
        /// without checking the entity or marking the wrapper dirty, so they still work with no
        /// entity attached.
        /// </summary>
        public string CrewFullName
        {
            get { return _CrewFullName; }
            set
            {
                _CrewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        public string FormatedTargetCost
        {
            get { return _formatedTargetCost; }
            set
            {
                _formatedTargetCost = value;
                RaisePropertyChanged(() => FormatedTargetCost);
            }
        }

        /// <summary>
        /// Unlike the other two display strings, this can be null, which happens whenever no actual
        /// cost is set.
        /// </summary>
        public string FormattedActualCost
        {
            get { return _formattedActualCost; }
            set
            {
                _formattedActualCost = value;
                RaisePropertyChanged(() => FormattedActualCost);
            }
        }
    }
}

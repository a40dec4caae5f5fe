/*
 * Wraps an inspection summary entity for binding. It exposes seven nullable counts that read from
 * and write through to the entity, plus six clickable landing-page tiles built from those counts.
 * Writing a count runs a Changing hook, and only when the value really differs does it store the
 * value, reach AddConditionalIsDirty and fire a Changed hook; it then raises a change notification
 * either way. Each tile is a snapshot holding an integer value, a filter enum and a click
 * delegate. A click passes from the tile's CommandData through the private ActionMethod to
 * whatever ActionCommandMethod holds at that moment. If Entity is null, counts read as null and
 * writes are dropped without any notification.
 */
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Enumerations = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using DashboardInspectionSummary = EvraTo.Contracts.Custom.Vessel.DashboardInspectionSummary;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    public partial class DashboardInspectionSummaryViewModel : BaseEntityWrapper<DashboardInspectionSummary>
    {
        /// <summary>
        /// Counts here are nullable, so a missing figure stays null instead of becoming zero until
        /// it is turned into a tile.
        /// </summary>
        public int? InspectionOverdue
        {
            // A null Entity and a null stored count both read as null, so a caller cannot tell the
            // two cases apart here.
            get => Entity?.InspectionOverdue;
            set
            {
                // With no entity the value is discarded silently: no hook runs and no notification
                // is raised.
                if (Entity != null)
                {
                    // The hook runs before the comparison and may replace the value by ref, so
                    // what is compared and stored is the hook's result. For example, if the hook
                    // turns 3 into 0 while the entity already holds 0, nothing is stored, but the
                    // notification below still fires.
                    OnInspectionOverdueChanging(ref value);
                    // Equals compares the boxed nullable values, so setting null over null, or 4
                    // over 4, skips the store, the dirty marking and the Changed hook.
                    if (!Equals(Entity.InspectionOverdue, value))
                    {
                        Entity.InspectionOverdue = value;
                        AddConditionalIsDirty();
                        OnInspectionOverdueChanged();
                    }
                    // This is raised even when nothing changed, so bindings re-read the value
                    // after a Changing hook has rewritten it.
                    RaisePropertyChanged(() => InspectionOverdue);
                }
            }
        }

        /// <summary>
        /// This is the source count for the AllOutStandingCount tile the next time the tiles are
        /// built.
        /// </summary>
        public int? FindingsOutstanding
        {
            get => Entity?.FindingsOutstanding;
            set
            {
                if (Entity != null)
                {
                    OnFindingsOutstandingChanging(ref value);
                    if (!Equals(Entity.FindingsOutstanding, value))
                    {
                        Entity.FindingsOutstanding = value;
                        AddConditionalIsDirty();
                        OnFindingsOutstandingChanged();
                    }
                    RaisePropertyChanged(() => FindingsOutstanding);
                }
            }
        }

        /// <summary>
        /// This is the source count for the AllOverDueCount tile. InspectionOverdue is not used by
        /// any tile built in this class.
        /// </summary>
        public int? FindingsOverdue
        {
            get => Entity?.FindingsOverdue;
            set
            {
                if (Entity != null)
                {
                    OnFindingsOverdueChanging(ref value);
                    if (!Equals(Entity.FindingsOverdue, value))
                    {
                        Entity.FindingsOverdue = value;
                        AddConditionalIsDirty();
                        OnFindingsOverdueChanged();
                    }
                    RaisePropertyChanged(() => FindingsOverdue);
                }
            }
        }

        /// <summary>
        /// The four due-in counts each feed one tile for the matching window. No range check is
        /// made, so a negative count reaches its tile unchanged.
        /// </summary>
        public int? DueInSevenDaysCount
        {
            get => Entity?.DueInSevenDaysCount;
            set
            {
                if (Entity != null)
                {
                    OnDueInSevenDaysCountChanging(ref value);
                    if (!Equals(Entity.DueInSevenDaysCount, value))
                    {
                        Entity.DueInSevenDaysCount = value;
                        AddConditionalIsDirty();
                        OnDueInSevenDaysCountChanged();
                    }
                    RaisePropertyChanged(() => DueInSevenDaysCount);
                }
            }
        }

        public int? DueInThirtyDaysCount
        {
            get => Entity?.DueInThirtyDaysCount;
            set
            {
                if (Entity != null)
                {
                    OnDueInThirtyDaysCountChanging(ref value);
                    if (!Equals(Entity.DueInThirtyDaysCount, value))
                    {
                        Entity.DueInThirtyDaysCount = value;
                        AddConditionalIsDirty();
                        OnDueInThirtyDaysCountChanged();
                    }
                    RaisePropertyChanged(() => DueInThirtyDaysCount);
                }
            }
        }

        public int? DueInSixtyDaysCount
        {
            get => Entity?.DueInSixtyDaysCount;
            set
            {
                if (Entity != null)
                {
                    OnDueInSixtyDaysCountChanging(ref value);
                    if (!Equals(Entity.DueInSixtyDaysCount, value))
                    {
                        Entity.DueInSixtyDaysCount = value;
                        AddConditionalIsDirty();
                        OnDueInSixtyDaysCountChanged();
                    }
                    RaisePropertyChanged(() => DueInSixtyDaysCount);
                }
            }
        }

        public int? DueInNinetyDaysCount
        {
            get => Entity?.DueInNinetyDaysCount;
            set
            {
                if (Entity != null)
                {
                    OnDueInNinetyDaysCountChanging(ref value);
                    if (!Equals(Entity.DueInNinetyDaysCount, value))
                    {
                        Entity.DueInNinetyDaysCount = value;
                        AddConditionalIsDirty();
                        OnDueInNinetyDaysCountChanged();
                    }
                    RaisePropertyChanged(() => DueInNinetyDaysCount);
                }
            }
        }
        /// <summary>
        /// Public field assigned by the owner; each tile forwards its click through ActionMethod,
        /// which reads this field at click time, so it may be set or replaced after the tiles
        /// exist.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Always starts from a fresh entity flagged as new, so every count reads null and every
        /// tile property stays null until something assigns it. OnCreated runs before
        /// OnInitialised.
        /// </summary>
        public DashboardInspectionSummaryViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(new DashboardInspectionSummary(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Tiles copy the counts when built, so they must be rebuilt after the counts change to
        /// show new values.
        /// </summary>
        private void InitialiseLandingPageCounts()
        {
            // Outstanding and overdue tiles carry an InspectionsFilter value while the due-in
            // tiles carry a dashboard-type value; the handler tells them apart by the enum type in
            // Type.
            AllOutStandingCount = CreateLandingPageCount(FindingsOutstanding, InspectionsFilter.ShowAllOpenInspecitons);
            AllOverDueCount = CreateLandingPageCount(FindingsOverdue, InspectionsFilter.ShowAllOverdueInspections);
            // For example, a DueInSevenDaysCount of 12 gives a tile with ValueData 12 and Type
            // DueIn7Days, and that same tile instance is passed to the handler on click.
            DueInSevenDays = CreateLandingPageCount(DueInSevenDaysCount, Enumerations.InspectionManagerDashboardType.DueIn7Days);
            DueInThirtyDays = CreateLandingPageCount(DueInThirtyDaysCount, Enumerations.InspectionManagerDashboardType.DueIn30Days);
            DueInSixtyDays = CreateLandingPageCount(DueInSixtyDaysCount, Enumerations.InspectionManagerDashboardType.DueIn60Days);
            DueInNinetyDays = CreateLandingPageCount(DueInNinetyDaysCount, Enumerations.InspectionManagerDashboardType.DueIn90Days);
        }

        /// <summary>
        /// Convert.ToInt32 on a null int? gives 0, so a missing count shows as a 0 tile; for
        /// example, DueInSevenDaysCount of null yields ValueData 0 and 12 yields 12.
        /// </summary>
        private LandingPageDetails CreateLandingPageCount(int? count, Enum filter)
        {
            // Every tile shares the same ActionMethod delegate, so clicks from all tiles reach the
            // one handler, each passing its own details.
            return new LandingPageDetails
            {
                ValueData = Convert.ToInt32(count),
                CommandData = ActionMethod,
                Type = filter
            };
        }

        /// <summary>
        /// This is reachable only through the delegate stored in each tile's CommandData. That
        /// delegate is bound to this instance, so a tile always reports to this view model's
        /// current ActionCommandMethod.
        /// </summary>
        private void ActionMethod(LandingPageDetails details)
        {
            // Does nothing when no handler is assigned, so clicking a tile before wiring is
            // harmless.
            ActionCommandMethod?.Invoke(details);
        }
        /// <summary>
        /// A hook with no body in another part of the class does nothing. A Changing hook can
        /// rewrite the incoming value before it is compared, and a Changed hook runs only after a
        /// real change has been stored.
        /// </summary>
        partial void OnInspectionOverdueChanging(ref int? value);
        partial void OnInspectionOverdueChanged();
        partial void OnFindingsOutstandingChanging(ref int? value);
        partial void OnFindingsOutstandingChanged();
        partial void OnFindingsOverdueChanging(ref int? value);
        partial void OnFindingsOverdueChanged();
        partial void OnDueInSevenDaysCountChanging(ref int? value);
        partial void OnDueInSevenDaysCountChanged();
        partial void OnDueInThirtyDaysCountChanging(ref int? value);
        partial void OnDueInThirtyDaysCountChanged();
        partial void OnDueInSixtyDaysCountChanging(ref int? value);
        partial void OnDueInSixtyDaysCountChanged();
        partial void OnDueInNinetyDaysCountChanging(ref int? value);
        partial void OnDueInNinetyDaysCountChanged();

        /// <summary>
        /// Stays null until a tile is assigned, so bindings see no tile before then.
        /// </summary>
        private LandingPageDetails _allOutStandingCount;

        /// <summary>
        /// Tiles live only in this view model, so this setter marks nothing dirty and has no
        /// equality check. Assigning the same reference again still raises the notification.
        /// </summary>
        public LandingPageDetails AllOutStandingCount
        {
            get { return _allOutStandingCount; }
            set
            {
                _allOutStandingCount = value;
                RaisePropertyChanged(() => AllOutStandingCount);
            }
        }

        private LandingPageDetails _allOverDueCount;

        public LandingPageDetails AllOverDueCount
        {
            get { return _allOverDueCount; }
            set
            {
                _allOverDueCount = value;
                RaisePropertyChanged(() => AllOverDueCount);
            }
        }

        private LandingPageDetails _dueInSevenDays;

        /// <summary>
        /// Rebuilding assigns a new instance instead of updating ValueData in place, so bindings
        /// pick up new counts through this property's change notification.
        /// </summary>
        public LandingPageDetails DueInSevenDays
        {
            get { return _dueInSevenDays; }
            set
            {
                _dueInSevenDays = value;
                RaisePropertyChanged(() => DueInSevenDays);
            }
        }

        private LandingPageDetails _dueInThirtyDays;

        public LandingPageDetails DueInThirtyDays
        {
            get { return _dueInThirtyDays; }
            set
            {
                _dueInThirtyDays = value;
                RaisePropertyChanged(() => DueInThirtyDays);
            }
        }

        private LandingPageDetails _dueInSixtyDays;

        public LandingPageDetails DueInSixtyDays
        {
            get { return _dueInSixtyDays; }
            set
            {
                _dueInSixtyDays = value;
                RaisePropertyChanged(() => DueInSixtyDays);
            }
        }

        private LandingPageDetails _dueInNinetyDays;

        /// <summary>
        /// Built from DueInNinetyDaysCount with Type DueIn90Days; it shows 0 when that count is
        /// null.
        /// </summary>
        public LandingPageDetails DueInNinetyDays
        {
            get { return _dueInNinetyDays; }
            set
            {
                _dueInNinetyDays = value;
                RaisePropertyChanged(() => DueInNinetyDays);
            }
        }

    }
}

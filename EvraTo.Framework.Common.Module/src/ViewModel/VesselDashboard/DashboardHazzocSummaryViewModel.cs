/*
 * Wraps a DashboardHazzocSummary entity and exposes its eight incident and report counts as
 * bindable integer properties. Every setter follows the same order: it ignores the call when no
 * entity is present, passes the value through a Changing hook that may rewrite it, and writes only
 * when it differs from the entity's count. After a real change it calls AddConditionalIsDirty and
 * then the Changed hook. Whether or not anything changed, it finally raises a property change. The
 * constructor supplies a fresh entity flagged as new, so the view model starts in a usable state.
 */
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    public partial class DashboardHazzocSummaryViewModel : BaseEntityWrapper<DashboardHazzocSummary>
    {
        /// <summary>
        /// Counts read zero when no entity is wrapped, so a tile with no summary shows 0 rather
        /// than blank.
        /// </summary>
        public int NearMissCount
        {
            // A missing entity and a real zero count look the same to the view.
            get => Entity?.NearMissCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by ref, so an implementation can replace it
                    // before the comparison. For example, if a hook turned 5 into 0 while the
                    // entity already held 0, nothing would be written and no dirty mark would
                    // follow.
                    OnNearMissCountChanging(ref value);
                    // Int comparison through Equals boxes both sides but compares by value, so
                    // setting the same count leaves the summary clean.
                    if (!Equals(Entity.NearMissCount, value))
                    {
                        Entity.NearMissCount = value;
                        // Dirty marking and the Changed hook run only on a real change, after the
                        // entity already holds the new count, so the hook reads the updated value.
                        AddConditionalIsDirty();
                        OnNearMissCountChanged();
                    }
                    // This is raised even when the value was unchanged, so bound views refresh on
                    // every set made while an entity is present.
                    RaisePropertyChanged(() => NearMissCount);
                }
            }
        }

        public int UnsafeActsCount
        {
            get => Entity?.UnsafeActsCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnUnsafeActsCountChanging(ref value);
                    // The comparison is against the entity's stored count rather than a field on
                    // the wrapper, so a value written straight onto the entity becomes the
                    // baseline here.
                    if (!Equals(Entity.UnsafeActsCount, value))
                    {
                        Entity.UnsafeActsCount = value;
                        AddConditionalIsDirty();
                        OnUnsafeActsCountChanged();
                    }
                    RaisePropertyChanged(() => UnsafeActsCount);
                }
            }
        }

        public int SafeActsCount
        {
            get => Entity?.SafeActsCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnSafeActsCountChanging(ref value);
                    if (!Equals(Entity.SafeActsCount, value))
                    {
                        // The wrapper keeps no copy of the count, so the getter reflects this
                        // write immediately.
                        Entity.SafeActsCount = value;
                        AddConditionalIsDirty();
                        OnSafeActsCountChanged();
                    }
                    RaisePropertyChanged(() => SafeActsCount);
                }
            }
        }

        public int LostTimeCount
        {
            get => Entity?.LostTimeCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnLostTimeCountChanging(ref value);
                    if (!Equals(Entity.LostTimeCount, value))
                    {
                        // Each count is stored on its own; setting this one does not adjust
                        // TotalRecordableCount or TotalIncidents.
                        Entity.LostTimeCount = value;
                        AddConditionalIsDirty();
                        OnLostTimeCountChanged();
                    }
                    RaisePropertyChanged(() => LostTimeCount);
                }
            }
        }

        public int TotalRecordableCount
        {
            get => Entity?.TotalRecordableCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnTotalRecordableCountChanging(ref value);
                    // This count is not derived from LostTimeCount or FirstAidCount and is only
                    // compared against its own stored value.
                    if (!Equals(Entity.TotalRecordableCount, value))
                    {
                        Entity.TotalRecordableCount = value;
                        AddConditionalIsDirty();
                        OnTotalRecordableCountChanged();
                    }
                    RaisePropertyChanged(() => TotalRecordableCount);
                }
            }
        }

        public int FirstAidCount
        {
            get => Entity?.FirstAidCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnFirstAidCountChanging(ref value);
                    // As with every count, the value is compared after the Changing hook has run,
                    // so a hook that rewrites the value decides whether a change is recorded.
                    if (!Equals(Entity.FirstAidCount, value))
                    {
                        Entity.FirstAidCount = value;
                        AddConditionalIsDirty();
                        OnFirstAidCountChanged();
                    }
                    RaisePropertyChanged(() => FirstAidCount);
                }
            }
        }

        /// <summary>
        /// Stored as received; nothing here recomputes it from the other counts, so it may differ
        /// from their sum.
        /// </summary>
        public int TotalIncidents
        {
            get => Entity?.TotalIncidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnTotalIncidentsChanging(ref value);
                    if (!Equals(Entity.TotalIncidents, value))
                    {
                        Entity.TotalIncidents = value;
                        AddConditionalIsDirty();
                        OnTotalIncidentsChanged();
                    }
                    RaisePropertyChanged(() => TotalIncidents);
                }
            }
        }

        /// <summary>
        /// Like the other counts, a setter call without a wrapped entity is ignored and raises no
        /// change.
        /// </summary>
        public int OpenReportsGreaterThan15DaysCount
        {
            get => Entity?.OpenReportsGreaterThan15DaysCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnOpenReportsGreaterThan15DaysCountChanging(ref value);
                    // The threshold in the name appears only in the property name; this wrapper
                    // stores whatever count it is given and applies no day calculation.
                    if (!Equals(Entity.OpenReportsGreaterThan15DaysCount, value))
                    {
                        Entity.OpenReportsGreaterThan15DaysCount = value;
                        AddConditionalIsDirty();
                        OnOpenReportsGreaterThan15DaysCountChanged();
                    }
                    RaisePropertyChanged(() => OpenReportsGreaterThan15DaysCount);
                }
            }
        }
        /// <summary>
        /// Created with an empty summary entity so counts can be assigned straight after
        /// construction.
        /// </summary>
        public DashboardHazzocSummaryViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(new DashboardHazzocSummary(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // These calls run after the base constructor has received the new entity, so code
            // reached through either call can already read or assign counts. Creation always comes
            // before initialisation.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// By the language rules, a partial method with no implementing declaration is removed
        /// along with its calls. In that case a setter behaves as if the hooks were absent, and the
        /// value passed by ref is used unchanged.
        /// </summary>
        partial void OnNearMissCountChanging(ref int value);
        partial void OnNearMissCountChanged();
        partial void OnUnsafeActsCountChanging(ref int value);
        partial void OnUnsafeActsCountChanged();
        partial void OnSafeActsCountChanging(ref int value);
        partial void OnSafeActsCountChanged();
        partial void OnLostTimeCountChanging(ref int value);
        partial void OnLostTimeCountChanged();
        partial void OnTotalRecordableCountChanging(ref int value);
        partial void OnTotalRecordableCountChanged();
        partial void OnFirstAidCountChanging(ref int value);
        partial void OnFirstAidCountChanged();
        partial void OnTotalIncidentsChanging(ref int value);
        partial void OnTotalIncidentsChanged();
        partial void OnOpenReportsGreaterThan15DaysCountChanging(ref int value);
        partial void OnOpenReportsGreaterThan15DaysCountChanged();
    }
}

/*
 * Exposes one planned-maintenance summary entity to a dashboard view. Each count property reads
 * and writes the wrapped Entity, marks the wrapper dirty on a real change and raises a change
 * notification. The constructor wraps a fresh entity, runs OnCreated, and then OnInitialised
 * copies the counts into LandingPageDetails tiles. Those tiles send clicks through two private
 * forwarders to whichever public delegate is assigned when the click happens. Cleanup tears the
 * tiles down, empties the two division lists and then calls the base wrapper's Cleanup. Paired
 * partial Changing and Changed hooks let another declaration of this partial class adjust or react
 * to each value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Resource;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    public partial class PlannedMaintenanceViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.PlannedMaintenance>
    {
        #region Public Event

        /// <summary>
        /// Action to be cammand after click action button
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Action to be cammand after click Additional stats
        /// </summary>
        public Action<LandingPageDetails> AdditionalStatsActionCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWODoneCount</value>
        /// </summary>
        public Int32 CriticalWODoneCount
        {
            // Reads straight from the wrapped entity. With no entity it yields 0, because
            // Convert.ToInt32 of default(Int32) is simply 0; every Int32 count below uses the same
            // fallback.
            get
            {
                return Entity != null ? Entity.CriticalWODoneCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                // When Entity is null the assignment is dropped completely: no hook runs, nothing
                // is marked dirty and no notification is raised, so bindings keep showing 0.
                if (Entity != null)
                {
                    // The hook gets value by reference and may replace it before the comparison;
                    // with no implementing declaration, C# removes the call. For example, a hook
                    // that turned -1 into 0 while the entity already holds 0 would leave the
                    // entity untouched and not dirty.
                    OnCriticalWODoneCountChanging(ref value);

                    // Static object.Equals boxes both ints and compares them by value, so
                    // assigning the number already stored skips the store, the dirty marking and
                    // the Changed hook.
                    if (!Equals(Entity.CriticalWODoneCount, value))
                    {
                        Entity.CriticalWODoneCount = value;
                        // Runs only after the entity really changed, and before the Changed hook
                        // is called.
                        AddConditionalIsDirty();
                        OnCriticalWODoneCountChanged();
                    }

                    // Raised on every assignment while Entity exists, even when the values were
                    // equal, so bindings re-read the property; only a null Entity suppresses it.
                    RaisePropertyChanged(() => CriticalWODoneCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWODueCount</value>
        /// </summary>
        public Int32 CriticalWODueCount
        {
            get
            {
                // OnInitialised reads this once to fill CriticalDue.ValueData. A later assignment
                // updates the entity but not that tile, which keeps the number captured at
                // construction.
                return Entity != null ? Entity.CriticalWODueCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    // Same guard sequence as the other counts: hook, value comparison, store,
                    // dirty marking, Changed hook, notification.
                    OnCriticalWODueCountChanging(ref value);

                    if (!Equals(Entity.CriticalWODueCount, value))
                    {
                        Entity.CriticalWODueCount = value;
                        AddConditionalIsDirty();
                        OnCriticalWODueCountChanged();
                    }

                    RaisePropertyChanged(() => CriticalWODueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWOOverdueCount</value>
        /// </summary>
        public Int32 CriticalWOOverdueCount
        {
            get
            {
                // Source for the CriticalOverdue tile, whose click reaches ActionCommandMethod
                // carrying Type CriticalOverdue.
                return Entity != null ? Entity.CriticalWOOverdueCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCriticalWOOverdueCountChanging(ref value);

                    if (!Equals(Entity.CriticalWOOverdueCount, value))
                    {
                        Entity.CriticalWOOverdueCount = value;
                        AddConditionalIsDirty();
                        OnCriticalWOOverdueCountChanged();
                    }

                    // The notification names only this property; the CriticalOverdue tile object
                    // is not replaced, so its ValueData does not follow this change.
                    RaisePropertyChanged(() => CriticalWOOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWOPriorOverdueCount</value>
        /// </summary>
        public Int32 CriticalWOPriorOverdueCount
        {
            get
            {
                // Feeds CriticalOverduePeriod rather than CriticalOverdue. The two tiles differ
                // only in which count they capture and in their Type value.
                return Entity != null ? Entity.CriticalWOPriorOverdueCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCriticalWOPriorOverdueCountChanging(ref value);

                    if (!Equals(Entity.CriticalWOPriorOverdueCount, value))
                    {
                        Entity.CriticalWOPriorOverdueCount = value;
                        AddConditionalIsDirty();
                        OnCriticalWOPriorOverdueCountChanged();
                    }

                    RaisePropertyChanged(() => CriticalWOPriorOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWOOverduePercentage</value>
        /// </summary>
        public Int32 CriticalWOOverduePercentage
        {
            get
            {
                // Held as Int32, so the percentage is a whole number here; OnInitialised builds no
                // tile from it, unlike the due and overdue counts.
                return Entity != null ? Entity.CriticalWOOverduePercentage : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCriticalWOOverduePercentageChanging(ref value);

                    if (!Equals(Entity.CriticalWOOverduePercentage, value))
                    {
                        // Writes into the entity object passed to the base constructor, which is
                        // the new PlannedMaintenance created there.
                        Entity.CriticalWOOverduePercentage = value;
                        AddConditionalIsDirty();
                        OnCriticalWOOverduePercentageChanged();
                    }

                    RaisePropertyChanged(() => CriticalWOOverduePercentage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWODoneCount</value>
        /// </summary>
        public Int32 NonCriticalWODoneCount
        {
            get
            {
                // Like CriticalWODoneCount, this count has no tile in OnInitialised and is only
                // reachable through this property.
                return Entity != null ? Entity.NonCriticalWODoneCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWODoneCountChanging(ref value);

                    if (!Equals(Entity.NonCriticalWODoneCount, value))
                    {
                        Entity.NonCriticalWODoneCount = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWODoneCountChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWODoneCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWODueCount</value>
        /// </summary>
        public Int32 NonCriticalWODueCount
        {
            get
            {
                // Captured into NonCriticalDue, which uses ActionMethod, while the 7, 30, 60 and
                // 90 day non-critical tiles use AdditionalStatsActionMethod.
                return Entity != null ? Entity.NonCriticalWODueCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWODueCountChanging(ref value);

                    if (!Equals(Entity.NonCriticalWODueCount, value))
                    {
                        Entity.NonCriticalWODueCount = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWODueCountChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWODueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWOOverdueCount</value>
        /// </summary>
        public Int32 NonCriticalWOOverdueCount
        {
            get
            {
                // Source for the NonCriticalOverdue tile, tagged with Type NonCriticalOverdue.
                return Entity != null ? Entity.NonCriticalWOOverdueCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWOOverdueCountChanging(ref value);

                    if (!Equals(Entity.NonCriticalWOOverdueCount, value))
                    {
                        Entity.NonCriticalWOOverdueCount = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWOOverdueCountChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWOOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWOPriorOverdueCount</value>
        /// </summary>
        public Int32 NonCriticalWOPriorOverdueCount
        {
            get
            {
                // Source for NonCriticalOverduePeriod, the non-critical counterpart of
                // CriticalOverduePeriod.
                return Entity != null ? Entity.NonCriticalWOPriorOverdueCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWOPriorOverdueCountChanging(ref value);

                    if (!Equals(Entity.NonCriticalWOPriorOverdueCount, value))
                    {
                        Entity.NonCriticalWOPriorOverdueCount = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWOPriorOverdueCountChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWOPriorOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWOOverduePercentage</value>
        /// </summary>
        public Int32 NonCriticalWOOverduePercentage
        {
            get
            {
                // Whole-number percentage stored as-is; no tile is built from it.
                return Entity != null ? Entity.NonCriticalWOOverduePercentage : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWOOverduePercentageChanging(ref value);

                    if (!Equals(Entity.NonCriticalWOOverduePercentage, value))
                    {
                        Entity.NonCriticalWOOverduePercentage = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWOOverduePercentageChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWOOverduePercentage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>ShipsWOPlannedCount</value>
        /// </summary>
        public Int32 ShipsWOPlannedCount
        {
            get
            {
                // Captured into the ShipsWOPlanned tile, which forwards clicks to
                // ActionCommandMethod with Type ShipsWOPlanned.
                return Entity != null ? Entity.ShipsWOPlannedCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnShipsWOPlannedCountChanging(ref value);

                    if (!Equals(Entity.ShipsWOPlannedCount, value))
                    {
                        Entity.ShipsWOPlannedCount = value;
                        AddConditionalIsDirty();
                        OnShipsWOPlannedCountChanged();
                    }

                    RaisePropertyChanged(() => ShipsWOPlannedCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>ShipsWODoneCount</value>
        /// </summary>
        public Int32 ShipsWODoneCount
        {
            get
            {
                // Has no matching tile; only ShipsWOPlannedCount, its planned counterpart, is
                // placed on the dashboard tiles.
                return Entity != null ? Entity.ShipsWODoneCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnShipsWODoneCountChanging(ref value);

                    if (!Equals(Entity.ShipsWODoneCount, value))
                    {
                        Entity.ShipsWODoneCount = value;
                        AddConditionalIsDirty();
                        OnShipsWODoneCountChanged();
                    }

                    RaisePropertyChanged(() => ShipsWODoneCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>WOAwaitingOfficeApprovalCount</value>
        /// </summary>
        public Int32 WOAwaitingOfficeApprovalCount
        {
            get
            {
                // Feeds the OfficeApproval tile at construction time.
                return Entity != null ? Entity.WOAwaitingOfficeApprovalCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnWOAwaitingOfficeApprovalCountChanging(ref value);

                    if (!Equals(Entity.WOAwaitingOfficeApprovalCount, value))
                    {
                        Entity.WOAwaitingOfficeApprovalCount = value;
                        AddConditionalIsDirty();
                        OnWOAwaitingOfficeApprovalCountChanged();
                    }

                    RaisePropertyChanged(() => WOAwaitingOfficeApprovalCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>WOAwaitingVesselApprovalCount</value>
        /// </summary>
        public Int32 WOAwaitingVesselApprovalCount
        {
            get
            {
                // Feeds the VesselApproval tile, the vessel-side counterpart of OfficeApproval.
                return Entity != null ? Entity.WOAwaitingVesselApprovalCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnWOAwaitingVesselApprovalCountChanging(ref value);

                    if (!Equals(Entity.WOAwaitingVesselApprovalCount, value))
                    {
                        Entity.WOAwaitingVesselApprovalCount = value;
                        AddConditionalIsDirty();
                        OnWOAwaitingVesselApprovalCountChanged();
                    }

                    RaisePropertyChanged(() => WOAwaitingVesselApprovalCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CalendarBasedWORescheduleCount</value>
        /// </summary>
        public Int32 CalendarBasedWORescheduleCount
        {
            get
            {
                // One of the two terms summed by RescheduleCount.
                return Entity != null ? Entity.CalendarBasedWORescheduleCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCalendarBasedWORescheduleCountChanging(ref value);

                    if (!Equals(Entity.CalendarBasedWORescheduleCount, value))
                    {
                        Entity.CalendarBasedWORescheduleCount = value;
                        AddConditionalIsDirty();
                        OnCalendarBasedWORescheduleCountChanged();
                    }

                    // Notifies under this name only; RescheduleCount gets no notification from
                    // this setter, so a binding to it re-reads only when RescheduleCount itself is
                    // notified.
                    RaisePropertyChanged(() => CalendarBasedWORescheduleCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>RunningHrsWORescheduleCount</value>
        /// </summary>
        public Int32 RunningHrsWORescheduleCount
        {
            get
            {
                // The other term of RescheduleCount, next to CalendarBasedWORescheduleCount.
                return Entity != null ? Entity.RunningHrsWORescheduleCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnRunningHrsWORescheduleCountChanging(ref value);

                    if (!Equals(Entity.RunningHrsWORescheduleCount, value))
                    {
                        Entity.RunningHrsWORescheduleCount = value;
                        AddConditionalIsDirty();
                        OnRunningHrsWORescheduleCountChanged();
                    }

                    // As with the calendar-based count, this notification does not mention
                    // RescheduleCount.
                    RaisePropertyChanged(() => RunningHrsWORescheduleCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>RunningHoursLastUpdatedDate</value>
        /// </summary>
        public DateTime? RunningHoursLastUpdatedDate
        {
            get
            {
                // Falls back to null, not DateTime.MinValue, because default(DateTime?) is an
                // empty nullable.
                return Entity != null ? Entity.RunningHoursLastUpdatedDate : default(DateTime? );
            }
            set
            {
                if (Entity != null)
                {
                    // This is the only hook in the list that takes DateTime? by reference, so it
                    // can also turn a date into null or the reverse.
                    OnRunningHoursLastUpdatedDateChanging(ref value);

                    // Two nulls count as equal, so clearing an already empty date marks nothing
                    // dirty. DateTime equality compares ticks only, so the same clock value with a
                    // different Kind is treated as unchanged and is not stored.
                    if (!Equals(Entity.RunningHoursLastUpdatedDate, value))
                    {
                        Entity.RunningHoursLastUpdatedDate = value;
                        AddConditionalIsDirty();
                        OnRunningHoursLastUpdatedDateChanged();
                    }

                    RaisePropertyChanged(() => RunningHoursLastUpdatedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>SpareBelowTechMinCount</value>
        /// </summary>
        public Int32 SpareBelowTechMinCount
        {
            get
            {
                // Captured into the TechnicalPartsBelowMinimum tile by OnInitialised.
                return Entity != null ? Entity.SpareBelowTechMinCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnSpareBelowTechMinCountChanging(ref value);

                    if (!Equals(Entity.SpareBelowTechMinCount, value))
                    {
                        Entity.SpareBelowTechMinCount = value;
                        AddConditionalIsDirty();
                        OnSpareBelowTechMinCountChanged();
                    }

                    RaisePropertyChanged(() => SpareBelowTechMinCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>SpareBelowOprMinCount</value>
        /// </summary>
        public Int32 SpareBelowOprMinCount
        {
            get
            {
                // Captured into the OperationalPartsBelowMinimum tile by OnInitialised.
                return Entity != null ? Entity.SpareBelowOprMinCount : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnSpareBelowOprMinCountChanging(ref value);

                    if (!Equals(Entity.SpareBelowOprMinCount, value))
                    {
                        Entity.SpareBelowOprMinCount = value;
                        AddConditionalIsDirty();
                        OnSpareBelowOprMinCountChanged();
                    }

                    RaisePropertyChanged(() => SpareBelowOprMinCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWODue7Count</value>
        /// </summary>
        public Int32 CriticalWODue7Count
        {
            get
            {
                // Feeds CriticalDue7Days, whose parameters span from today's date to seven days
                // later.
                return Entity != null ? Entity.CriticalWODue7Count : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCriticalWODue7CountChanging(ref value);

                    if (!Equals(Entity.CriticalWODue7Count, value))
                    {
                        Entity.CriticalWODue7Count = value;
                        AddConditionalIsDirty();
                        OnCriticalWODue7CountChanged();
                    }

                    RaisePropertyChanged(() => CriticalWODue7Count);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWODue30Count</value>
        /// </summary>
        public Int32 CriticalWODue30Count
        {
            get
            {
                // Feeds CriticalDue30Days, with a window from today's date to thirty days later.
                return Entity != null ? Entity.CriticalWODue30Count : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCriticalWODue30CountChanging(ref value);

                    if (!Equals(Entity.CriticalWODue30Count, value))
                    {
                        Entity.CriticalWODue30Count = value;
                        AddConditionalIsDirty();
                        OnCriticalWODue30CountChanged();
                    }

                    RaisePropertyChanged(() => CriticalWODue30Count);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWODue60Count</value>
        /// </summary>
        public Int32 CriticalWODue60Count
        {
            get
            {
                // Feeds CriticalDue60Days, with a window from today's date to sixty days later.
                return Entity != null ? Entity.CriticalWODue60Count : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCriticalWODue60CountChanging(ref value);

                    if (!Equals(Entity.CriticalWODue60Count, value))
                    {
                        Entity.CriticalWODue60Count = value;
                        AddConditionalIsDirty();
                        OnCriticalWODue60CountChanged();
                    }

                    RaisePropertyChanged(() => CriticalWODue60Count);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>CriticalWODue90Count</value>
        /// </summary>
        public Int32 CriticalWODue90Count
        {
            get
            {
                // Feeds CriticalDue90Days, the widest critical window, ending ninety days after
                // today's date.
                return Entity != null ? Entity.CriticalWODue90Count : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCriticalWODue90CountChanging(ref value);

                    if (!Equals(Entity.CriticalWODue90Count, value))
                    {
                        Entity.CriticalWODue90Count = value;
                        AddConditionalIsDirty();
                        OnCriticalWODue90CountChanged();
                    }

                    RaisePropertyChanged(() => CriticalWODue90Count);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWODue7Count</value>
        /// </summary>
        public Int32 NonCriticalWODue7Count
        {
            get
            {
                // Feeds NonCriticalDue7Days, which has the same seven-day window as the critical
                // tile but carries Type NonCriticalDue.
                return Entity != null ? Entity.NonCriticalWODue7Count : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWODue7CountChanging(ref value);

                    if (!Equals(Entity.NonCriticalWODue7Count, value))
                    {
                        Entity.NonCriticalWODue7Count = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWODue7CountChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWODue7Count);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWODue30Count</value>
        /// </summary>
        public Int32 NonCriticalWODue30Count
        {
            get
            {
                // Feeds NonCriticalDue30Days.
                return Entity != null ? Entity.NonCriticalWODue30Count : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWODue30CountChanging(ref value);

                    if (!Equals(Entity.NonCriticalWODue30Count, value))
                    {
                        Entity.NonCriticalWODue30Count = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWODue30CountChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWODue30Count);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWODue60Count</value>
        /// </summary>
        public Int32 NonCriticalWODue60Count
        {
            get
            {
                // Feeds NonCriticalDue60Days.
                return Entity != null ? Entity.NonCriticalWODue60Count : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWODue60CountChanging(ref value);

                    if (!Equals(Entity.NonCriticalWODue60Count, value))
                    {
                        Entity.NonCriticalWODue60Count = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWODue60CountChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWODue60Count);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <value>TotalCount.</value> for <value>NonCriticalWODue90Count</value>
        /// </summary>
        public Int32 NonCriticalWODue90Count
        {
            get
            {
                // Feeds NonCriticalDue90Days.
                return Entity != null ? Entity.NonCriticalWODue90Count : Convert.ToInt32(default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWODue90CountChanging(ref value);

                    if (!Equals(Entity.NonCriticalWODue90Count, value))
                    {
                        Entity.NonCriticalWODue90Count = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWODue90CountChanged();
                    }

                    RaisePropertyChanged(() => NonCriticalWODue90Count);
                }
            }
        }

        /// <summary>
        /// Gets the <value>TotalCount.</value> for <value>RescheduleCount</value>
        /// </summary>
        public Int32 RescheduleCount
        {
            get
            {
                // Recomputed on every read from the two reschedule counts. For example, 3
                // running-hours reschedules and 5 calendar-based ones give 8. With no entity both
                // terms read 0, so the sum is 0.
                return RunningHrsWORescheduleCount + CalendarBasedWORescheduleCount;
            }
        }
        /// <summary>
        /// Set as true when critical
        /// </summary>
        private bool _isCritical;

        /// <summary>
        /// Gets or sets <Value>IsCritical</Value> property
        /// </summary>
        public bool IsCritical
        {
            get
            {
                // Kept in the view model, not the entity, so it works without an entity and never
                // marks the wrapper dirty.
                return _isCritical;
            }
            set
            {
                // MVVM Light's Set compares old and new values and raises PropertyChanged only
                // when they differ, unlike the entity-backed setters, which raise on every
                // assignment.
                Set(() => IsCritical, ref _isCritical, value);
            }
        }

        /// <summary>
        /// Set as true when work basket
        /// </summary>
        private bool _isWorkBasketAccess;

        /// <summary>
        /// Gets or sets <Value>IsWorkBasketAccess</Value> property
        /// </summary>
        public bool IsWorkBasketAccess
        {
            get
            {
                return _isWorkBasketAccess;
            }
            set
            {
                // Same view-model-only storage as IsCritical; assigning it never touches Entity or
                // the dirty state.
                Set(() => IsWorkBasketAccess, ref _isWorkBasketAccess, value);
            }
        }

        /// <summary>
        /// Critical WO Division.
        /// </summary>
        private List<int?> _criticalWODivision;

        /// <summary>
        /// Gets or sets <Value>CriticalWODivision</Value> property
        /// </summary>
        public List<int?> CriticalWODivision
        {
            get
            {
                return _criticalWODivision;
            }
            set
            {
                // Set compares list references, so adding to or removing from the current list
                // raises nothing; bindings refresh only when a different list instance is
                // assigned.
                Set(() => CriticalWODivision, ref _criticalWODivision, value);
            }
        }
        /// <summary>
        /// NonCritical WO Division.
        /// </summary>
        private List<int?> _nonCriticalWODivision;

        /// <summary>
        /// Gets or sets <Value>NonCriticalWODivision</Value> property
        /// </summary>
        public List<int?> NonCriticalWODivision
        {
            get
            {
                return _nonCriticalWODivision;
            }
            set
            {
                // Holds whatever list is assigned, by reference; Cleanup empties that same
                // instance, so any other holder of the list also sees it emptied.
                Set(() => NonCriticalWODivision, ref _nonCriticalWODivision, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PlannedMaintenanceViewModel"/> class.
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="isStartMarkingDirty">If set to <c>true</c> mark viewmodel status as dirty</param>
        public PlannedMaintenanceViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.PlannedMaintenance(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so values assigned through the setters by then are what
            // OnInitialised copies into the tiles.
            OnCreated();
            // Builds all the tiles once; nothing in this class rebuilds them, so their ValueData
            // stays as captured here.
            OnInitialised();
        }

        /// <summary>
        /// Intializes the operations after the object creation
        /// </summary>
        private void OnInitialised()
        {
            // Converting an int with System.Convert.ToInt32 returns the same number. CommandData
            // receives the private forwarder, not ActionCommandMethod itself, so the handler can
            // be set later.
            this.CriticalDue = new LandingPageDetails() { ValueData = System.Convert.ToInt32(CriticalWODueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.CriticalDue };

            // DateTime.Now.Date is today's local date at midnight, so if construction happens on
            // day D this tile's window runs from D to D plus 7. The tile reuses Type CriticalDue,
            // and only ParametersData tells it apart from the plain CriticalDue tile.
            this.CriticalDue7Days = new LandingPageDetails() { ValueData = System.Convert.ToInt32(CriticalWODue7Count), CommandData = AdditionalStatsActionMethod, Type = PlannedMaintenanceType.CriticalDue, ParametersData = new Dictionary<string, object>() { { "FromDate", DateTime.Now.Date }, { "ToDate", DateTime.Now.Date.AddDays(7) } } };
            // Same shape as the 7-day tile with a 30-day window; the window is fixed at
            // construction and does not move if the view model outlives the day.
            this.CriticalDue30Days = new LandingPageDetails() { ValueData = System.Convert.ToInt32(CriticalWODue30Count), CommandData = AdditionalStatsActionMethod, Type = PlannedMaintenanceType.CriticalDue, ParametersData = new Dictionary<string, object>() { { "FromDate", DateTime.Now.Date }, { "ToDate", DateTime.Now.Date.AddDays(30) } } };
            // Sixty-day window, from D to D plus 60, still tagged CriticalDue.
            this.CriticalDue60Days = new LandingPageDetails() { ValueData = System.Convert.ToInt32(CriticalWODue60Count), CommandData = AdditionalStatsActionMethod, Type = PlannedMaintenanceType.CriticalDue, ParametersData = new Dictionary<string, object>() { { "FromDate", DateTime.Now.Date }, { "ToDate", DateTime.Now.Date.AddDays(60) } } };
            // Ninety-day window. Because every window starts at the same date, a 90-day range
            // includes the 7, 30 and 60 day ranges.
            this.CriticalDue90Days = new LandingPageDetails() { ValueData = System.Convert.ToInt32(CriticalWODue90Count), CommandData = AdditionalStatsActionMethod, Type = PlannedMaintenanceType.CriticalDue, ParametersData = new Dictionary<string, object>() { { "FromDate", DateTime.Now.Date }, { "ToDate", DateTime.Now.Date.AddDays(90) } } };

            // Direct tile without ParametersData, so its click handler gets only Type
            // CriticalOverdue and the count.
            this.CriticalOverdue = new LandingPageDetails() { ValueData = System.Convert.ToInt32(CriticalWOOverdueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.CriticalOverdue };
            // Uses ActionMethod, unlike the dated NonCriticalDue tiles below, which use
            // AdditionalStatsActionMethod.
            this.NonCriticalDue = new LandingPageDetails() { ValueData = System.Convert.ToInt32(NonCriticalWODueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.NonCriticalDue };

            // Non-critical seven-day window built exactly like CriticalDue7Days, apart from its
            // count source and Type.
            this.NonCriticalDue7Days = new LandingPageDetails() { ValueData = System.Convert.ToInt32(NonCriticalWODue7Count), CommandData = AdditionalStatsActionMethod, Type = PlannedMaintenanceType.NonCriticalDue, ParametersData = new Dictionary<string, object>() { { "FromDate", DateTime.Now.Date }, { "ToDate", DateTime.Now.Date.AddDays(7) } } };
            // Non-critical thirty-day window.
            this.NonCriticalDue30Days = new LandingPageDetails() { ValueData = System.Convert.ToInt32(NonCriticalWODue30Count), CommandData = AdditionalStatsActionMethod, Type = PlannedMaintenanceType.NonCriticalDue, ParametersData = new Dictionary<string, object>() { { "FromDate", DateTime.Now.Date }, { "ToDate", DateTime.Now.Date.AddDays(30) } } };
            // Non-critical sixty-day window.
            this.NonCriticalDue60Days = new LandingPageDetails() { ValueData = System.Convert.ToInt32(NonCriticalWODue60Count), CommandData = AdditionalStatsActionMethod, Type = PlannedMaintenanceType.NonCriticalDue, ParametersData = new Dictionary<string, object>() { { "FromDate", DateTime.Now.Date }, { "ToDate", DateTime.Now.Date.AddDays(60) } } };
            // Non-critical ninety-day window.
            this.NonCriticalDue90Days = new LandingPageDetails() { ValueData = System.Convert.ToInt32(NonCriticalWODue90Count), CommandData = AdditionalStatsActionMethod, Type = PlannedMaintenanceType.NonCriticalDue, ParametersData = new Dictionary<string, object>() { { "FromDate", DateTime.Now.Date }, { "ToDate", DateTime.Now.Date.AddDays(90) } } };

            // Direct tile for non-critical overdue work orders.
            this.NonCriticalOverdue = new LandingPageDetails() { ValueData = System.Convert.ToInt32(NonCriticalWOOverdueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.NonCriticalOverdue };
            // Takes the prior-overdue count, not the plain overdue count, and is tagged
            // CriticalOverduePeriod.
            this.CriticalOverduePeriod = new LandingPageDetails() { ValueData = System.Convert.ToInt32(CriticalWOPriorOverdueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.CriticalOverduePeriod };
            // Non-critical counterpart of the tile above, also built from a prior-overdue count.
            this.NonCriticalOverduePeriod = new LandingPageDetails() { ValueData = System.Convert.ToInt32(NonCriticalWOPriorOverdueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.NonCriticalOverduePeriod };
            // Direct tile built from ShipsWOPlannedCount.
            this.ShipsWOPlanned = new LandingPageDetails() { ValueData = System.Convert.ToInt32(ShipsWOPlannedCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.ShipsWOPlanned };
            // Direct tile for work orders awaiting office approval.
            this.OfficeApproval = new LandingPageDetails() { ValueData = System.Convert.ToInt32(WOAwaitingOfficeApprovalCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.OfficeApproval };
            // Direct tile for work orders awaiting vessel approval.
            this.VesselApproval = new LandingPageDetails() { ValueData = System.Convert.ToInt32(WOAwaitingVesselApprovalCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.VesselApproval };
            // Technical spare-parts tile; the two parts tiles are the first ones torn down in
            // Cleanup.
            this.TechnicalPartsBelowMinimum = new LandingPageDetails() { ValueData = System.Convert.ToInt32(SpareBelowTechMinCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.TechnicalPartsBelowMinimum };
            // Operational spare-parts tile, which completes the set of nineteen tiles assigned in
            // this method.
            this.OperationalPartsBelowMinimum = new LandingPageDetails() { ValueData = System.Convert.ToInt32(SpareBelowOprMinCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.OperationalPartsBelowMinimum };
        }

        #endregion

        /// <summary>
        /// Passes the selected landing page details to the action command.
        /// </summary>
        private void ActionMethod(LandingPageDetails details)
        {
            // The delegate is read when the click arrives, so clicks before it is assigned, or
            // after Cleanup nulls it, are ignored.
            if (ActionCommandMethod != null)
            {
                // Passes on the same tile object that was clicked, so the handler can branch on
                // its Type.
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Action Methoda for Additional Stats,
        /// </summary>
        /// <param name="detail">The landingpage details</param>
        private void AdditionalStatsActionMethod(LandingPageDetails detail)
        {
            // Guarded like ActionMethod, but this forwarder reads AdditionalStatsActionCommand
            // instead.
            if (AdditionalStatsActionCommand != null)
            {
                // The handler receives the dated tile, and the FromDate and ToDate values in its
                // ParametersData tell it which window was chosen.
                AdditionalStatsActionCommand(detail);
            }
        }

        #region override

        /// <summary>
        /// Unregister the object from messaging
        /// </summary>
        /// <remarks></remarks>
        public override void Cleanup()
        {
            // The null check does not change the result; assigning null ends delivery of
            // direct-tile clicks through ActionMethod.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            // Each tile is cleaned before being detached. Assigning null goes through the tile
            // property setter, so bindings get a PropertyChanged for each removed tile.
            if (TechnicalPartsBelowMinimum != null)
            {
                TechnicalPartsBelowMinimum.Cleanup();
                TechnicalPartsBelowMinimum = null;
            }
            if (OperationalPartsBelowMinimum != null)
            {
                OperationalPartsBelowMinimum.Cleanup();
                OperationalPartsBelowMinimum = null;
            }
            // The null checks let a second Cleanup call pass through without calling Cleanup on
            // tiles that are already gone.
            if (CriticalDue != null)
            {
                CriticalDue.Cleanup();
                CriticalDue = null;
            }
            if (CriticalOverdue != null)
            {
                CriticalOverdue.Cleanup();
                CriticalOverdue = null;
            }
            if (CriticalOverduePeriod != null)
            {
                CriticalOverduePeriod.Cleanup();
                CriticalOverduePeriod = null;
            }
            if (NonCriticalDue != null)
            {
                NonCriticalDue.Cleanup();
                NonCriticalDue = null;
            }
            if (NonCriticalOverdue != null)
            {
                NonCriticalOverdue.Cleanup();
                NonCriticalOverdue = null;
            }
            if (NonCriticalOverduePeriod != null)
            {
                NonCriticalOverduePeriod.Cleanup();
                NonCriticalOverduePeriod = null;
            }
            if (ShipsWOPlanned != null)
            {
                ShipsWOPlanned.Cleanup();
                ShipsWOPlanned = null;
            }
            if (OfficeApproval != null)
            {
                OfficeApproval.Cleanup();
                OfficeApproval = null;
            }
            if (VesselApproval != null)
            {
                VesselApproval.Cleanup();
                VesselApproval = null;
            }
            // The dated tiles are torn down after the direct tiles; each one follows the same
            // clean-then-null pattern.
            if (CriticalDue7Days != null)
            {
                CriticalDue7Days.Cleanup();
                CriticalDue7Days = null;
            }
            if (CriticalDue30Days != null)
            {
                CriticalDue30Days.Cleanup();
                CriticalDue30Days = null;
            }
            if (CriticalDue60Days != null)
            {
                CriticalDue60Days.Cleanup();
                CriticalDue60Days = null;
            }
            if (CriticalDue90Days != null)
            {
                CriticalDue90Days.Cleanup();
                CriticalDue90Days = null;
            }
            // The non-critical dated tiles, still using the same pattern.
            if (NonCriticalDue7Days != null)
            {
                NonCriticalDue7Days.Cleanup();
                NonCriticalDue7Days = null;
            }
            if (NonCriticalDue30Days != null)
            {
                NonCriticalDue30Days.Cleanup();
                NonCriticalDue30Days = null;
            }
            if (NonCriticalDue60Days != null)
            {
                NonCriticalDue60Days.Cleanup();
                NonCriticalDue60Days = null;
            }
            if (NonCriticalDue90Days != null)
            {
                NonCriticalDue90Days.Cleanup();
                NonCriticalDue90Days = null;
            }
            // Works on the backing field, so no PropertyChanged is raised for CriticalWODivision,
            // and the shared list instance is emptied before the reference is dropped.
            if (_criticalWODivision != null)
            {
                _criticalWODivision.Clear();
                _criticalWODivision = null;
            }
            // Same treatment for the non-critical division list.
            if (_nonCriticalWODivision != null)
            {
                _nonCriticalWODivision.Clear();
                _nonCriticalWODivision = null;
            }
            // Called last, after this class has released its own tiles and lists.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hook pairs: each Changing hook may rewrite the incoming value, and each Changed
        /// hook runs only after a real change has been stored. A pair without an implementing
        /// declaration costs nothing, because its calls are removed.
        /// </summary>
        partial void OnCriticalWODoneCountChanging(ref Int32 value);
        partial void OnCriticalWODoneCountChanged();
        partial void OnCriticalWODueCountChanging(ref Int32 value);
        partial void OnCriticalWODueCountChanged();
        partial void OnCriticalWOOverdueCountChanging(ref Int32 value);
        partial void OnCriticalWOOverdueCountChanged();
        partial void OnCriticalWOPriorOverdueCountChanging(ref Int32 value);
        partial void OnCriticalWOPriorOverdueCountChanged();
        partial void OnCriticalWOOverduePercentageChanging(ref Int32 value);
        partial void OnCriticalWOOverduePercentageChanged();
        partial void OnNonCriticalWODoneCountChanging(ref Int32 value);
        partial void OnNonCriticalWODoneCountChanged();
        partial void OnNonCriticalWODueCountChanging(ref Int32 value);
        partial void OnNonCriticalWODueCountChanged();
        partial void OnNonCriticalWOOverdueCountChanging(ref Int32 value);
        partial void OnNonCriticalWOOverdueCountChanged();
        partial void OnNonCriticalWOPriorOverdueCountChanging(ref Int32 value);
        partial void OnNonCriticalWOPriorOverdueCountChanged();
        partial void OnNonCriticalWOOverduePercentageChanging(ref Int32 value);
        partial void OnNonCriticalWOOverduePercentageChanged();
        partial void OnShipsWOPlannedCountChanging(ref Int32 value);
        partial void OnShipsWOPlannedCountChanged();
        partial void OnShipsWODoneCountChanging(ref Int32 value);
        partial void OnShipsWODoneCountChanged();
        partial void OnWOAwaitingOfficeApprovalCountChanging(ref Int32 value);
        partial void OnWOAwaitingOfficeApprovalCountChanged();
        partial void OnWOAwaitingVesselApprovalCountChanging(ref Int32 value);
        partial void OnWOAwaitingVesselApprovalCountChanged();
        partial void OnCalendarBasedWORescheduleCountChanging(ref Int32 value);
        partial void OnCalendarBasedWORescheduleCountChanged();
        partial void OnRunningHrsWORescheduleCountChanging(ref Int32 value);
        partial void OnRunningHrsWORescheduleCountChanged();
        /// <summary>
        /// The nullable-date pair, whose Changing hook can substitute null.
        /// </summary>
        partial void OnRunningHoursLastUpdatedDateChanging(ref DateTime? value);
        partial void OnRunningHoursLastUpdatedDateChanged();
        partial void OnSpareBelowTechMinCountChanging(ref Int32 value);
        partial void OnSpareBelowTechMinCountChanged();
        partial void OnSpareBelowOprMinCountChanging(ref Int32 value);
        partial void OnSpareBelowOprMinCountChanged();
        partial void OnCriticalWODue7CountChanging(ref Int32 value);
        partial void OnCriticalWODue7CountChanged();
        partial void OnCriticalWODue30CountChanging(ref Int32 value);
        partial void OnCriticalWODue30CountChanged();
        partial void OnCriticalWODue60CountChanging(ref Int32 value);
        partial void OnCriticalWODue60CountChanged();
        partial void OnCriticalWODue90CountChanging(ref Int32 value);
        partial void OnCriticalWODue90CountChanged();
        partial void OnNonCriticalWODue7CountChanging(ref Int32 value);
        partial void OnNonCriticalWODue7CountChanged();
        partial void OnNonCriticalWODue30CountChanging(ref Int32 value);
        partial void OnNonCriticalWODue30CountChanged();
        partial void OnNonCriticalWODue60CountChanging(ref Int32 value);
        partial void OnNonCriticalWODue60CountChanged();
        partial void OnNonCriticalWODue90CountChanging(ref Int32 value);
        partial void OnNonCriticalWODue90CountChanged();

        /// <summary>
        /// Backing field for the technical parts tile; it is null before OnInitialised and after
        /// Cleanup.
        /// </summary>
        private LandingPageDetails _technicalPartsBelowMinimum;

        public LandingPageDetails TechnicalPartsBelowMinimum
        {
            get { return _technicalPartsBelowMinimum; }
            set
            {
                // Unlike the Set-based properties, these tile setters do no equality check, so
                // assigning the same tile raises a notification again.
                _technicalPartsBelowMinimum = value;
                RaisePropertyChanged(() => TechnicalPartsBelowMinimum);
            }
        }

        private LandingPageDetails _operationalPartsBelowMinimum;

        public LandingPageDetails OperationalPartsBelowMinimum
        {
            get { return _operationalPartsBelowMinimum; }
            set
            {
                _operationalPartsBelowMinimum = value;
                RaisePropertyChanged(() => OperationalPartsBelowMinimum);
            }
        }

        /// <summary>
        /// Backing field for the plain critical-due tile, which is created with ActionMethod as its
        /// command.
        /// </summary>
        private LandingPageDetails _criticalDue;

        public LandingPageDetails CriticalDue
        {
            get { return _criticalDue; }
            set
            {
                _criticalDue = value;
                RaisePropertyChanged(() => CriticalDue);
            }
        }

        private LandingPageDetails _criticalOverdue;

        public LandingPageDetails CriticalOverdue
        {
            get { return _criticalOverdue; }
            set
            {
                _criticalOverdue = value;
                RaisePropertyChanged(() => CriticalOverdue);
            }
        }

        /// <summary>
        /// Backing field for the critical prior-overdue tile.
        /// </summary>
        private LandingPageDetails _criticalOverduePeriod;

        public LandingPageDetails CriticalOverduePeriod
        {
            get { return _criticalOverduePeriod; }
            set
            {
                _criticalOverduePeriod = value;
                RaisePropertyChanged(() => CriticalOverduePeriod);
            }
        }

        private LandingPageDetails _nonCriticalDue;

        public LandingPageDetails NonCriticalDue
        {
            get { return _nonCriticalDue; }
            set
            {
                _nonCriticalDue = value;
                RaisePropertyChanged(() => NonCriticalDue);
            }
        }

        private LandingPageDetails _nonCriticalOverdue;

        public LandingPageDetails NonCriticalOverdue
        {
            get { return _nonCriticalOverdue; }
            set
            {
                _nonCriticalOverdue = value;
                RaisePropertyChanged(() => NonCriticalOverdue);
            }
        }

        private LandingPageDetails _nonCriticalOverduePeriod;

        public LandingPageDetails NonCriticalOverduePeriod
        {
            get { return _nonCriticalOverduePeriod; }
            set
            {
                _nonCriticalOverduePeriod = value;
                RaisePropertyChanged(() => NonCriticalOverduePeriod);
            }
        }

        /// <summary>
        /// Backing field for the ships planned tile.
        /// </summary>
        private LandingPageDetails _shipsWOPlanned;

        public LandingPageDetails ShipsWOPlanned
        {
            get { return _shipsWOPlanned; }
            set
            {
                _shipsWOPlanned = value;
                RaisePropertyChanged(() => ShipsWOPlanned);
            }
        }

        private LandingPageDetails _officeApproval;

        public LandingPageDetails OfficeApproval
        {
            get { return _officeApproval; }
            set
            {
                _officeApproval = value;
                RaisePropertyChanged(() => OfficeApproval);
            }
        }

        private LandingPageDetails _vesselApproval;

        public LandingPageDetails VesselApproval
        {
            get { return _vesselApproval; }
            set
            {
                _vesselApproval = value;
                RaisePropertyChanged(() => VesselApproval);
            }
        }

        /// <summary>
        /// Backing field for the seven-day critical tile; its date window is set once in
        /// OnInitialised.
        /// </summary>
        private LandingPageDetails _criticalDue7Days;

        public LandingPageDetails CriticalDue7Days
        {
            get { return _criticalDue7Days; }
            set
            {
                _criticalDue7Days = value;
                RaisePropertyChanged(() => CriticalDue7Days);
            }
        }

        private LandingPageDetails _criticalDue30Days;

        public LandingPageDetails CriticalDue30Days
        {
            get { return _criticalDue30Days; }
            set
            {
                _criticalDue30Days = value;
                RaisePropertyChanged(() => CriticalDue30Days);
            }
        }

        private LandingPageDetails _criticalDue60Days;

        public LandingPageDetails CriticalDue60Days
        {
            get { return _criticalDue60Days; }
            set
            {
                _criticalDue60Days = value;
                RaisePropertyChanged(() => CriticalDue60Days);
            }
        }

        private LandingPageDetails _criticalDue90Days;

        public LandingPageDetails CriticalDue90Days
        {
            get { return _criticalDue90Days; }
            set
            {
                _criticalDue90Days = value;
                RaisePropertyChanged(() => CriticalDue90Days);
            }
        }

        /// <summary>
        /// Backing field for the seven-day non-critical tile.
        /// </summary>
        private LandingPageDetails _nonCriticalDue7Days;

        public LandingPageDetails NonCriticalDue7Days
        {
            get { return _nonCriticalDue7Days; }
            set
            {
                _nonCriticalDue7Days = value;
                RaisePropertyChanged(() => NonCriticalDue7Days);
            }
        }

        private LandingPageDetails _nonCriticalDue30Days;

        public LandingPageDetails NonCriticalDue30Days
        {
            get { return _nonCriticalDue30Days; }
            set
            {
                _nonCriticalDue30Days = value;
                RaisePropertyChanged(() => NonCriticalDue30Days);
            }
        }

        private LandingPageDetails _nonCriticalDue60Days;

        public LandingPageDetails NonCriticalDue60Days
        {
            get { return _nonCriticalDue60Days; }
            set
            {
                _nonCriticalDue60Days = value;
                RaisePropertyChanged(() => NonCriticalDue60Days);
            }
        }

        /// <summary>
        /// Backing field for the ninety-day non-critical tile, the last tile released in Cleanup
        /// before the division lists.
        /// </summary>
        private LandingPageDetails _nonCriticalDue90Days;

        public LandingPageDetails NonCriticalDue90Days
        {
            get { return _nonCriticalDue90Days; }
            set
            {
                _nonCriticalDue90Days = value;
                RaisePropertyChanged(() => NonCriticalDue90Days);
            }
        }

    }
}

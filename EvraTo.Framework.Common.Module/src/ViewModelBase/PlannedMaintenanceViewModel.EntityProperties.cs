/*
 * Exposes the planned-maintenance counts of a wrapped entity as bindable int properties, plus
 * eleven tile objects and a summed reschedule total. Each count reads through to the entity,
 * falling back to 0 when there is none. Each setter writes back to the entity, calls
 * AddConditionalIsDirty only on a real change and then raises PropertyChanged. The constructors
 * that take a navigation context run OnInitialised after the base constructor has stored the
 * entity, so the tiles are filled from the counts at that moment. Later count changes do not reach
 * the tiles. The parameterless constructor builds no tiles.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight;
    using System;
    using EvraTo.Contracts.Custom.VesselDashboard;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Dashboard tile set for planned maintenance: work orders due, overdue and awaiting approval,
    /// and spares below minimum. Counts come from the wrapped entity. The eleven tiles are built
    /// once from those counts, and only by the entity-backed constructors.
    /// </summary>
    public partial class PlannedMaintenanceViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.PlannedMaintenance>
    {

        #region Public Fields

        #endregion Public Fields
        /// <summary>
        /// Computed on each read, never stored. For example, 2 running-hours reschedules plus 5
        /// calendar-based reschedules give 7. With no entity both parts read 0, so this reads 0.
        /// </summary>
        public int RescheduleCount
        {
            // Setting either part raises PropertyChanged only under that part's own name, so a
            // binding on RescheduleCount sees the new sum only when it reads this property again.
            get { return RunningHrsWORescheduleCount + CalendarBasedWORescheduleCount; }
        }

        #region Public Properties

        /// <summary>
        /// Tile for SpareBelowTechMinCount. Like every tile below, this is a plain auto-property:
        /// assigning it raises no change notification, and its value is a snapshot taken by
        /// OnInitialised rather than a live view of the count.
        /// </summary>
        public LandingPageDetails TechnicalPartsBelowMinimum { get; set; }

        public LandingPageDetails OperationalPartsBelowMinimum { get; set; }

        /// <summary>
        /// Shows CriticalWODueCount as it stood when the constructor ran. Setting
        /// CriticalWODueCount afterwards leaves this tile's ValueData unchanged.
        /// </summary>
        public LandingPageDetails CriticalDue { get; set; }

        /// <summary>
        /// Filled from CriticalWOOverdueCount, not from the prior-overdue count that the period
        /// tile uses.
        /// </summary>
        public LandingPageDetails CriticalOverdue { get; set; }

        public LandingPageDetails CriticalOverduePeriod { get; set; }

        public LandingPageDetails NonCriticalDue { get; set; }

        /// <summary>
        /// Filled from NonCriticalWOOverdueCount, kept apart from the non-critical period tile
        /// below.
        /// </summary>
        public LandingPageDetails NonCriticalOverdue { get; set; }

        public LandingPageDetails NonCriticalOverduePeriod { get; set; }

        public LandingPageDetails ShipsWOPlanned { get; set; }

        /// <summary>
        /// Every tile carries ActionMethod as its command and its own PlannedMaintenanceType, and
        /// that type is what lets one shared handler tell the eleven tiles apart.
        /// </summary>
        public LandingPageDetails OfficeApproval { get; set; }

        public LandingPageDetails VesselApproval { get; set; }

        #endregion Public Properties
        #region Public Methods

        #endregion Public Methods

        #region Public Wrapped Properties

        /// <summary>
        /// Setting this to the value it already holds, say 4 to 4, leaves the dirty state alone
        /// because object.Equals compares the boxed ints by value. Bindings are still notified.
        /// </summary>
        public int CriticalWODoneCount
        {
            // With no entity the getter returns 0 and the setter does nothing, not even raising a
            // change notification. Every count below follows this pattern.
            get { return this.Entity == null ? 0 : this.Entity.CriticalWODoneCount; }
            set
            {
                // Without this check the setter would dereference a null Entity when the
                // parameterless constructor was used.
                if (this.Entity != null)
                {
                    // Only a differing value marks the view model dirty, but PropertyChanged is
                    // raised even when the value is unchanged.
                    if (!object.Equals(this.Entity.CriticalWODoneCount, value))
                    {
                        // The write goes straight to the wrapped entity, so the entity object
                        // holds the new count and the view model keeps no copy of its own.
                        this.Entity.CriticalWODoneCount = value;
                        // Called after the write, so the entity already holds the new value when
                        // dirty tracking runs.
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CriticalWODoneCount);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised to fill the CriticalDue tile.
        /// </summary>
        public int CriticalWODueCount
        {
            get { return this.Entity == null ? 0 : this.Entity.CriticalWODueCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CriticalWODueCount, value))
                    {
                        this.Entity.CriticalWODueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CriticalWODueCount);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised to fill the CriticalOverdue tile.
        /// </summary>
        public int CriticalWOOverdueCount
        {
            get { return this.Entity == null ? 0 : this.Entity.CriticalWOOverdueCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CriticalWOOverdueCount, value))
                    {
                        this.Entity.CriticalWOOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CriticalWOOverdueCount);
                }
            }
        }
        public int CriticalWOPriorOverdueCount
        {
            // This count, not CriticalWOOverduePercentage, is what the CriticalOverduePeriod tile
            // shows.
            get { return this.Entity == null ? 0 : this.Entity.CriticalWOPriorOverdueCount; }
            set
            {
                if (this.Entity != null)
                {
                    // Dirty marking happens only here. The CriticalOverduePeriod tile is not
                    // rebuilt, so it keeps the count it read at construction.
                    if (!object.Equals(this.Entity.CriticalWOPriorOverdueCount, value))
                    {
                        this.Entity.CriticalWOPriorOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CriticalWOPriorOverdueCount);
                }
            }
        }
        public int CriticalWOOverduePercentage
        {
            // Stored on the entity as is. It is not derived here from the done, due or overdue
            // counts, so changing those leaves it untouched.
            get { return this.Entity == null ? 0 : this.Entity.CriticalWOOverduePercentage; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CriticalWOOverduePercentage, value))
                    {
                        this.Entity.CriticalWOOverduePercentage = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CriticalWOOverduePercentage);
                }
            }
        }
        /// <summary>
        /// The critical and non-critical figures live in separate entity fields, so changing one
        /// group never alters the other.
        /// </summary>
        public int NonCriticalWODoneCount
        {
            get { return this.Entity == null ? 0 : this.Entity.NonCriticalWODoneCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCriticalWODoneCount, value))
                    {
                        this.Entity.NonCriticalWODoneCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonCriticalWODoneCount);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised to fill the NonCriticalDue tile.
        /// </summary>
        public int NonCriticalWODueCount
        {
            get { return this.Entity == null ? 0 : this.Entity.NonCriticalWODueCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCriticalWODueCount, value))
                    {
                        this.Entity.NonCriticalWODueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonCriticalWODueCount);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised to fill the NonCriticalOverdue tile.
        /// </summary>
        public int NonCriticalWOOverdueCount
        {
            get { return this.Entity == null ? 0 : this.Entity.NonCriticalWOOverdueCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCriticalWOOverdueCount, value))
                    {
                        this.Entity.NonCriticalWOOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonCriticalWOOverdueCount);
                }
            }
        }
        public int NonCriticalWOPriorOverdueCount
        {
            // This count is what the NonCriticalOverduePeriod tile shows.
            get { return this.Entity == null ? 0 : this.Entity.NonCriticalWOPriorOverdueCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCriticalWOPriorOverdueCount, value))
                    {
                        this.Entity.NonCriticalWOPriorOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonCriticalWOPriorOverdueCount);
                }
            }
        }
        /// <summary>
        /// Like the critical percentage, this is held on the entity as given and is not worked out
        /// from the non-critical counts.
        /// </summary>
        public int NonCriticalWOOverduePercentage
        {
            get { return this.Entity == null ? 0 : this.Entity.NonCriticalWOOverduePercentage; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCriticalWOOverduePercentage, value))
                    {
                        this.Entity.NonCriticalWOOverduePercentage = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonCriticalWOOverduePercentage);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised to fill the ShipsWOPlanned tile.
        /// </summary>
        public int ShipsWOPlannedCount
        {
            get { return this.Entity == null ? 0 : this.Entity.ShipsWOPlannedCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipsWOPlannedCount, value))
                    {
                        this.Entity.ShipsWOPlannedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsWOPlannedCount);
                }
            }
        }
        public int ShipsWODoneCount
        {
            get { return this.Entity == null ? 0 : this.Entity.ShipsWODoneCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipsWODoneCount, value))
                    {
                        this.Entity.ShipsWODoneCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsWODoneCount);
                }
            }
        }
        public int WOAwaitingOfficeApprovalCount
        {
            // Feeds the OfficeApproval tile.
            get { return this.Entity == null ? 0 : this.Entity.WOAwaitingOfficeApprovalCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WOAwaitingOfficeApprovalCount, value))
                    {
                        this.Entity.WOAwaitingOfficeApprovalCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOAwaitingOfficeApprovalCount);
                }
            }
        }
        public int WOAwaitingVesselApprovalCount
        {
            // Feeds the VesselApproval tile.
            get { return this.Entity == null ? 0 : this.Entity.WOAwaitingVesselApprovalCount; }
            set
            {
                if (this.Entity != null)
                {
                    // A change here does not reach the VesselApproval tile, whose value was copied
                    // when OnInitialised ran.
                    if (!object.Equals(this.Entity.WOAwaitingVesselApprovalCount, value))
                    {
                        this.Entity.WOAwaitingVesselApprovalCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOAwaitingVesselApprovalCount);
                }
            }
        }
        public int CalendarBasedWORescheduleCount
        {
            // One of the two parts summed by RescheduleCount.
            get { return this.Entity == null ? 0 : this.Entity.CalendarBasedWORescheduleCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CalendarBasedWORescheduleCount, value))
                    {
                        this.Entity.CalendarBasedWORescheduleCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalendarBasedWORescheduleCount);
                }
            }
        }
        /// <summary>
        /// The other part of RescheduleCount. With 3 here and no calendar-based reschedules,
        /// RescheduleCount reads 3.
        /// </summary>
        public int RunningHrsWORescheduleCount
        {
            get { return this.Entity == null ? 0 : this.Entity.RunningHrsWORescheduleCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RunningHrsWORescheduleCount, value))
                    {
                        this.Entity.RunningHrsWORescheduleCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHrsWORescheduleCount);
                }
            }
        }
        public int SpareBelowTechMinCount
        {
            // Feeds the TechnicalPartsBelowMinimum tile.
            get { return this.Entity == null ? 0 : this.Entity.SpareBelowTechMinCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SpareBelowTechMinCount, value))
                    {
                        // Writing a new count does not rebuild TechnicalPartsBelowMinimum, so that
                        // tile keeps its value from construction.
                        this.Entity.SpareBelowTechMinCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareBelowTechMinCount);
                }
            }
        }
        public int SpareBelowOprMinCount
        {
            // Feeds the OperationalPartsBelowMinimum tile.
            get { return this.Entity == null ? 0 : this.Entity.SpareBelowOprMinCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SpareBelowOprMinCount, value))
                    {
                        this.Entity.SpareBelowOprMinCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareBelowOprMinCount);
                }
            }
        }


        #endregion Public Wrapped Properties

        #region Constructors

        /// <summary>
        /// Chains to the three-argument constructor and passes true for isStartMarkingDirty.
        /// </summary>
        public PlannedMaintenanceViewModel(EvraTo.Framework.Common.Model.Marine.VesselDashboard.PlannedMaintenance entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. Its counts at this moment become the tile values.
        /// </summary>
        public PlannedMaintenanceViewModel(EvraTo.Framework.Common.Model.Marine.VesselDashboard.PlannedMaintenance entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so the count getters return
            // real values rather than the 0 fallback. Each tile's CommandData is the ActionMethod
            // method, which reads ActionCommandMethod only at click time, so a handler assigned
            // after construction is still reached.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the fresh-entity constructor and passes true for isStartMarkingDirty.
        /// </summary>
        public PlannedMaintenanceViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Use when you want to add an entity which has not been created 
        /// </summary>
        public PlannedMaintenanceViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.PlannedMaintenance(), context, true, isStartMarkingDirty, true)
        {
            // The base receives a newly created entity with true as its third argument, where the
            // existing-entity constructor passes false. The tiles then take whatever counts that
            // fresh entity holds.
            OnInitialised();
        }

        /// <summary>
        /// Builds no tiles, so every tile property stays null until something assigns it, and
        /// Cleanup skips them.
        /// </summary>
        public PlannedMaintenanceViewModel()
        {
        }

        #endregion Constructors
    }
}

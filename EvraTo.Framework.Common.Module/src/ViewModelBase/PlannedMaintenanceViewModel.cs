/*
 * Presents the planned maintenance record's counts as eleven landing-page tiles. OnInitialised
 * wraps each count in a LandingPageDetails tagged with a PlannedMaintenanceType, with ActionMethod
 * as its command. ActionMethod forwards a clicked tile to the handler the owner sets in
 * ActionCommandMethod. Cleanup drops that handler first, then cleans up and clears every tile
 * OnInitialised created before the base cleanup runs. RunningHoursLastUpdatedDate writes through
 * to the wrapped record.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using System;
    using System.Linq.Expressions;

    using EvraTo.Contracts.Custom.VesselDashboard;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Contracts;

    #endregion

    /// <summary>
    /// This is the Viewmodel for <see cref="T:PlannedMaintenance"/>.
    /// </summary>
    public partial class PlannedMaintenanceViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.PlannedMaintenance>
    {
        /// <summary>
        /// The action command method
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Actions the method.
        /// </summary>
        /// <param name="details">The details.</param>
        public void ActionMethod(LandingPageDetails details)
        {
            // Tiles hold ActionMethod rather than the handler itself, so the owner can set or
            // replace ActionCommandMethod at any time without rebuilding the tiles.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// This method is called to clean up the viewmodel.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                // With the handler gone, a click on a tile that is still bound reaches
                // ActionMethod and stops there.
                ActionCommandMethod = null;
            }

            // The eleven blocks below cover the same eleven tiles that OnInitialised creates, so a
            // tile added there needs a matching block here. Each null check lets cleanup run
            // before initialisation or twice.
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

            // The base cleanup runs only after all tiles are released.
            base.Cleanup();
        }

        /// <summary>
        /// Gets or sets the RunningHoursLastUpdatedDate.
        /// </summary>
        /// <value>RunningHoursLastUpdatedDate.</value>
        public Nullable<DateTime> RunningHoursLastUpdatedDate
        {
            get
            {
                // Without an entity the getter returns null and the setter ignores the value.
                return Entity == null ? default(Nullable<DateTime>) : Entity.RunningHoursLastUpdatedDate;
            }

            set
            {
                if (Entity != null)
                {
                    // The record is marked dirty only on a real change, while PropertyChanged is
                    // raised on every set that has an entity.
                    if (!Equals(this.Entity.RunningHoursLastUpdatedDate, value))
                    {
                        this.Entity.RunningHoursLastUpdatedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RunningHoursLastUpdatedDate);
                }
            }
        }

        /// <summary>
        /// This method is called when the view model is initialised.
        /// </summary>
        private void OnInitialised()
        {
            //Landing Page Counts
            CriticalDue = new LandingPageDetails { ValueData = Convert.ToInt32(CriticalWODueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.CriticalDue };
            // Tile names do not match their source counts one-to-one. For example,
            // CriticalOverduePeriod takes CriticalWOPriorOverdueCount and
            // TechnicalPartsBelowMinimum takes SpareBelowTechMinCount, so check the count name
            // when editing a tile.
            CriticalOverdue = new LandingPageDetails { ValueData = Convert.ToInt32(CriticalWOOverdueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.CriticalOverdue };
            NonCriticalDue = new LandingPageDetails { ValueData = Convert.ToInt32(NonCriticalWODueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.NonCriticalDue };
            NonCriticalOverdue = new LandingPageDetails { ValueData = Convert.ToInt32(NonCriticalWOOverdueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.NonCriticalOverdue };
            CriticalOverduePeriod = new LandingPageDetails { ValueData = Convert.ToInt32(CriticalWOPriorOverdueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.CriticalOverduePeriod };
            NonCriticalOverduePeriod = new LandingPageDetails { ValueData = Convert.ToInt32(NonCriticalWOPriorOverdueCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.NonCriticalOverduePeriod };
            ShipsWOPlanned = new LandingPageDetails { ValueData = Convert.ToInt32(ShipsWOPlannedCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.ShipsWOPlanned };
            // The approval tiles are filled from the WOAwaiting… counts, with office and vessel
            // kept as separate PlannedMaintenanceType values.
            OfficeApproval = new LandingPageDetails { ValueData = Convert.ToInt32(WOAwaitingOfficeApprovalCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.OfficeApproval };
            VesselApproval = new LandingPageDetails { ValueData = Convert.ToInt32(WOAwaitingVesselApprovalCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.VesselApproval };
            // Convert.ToInt32 gives 0 for a null count, so a tile still shows a value when the
            // record has no count for it.
            TechnicalPartsBelowMinimum = new LandingPageDetails { ValueData = Convert.ToInt32(SpareBelowTechMinCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.TechnicalPartsBelowMinimum };
            OperationalPartsBelowMinimum = new LandingPageDetails { ValueData = Convert.ToInt32(SpareBelowOprMinCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.OperationalPartsBelowMinimum };
        }
    }
}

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
    /// This is the Viewmodel for <see cref="T:InventoryManager"/>.
    /// </summary>
    public partial class InventoryManagerViewModel : BaseEntityWrapper<InventoryManager>
    {
        /// <summary>
        /// The action command method
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Actions the method.
        /// </summary>
        /// <param name="details">Details.</param>
        public void ActionMethod(LandingPageDetails details)
        {
            // The callback is optional. With no handler assigned, a tile click does nothing.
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
            // Each tile is cleaned up and then released before the base cleanup runs. All three
            // tiles are null-checked, so Cleanup can run before OnInitialised.
            if (BeingProcessed != null)
            {
                BeingProcessed.Cleanup();
                BeingProcessed = null;
            }

            if (Ordered != null)
            {
                Ordered.Cleanup();
                Ordered = null;
            }

            if (DeliveryOnTheWay != null)
            {
                DeliveryOnTheWay.Cleanup();
                DeliveryOnTheWay = null;
            }
         
            base.Cleanup();
        }

        /// <summary>
        /// This method is called when the view model is initialised.
        /// </summary>
        private void OnInitialised()
        {
            //Landing Page Counts
            BeingProcessed = new LandingPageDetails { ValueData = Convert.ToInt32(OrderInProcessCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.BeingProcessed };
            Ordered = new LandingPageDetails { ValueData = Convert.ToInt32(OrderedCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.Ordered};
            DeliveryOnTheWay = new LandingPageDetails { ValueData = Convert.ToInt32(OrderDeliveryOnTheWayCount), CommandData = ActionMethod, Type = PlannedMaintenanceType.DeliveryOnTheWay };

        }


    }
}

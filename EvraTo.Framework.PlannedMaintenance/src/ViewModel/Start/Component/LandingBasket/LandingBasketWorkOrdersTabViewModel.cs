/*
 * Provides a work orders tab for one component of a vessel. The constructor creates a
 * ComponentWorkOrdersScrollCollection from the vessel id, component id and vessel name and
 * refreshes it at once, and Cleanup releases it. The parameterless constructor is for design mode
 * and only creates an empty collection.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component.LandingBasket
{
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

    public class LandingBasketWorkOrdersTabViewModel : TabItemViewModel
    {
        #region Fields

        private string _vesselId;
        private string _componentId;
        private string _vesselName;

        #endregion

        #region "Properties"

        /// <summary>
        /// Created once by InitialiseWorkOrders in the main constructor, or empty in design mode;
        /// it is null after Cleanup.
        /// </summary>
        private ComponentWorkOrdersScrollCollection _workOrders;
        public ComponentWorkOrdersScrollCollection WorkOrders
        {
            get
            {
                return _workOrders;
            }
            set
            {
                Set(() => WorkOrders, ref _workOrders, value);
            }
        }
        #endregion

        #region Constructor

        public LandingBasketWorkOrdersTabViewModel(
            INavigationContext context,
            string vesselId,
            string componentId,
            string vesselName)
            : base(context, "WORK ORDERS", true, false)
        {
            this._vesselId = vesselId;
            this._componentId = componentId;
            this._vesselName = vesselName;
            InitialiseWorkOrders();
            // The refresh must follow initialisation because RefreshWorkOrders does nothing while
            // the collection is null.
            RefreshWorkOrders();
        }

        public LandingBasketWorkOrdersTabViewModel()
            : base(NavigationContext.DesignContext(), "WORK ORDERS", true, false)
        {
            if (IsInDesignMode)
            {
                WorkOrders = new ComponentWorkOrdersScrollCollection();
            }
        }
        #endregion

        #region Private/Protected Members

        /// <summary>
        /// Initialses Work orders
        /// </summary>
        private void InitialiseWorkOrders()
        {
            // Creates the collection only when none exists, so a second call keeps the existing
            // one and whatever it has loaded.
            if (_workOrders == null)
            {
                WorkOrders = new ComponentWorkOrdersScrollCollection(this.NavigationContext,_vesselId, _componentId, _vesselName);                
            }
        }

        private void RefreshWorkOrders()
        {
            if (_workOrders != null)
            {
                _workOrders.Refresh();
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// cleanup this instance
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up the collection before dropping the reference, then lets the base class
            // clean up.
            if (_workOrders != null)
            {
                _workOrders.Cleanup();
                _workOrders = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}

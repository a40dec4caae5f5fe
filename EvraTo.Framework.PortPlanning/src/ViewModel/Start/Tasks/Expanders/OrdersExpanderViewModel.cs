/*
 * Manages the expected-deliveries expander on the port tasks view. The owner calls SetParameters
 * to fill a reusable order request and then calls Refresh, which hands that request to the orders
 * collection and reloads it. When the collection reports completion, OnRefreshComplete updates the
 * title count and shows the expander only when there are orders. Completion and postponement
 * checks are delegated to the collection. The navigation button opens either the vessel orders
 * view or the purchasing module filtered to confirmed orders.
 */
using System;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PortPlanning.ViewModel.Data;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders
{
    public class OrdersExpanderViewModel : TaskExpanderViewModel
    {
        #region Fields        
        private string _vesselId;
        #endregion

        #region Events
        /// <summary>
        /// Public delegate set by the owner. It is invoked from the collection's selection callback
        /// through RaiseOnSelectionChanged and cleared in Cleanup.
        /// </summary>
        public Action OnSelectionChanged;
        #endregion

        #region Properties
        PortOrderRequest _request;

        PortOrdersCollectionViewModel _orders;
        public PortOrdersCollectionViewModel Orders
        {
            get { return _orders; }
            set { Set(() => Orders, ref _orders, value); }
        }

        #endregion

        #region Constructor
        public OrdersExpanderViewModel(INavigationContext context, ModuleAccessParameter moduleAccess)
            : base(context, "Expected Deliveries", moduleAccess)
        {
            SetInfoIconText("The following is the list of deliveries which are expected for this port irrespective of the ETA and ETD.");
            // The collection is created only when ModuleAccess is not null. Without it, Orders
            // stays null, Refresh and Complete do nothing, and the Can checks return false.
            InitialiseOrders();
        }
        #endregion

        #region Membders

        /// <summary>
        /// Vessel view takes precedence over the access check. Outside vessel view, a null
        /// ModuleAccess is not treated as missing access and goes straight to the purchasing
        /// module.
        /// </summary>
        protected override void NavigateModule()
        {
            if (IsVesselView)
            {
                OpenVesselOrdersModule();
            }
            else if (ModuleAccess != null && !ModuleAccess.HasPurchasingAccess)
            {
                VMService.DialogService.Alert("You do not have access to purchasing module.");
            }
            else
            {
                OpenPurchasingOrdersModule();
            }
        }

        private void OpenVesselOrdersModule()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateOrdersForVesselView();
        }

        private void OpenPurchasingOrdersModule()
        {
            // Preselects the current vessel and filters to confirmed purchase orders, so _vesselId
            // must already have been set by SetParameters.
            EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingStartParameter param = new Common.ModuleNavigation.Purchasing.PurchasingStartParameter();
            param.SetVesselId(_vesselId);
            param.SelectedVesselInLookup = true;
            param.SetStatus(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Confirmed);

            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(param);
        }

        private void InitialiseOrders()
        {
            if (_orders == null && ModuleAccess != null)
            {
                Orders = new PortOrdersCollectionViewModel(NavigationContext, false)
                {
                    OnRefreshComplete = OnRefreshComplete,
                    OnSelectionChanged = RaiseOnSelectionChanged,
                    HasPurchasingAccess = ModuleAccess.HasPurchasingAccess
                };
            }
        }

        private void OnRefreshComplete()
        {
            int count = (Orders != null) ? Orders.ItemsCount : 0;
            // The title is given the item count, so 5 items shows 5 and an empty
            // list passes 0.
            SetTitle(count);

            // Hiding first and showing only for a positive count means an empty result always
            // leaves the expander hidden, whatever its earlier state.
            HideExpander();

            if (count > 0)
            {
                ShowExpander();
            }

            RaiseRefreshCompleted();
        }

        public void SetParameters(string vesselId, string portId, DateTime? startDate, DateTime? endDate, string posId)
        {
            _vesselId = vesselId;

            // The same request object is created once and then overwritten on each call. Calling
            // Refresh before any SetParameters passes a null request to the collection.
            if (_request == null)
            {
                _request = new PortOrderRequest();
            }
            _request.VesselId = vesselId;
            _request.PortId = portId;
            _request.StartDate = startDate;
            _request.EndDate = endDate;
            _request.PosId = posId;
        }

        /// <summary>
        /// The stored request is pushed to the collection on every refresh, so parameter changes
        /// take effect only on the next Refresh.
        /// </summary>
        public void Refresh()
        {
            if (_orders != null)
            {
                Orders.SetParameters(this._request);
                Orders.Refresh();
            }
        }

        public bool CanComplete()
        {
            return _orders != null && _orders.CanComplete();
        }
        public void Complete()
        {
            if (_orders != null)
            {
                Orders.Complete();
            }
        }

        public bool CanPostPoneToNextPort()
        {
            return _orders != null && _orders.CanPostPoneToNextPort();
        }
        public void PostPoneToNextPort()
        {
        }

        public bool CanCancel()
        {
            return _orders != null && _orders.CanCancel();
        }
        public void Cancel()
        {
        }

        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        public override void Cleanup()
        {
            if (_orders != null)
            {
                _orders.Cleanup();
                _orders = null;
            }
            // Dropping the delegate releases the owner that subscribed to it.
            OnSelectionChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}

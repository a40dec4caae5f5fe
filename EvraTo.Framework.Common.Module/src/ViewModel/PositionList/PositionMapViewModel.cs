/*
 * Holds the map side of a vessel position view: the selected vessel's last reported position, its
 * upcoming port calls, and the warehouses returned for the vessel under Post and Release order
 * status. UpdatePorts and UpdateWarehouses each clean up the previous collection before loading a
 * new one. Every port and warehouse entry gets CentreMap as a callback, and that is the only way
 * they move the shared MapCenter. The port collection covers the span from now to one month ahead,
 * and Refresh is called on it right after it is built. Cleanup tears down the vessel, the
 * warehouses and the ports, then the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Map;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.PositionList
{
    partial class PositionMapViewModel : BaseViewModel
    {
        private VesselPreviewViewModel _vessel;
        private SpecialisedObservableCollection<WarehouseDetailViewModel> _warehouse;
        private List<VesselPortViewModel> _pastPorts;
        private VesselPortCollectionViewModel _vesselPorts;
        private Location _mapCenter;
        private int _ZoomLevel;
        private VesselPosition _nextPort;

        public VesselPreviewViewModel Vessel
        {
            get => _vessel;
            private set => Set(() => Vessel, ref _vessel, value);
        }

        public SpecialisedObservableCollection<WarehouseDetailViewModel> Warehouses
        {
            get => _warehouse;
            set => Set(() => Warehouses, ref _warehouse, value);
        }

        public List<VesselPortViewModel> PastPorts
        {
            get => _pastPorts;
            set => Set(() => PastPorts, ref _pastPorts, value);
        }

        /// <summary>
        /// Gets or sets the vessel ports.
        /// </summary>
        /// <value>The vessel ports.</value>
        public VesselPortCollectionViewModel VesselPorts
        {
            get => _vesselPorts;
            set => Set(() => VesselPorts, ref _vesselPorts, value);
        }

        public Location MapCenter
        {
            get => _mapCenter;
            set => Set(() => MapCenter, ref _mapCenter, value);
        }

        public int ZoomLevel
        {
            get
            {
                // A stored 0 counts as unset and is replaced by 6. The write goes straight to the
                // field, so no change notification is raised, and assigning 0 through the setter
                // reads back as 6.
                if (this._ZoomLevel == 0) this._ZoomLevel = 6;
                return this._ZoomLevel;
            }
            set => Set(() => ZoomLevel, ref _ZoomLevel, value);
        }

        /// <summary>
        /// Returns null, and VesselDestinationDaysOut returns N/A, while VesselPorts is unset
        /// between CleanupPorts and the creation of the next collection.
        /// </summary>
        public VesselPosition NextPort
        {
            get
            {
                if (VesselPorts?.VesselNextPort == null) return null;
                else return VesselPorts.VesselNextPort.Entity;
            }
        }

        public string VesselDestination
        {
            get
            {
                // The port name comes first and the code follows in brackets; for example,
                // FromPort "Rotterdam" and PortCode "NLRTM" give "Rotterdam (NLRTM)".
                if (NextPort == null) return "Unknown";
                else return $"{NextPort.FromPort} ({NextPort.PortCode})";
            }
        }

        public string VesselDestinationDaysOut
        {
            get
            {
                if (VesselPorts?.VesselNextPort == null) return "N/A";
                else return VesselPorts.VesselNextPort.RemainingDaysStatus;
            }
        }

        public PositionMapViewModel()
        {
            if (this.IsInDesignMode)
            {
            }

        }

        private async Task UpdatePorts(VesselPreviewViewModel selectedPosition)
        {
            // Cleanup runs first, so the old collection's children are released even when the new
            // selection has no usable Id, and VesselPorts then stays null.
            this.CleanupPorts();
            if (selectedPosition != null && selectedPosition.Entity != null && !string.IsNullOrWhiteSpace(selectedPosition.Entity.Id))
            {
                // The last position is awaited before VesselPorts is rebuilt, so PastPorts is
                // already current when the new port collection appears.
                await this.GetLastPort(selectedPosition.Entity.Id);
                this.VesselPorts = new VesselPortCollectionViewModel(DateTime.Now, DateTime.Now.AddMonths(1), selectedPosition.Entity.Id, this.CentreMap);
                this.VesselPorts.Refresh();
            }
        }
        /// <summary>
        /// Recentres the map on the given location, as a port or warehouse entry asks when its
        /// detail window opens; the window size is passed along by the entries.
        /// </summary>
        public void CentreMap(Location location, int windowHeight, int windowWidth)
        {
            MapCenter = location;
        }

        private async Task GetLastPort(string vesselId)
        {
            try
            {
                // The token comes from the base class's current cancellation scope. Cancellation
                // is swallowed below and leaves PastPorts as it was.
                CancellationToken token = this.GetCurrentCancellationToken();
                var lastPosition = await VMService.DataService.VesselServiceCoreAPI.GetVesselLastPosition(vesselId, token);
                // A found position becomes a one-item list with CentreMap wired in. When there is
                // no position, PastPorts is set to null rather than to an empty list.
                if (lastPosition != null)
                    this.PastPorts = new List<VesselPortViewModel>() { new VesselPortViewModel(lastPosition, this.NavigationContext, this.CentreMap) };
                else
                    this.PastPorts = null;
            }
            catch (OperationCanceledException) { }
        }

        private async Task UpdateWarehouses(VesselPreviewViewModel selectedPosition)
        {
            this.CleanupWarehouses();
            // The token is read before the service call, so a request that is already cancelled
            // skips the fetch. A cancellation during the call is not caught here and reaches the
            // caller.
            var token = this.GetCurrentCancellationToken();
            if (selectedPosition != null && selectedPosition.Entity != null &&
                !string.IsNullOrWhiteSpace(selectedPosition.Entity.Id) && !token.IsCancellationRequested)
            {
                var vesId = selectedPosition.Entity.Id;
                // Only warehouses for orders in Post or Release status are requested, and no
                // accounting company filter is applied.
                var orderStatus = new PurchaseOrderStatus[] { PurchaseOrderStatus.Post, PurchaseOrderStatus.Release };
                List<WarehouseDetails> availableWarehouseList =
                    await VMService.DataService.PurchasingDataserviceAPI.GetWarehousesByVessel(
                        new GetWarehousesByVesselRequest()
                        {
                            VesselId = vesId,
                            AccountingCompanyId = null,
                            OrderStatus = orderStatus
                        }, token);
                // A null result leaves Warehouses null after the cleanup above, so bindings see no
                // collection rather than an empty one.
                if (availableWarehouseList != null)
                {
                    // Each entry gets the vessel id, the vessel name and CentreMap, so opening a
                    // warehouse can recentre this map.
                    this.Warehouses = new SpecialisedObservableCollection<WarehouseDetailViewModel>(
                        availableWarehouseList.Select(x => new WarehouseDetailViewModel(this.NavigationContext, x, vesId,
                        selectedPosition.Entity.Name, this.CentreMap)));
                }
            }
        }

        private void CleanupPorts()
        {
            if (VesselPorts != null)
            {
                VesselPorts.Cleanup();
                VesselPorts = null;
            }
        }
        private void CleanupWarehouses()
        {
            if (Warehouses != null)
            {
                // Items are cleaned before the collection itself, and then the property is nulled.
                Warehouses.CleanupItems();
                Warehouses.Cleanup();
                Warehouses = null;
            }
        }

        public override void Cleanup()
        {
            // The field is used directly, so clearing the vessel raises no property change during
            // teardown.
            if (_vessel != null)
            {
                _vessel.Cleanup();
                _vessel = null;
            }

            this.CleanupWarehouses();
            this.CleanupPorts();
            base.Cleanup();
        }
    }
}

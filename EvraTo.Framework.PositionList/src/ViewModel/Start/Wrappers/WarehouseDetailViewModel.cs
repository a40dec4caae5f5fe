/*
 * Holds one warehouse's map location, single-line address and per-status order counts for a side
 * panel, and loads that warehouse's orders only while the panel is open. Opening the panel through
 * IsOpen fetches the SW and DW orders for the vessel and warehouse into WarehouseOrders, and
 * closing it or calling Cleanup disposes them again. The ShowAll, ShowSW and ShowDW flags do not
 * reload anything; they only refresh the filtered view over the loaded orders. Window size
 * commands record the new size and, from the width command, ask the owner to re-centre the map on
 * this warehouse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.Map;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PositionList.ViewModel.Start.Wrappers
{
    /// <summary>
    /// View model for <see cref="WarehouseDetails"/> wrapper.
    /// </summary>
    public class WarehouseDetailViewModel : BaseWrapper<WarehouseDetails>
    {
        #region Properties
        private readonly string _vesselName;
        /// <summary>
        /// Set by the size setters to whether the last assignment actually changed the value; a
        /// flag keeps its state until its own setter runs again.
        /// </summary>
        private bool _IsWindowWidthChanged;
        private bool _IsWindowHeightChanged;
        private readonly Telerik.Windows.Controls.Map.Location _location;
        public Telerik.Windows.Controls.Map.Location Location
        {
            get { return _location; }
        }

        private readonly string _address;
        public string Address
        {
            get { return _address; }
        }

        private readonly int _swCount;
        public int SWCount
        {
            get { return _swCount; }
        }

        private readonly int _dwCount;
        public int DWCount
        {
            get { return _dwCount; }
        }

        private bool _isOpen;
        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                if (Set(() => IsOpen, ref _isOpen, value))
                {
                    OnIsOpenChanged();
                }
            }
        }

        private SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> _warehouseOrders;
        public SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> WarehouseOrders
        {
            get { return _warehouseOrders; }
            set { Set(() => WarehouseOrders, ref _warehouseOrders, value); }
        }

        private bool _showAll = true;
        public bool ShowAll
        {
            get { return _showAll; }
            set
            {
                if (Set(() => ShowAll, ref _showAll, value))
                {
                    OnStatusChanged();
                }
            }
        }

        private bool _showSw;
        public bool ShowSW
        {
            get { return _showSw; }
            set
            {
                if (Set(() => ShowSW, ref _showSw, value))
                {
                    OnStatusChanged();
                }
            }
        }

        private bool _showDw;
        public bool ShowDW
        {
            get { return _showDw; }
            set
            {
                if (Set(() => ShowDW, ref _showDw, value))
                {
                    OnStatusChanged();
                }
            }
        }

        /// <summary>
        /// Callback from the owner, called with the location, height and width to re-centre the
        /// map; may be null.
        /// </summary>
        private System.Action<Telerik.Windows.Controls.Map.Location, int, int> _centreAction;

        public int WindowWidth
        {
            get { return _WindowWidth; }
            set
            {
                // The flag is computed before Set, because afterwards the stored value already
                // equals the new one and the comparison would always be false.
                _IsWindowWidthChanged = _WindowWidth != value;
                Set(() => WindowWidth, ref _WindowWidth, value);
            }
        }

        public int WindowHeight
        {
            get { return _WindowHeight; }
            set
            {
                _IsWindowHeightChanged = _WindowHeight != value;
                Set(() => WindowHeight, ref _WindowHeight, value);
            }
        }

        private int _WindowWidth;
        private int _WindowHeight;

        #endregion

        #region Commands
        /// <summary>
        /// Opens the create freight order screen for the orders of the warehouse
        /// </summary>
        private ICommand _deliverCommand;
        public ICommand DeliverCommand
        {
            // Created once on first access; CanDeliver is used as its CanExecute.
            get { return _deliverCommand ?? (_deliverCommand = new RelayCommand(Deliver, CanDeliver)); }
        }

        /// <summary>
        /// Closes the side panel
        /// </summary>
        private ICommand _closeCommand;
        private readonly string _vesselId;
        private ICommand _WindowHeightChanged;
        private ICommand _WindowWidthChanged;
        public ICommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(Close)); }
        }

        public ICommand WindowHeightChangedCommand
        {
            get
            {
                return _WindowHeightChanged ??
                       (_WindowHeightChanged = new RelayCommand<object>(WindowHeightChanged));
            }
        }

        public ICommand WindowWidthChangedCommand
        {
            get
            {
                return _WindowWidthChanged ??
                       (_WindowWidthChanged = new RelayCommand<object>(WindowWidthChanged));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes an instance of <see cref="WarehouseDetailViewModel"/>
        /// </summary>
        public WarehouseDetailViewModel(
            INavigationContext context,
            WarehouseDetails entity,
            string vesselId,
            string vesselName, Action<Location, int, int> centreAction)
            : base(entity, context)
        {
            // When either coordinate is missing the constructor returns here, so the location,
            // vessel id and name, address, centre action and both counts all keep their default
            // values.
            if (!entity.Latitude.HasValue || !entity.Longitude.HasValue) return;
            // The stored values are magnitudes, and the hemisphere indicator gives the sign: for
            // example, a latitude of 12.5 with indicator "S" becomes -12.5, while "N..." keeps
            // 12.5. Longitude follows the same rule with "E".
            var latitude = entity.LatitudeIndicator.StartsWith("N") ? entity.Latitude.Value : 0 - entity.Latitude.Value;
            var longitude = entity.LongitudeIndicator.StartsWith("E") ? entity.Longitude.Value : 0 - entity.Longitude.Value;
            _location = new Telerik.Windows.Controls.Map.Location(latitude, longitude);
            _vesselId = vesselId;
            _vesselName = vesselName;
            _address = GetFullAddress(entity);
            _centreAction = centreAction;

            if (entity.StatuswiseOrderCount != null)
            {
                // Sums OrderCount over every entry with status SW, so entries SW 3 and SW 2 give
                // 5. With a null list both counts stay 0, which also disables delivery.
                _swCount = entity.StatuswiseOrderCount
                    .Where(x => x.OrderStatus == PurchaseOrderStatus.SW)
                    .Sum(x => x.OrderCount);
                _dwCount = entity.StatuswiseOrderCount
                    .Where(x => x.OrderStatus == PurchaseOrderStatus.DW)
                    .Sum(x => x.OrderCount);
            }
        }
        #endregion

        /// <summary>
        /// Splits the address on Environment.NewLine, trims each part, drops blank parts and joins
        /// the rest with ", ". For example, "12 Dock Rd", "", " Port City " becomes "12 Dock Rd,
        /// Port City". A null, blank or all-blank address gives "".
        /// </summary>
        private string GetFullAddress(WarehouseDetails entity)
        {
            string str = "";
            if (!string.IsNullOrWhiteSpace(entity.Address))
            {
                var address = entity.Address.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(x => x.Trim()).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
                if (address.Any())
                {
                    str = string.Join(", ", address);
                }
            }

            return str;
        }

        /// <summary>
        /// Per the changed status refreshes the order list
        /// </summary>
        private void OnStatusChanged()
        {
            // Before the panel is opened, or after cleanup, there is no collection, so toggling a
            // filter does nothing; the filter is applied when the orders are next loaded.
            if (WarehouseOrders != null && WarehouseOrders.View != null)
            {
                WarehouseOrders.View.Refresh();
            }
        }

        #region Orders

        /// <summary>
        /// Per the open status, initializes the order if the status is open
        /// and clean the initialzed order if the status is closed
        /// </summary>
        private void OnIsOpenChanged()
        {
            // Only runs when the Set call in IsOpen reports a real change, so setting the same
            // value twice does not reload the orders.
            if (IsOpen)
            {
                InitialiseOrders();
            }
            else
            {
                CleanupOrders();
            }
        }

        /// <summary>
        /// Retrives all the orders from the warehouse
        /// </summary>
        private async void InitialiseOrders()
        {
            // Any previous collection is disposed first, so that reopening the panel never leaves
            // two sets of order view models alive.
            CleanupOrders();
            AddIsBusy();
            try
            {
                // The previous request's token is released before a new one is made, so a load
                // that is still running is superseded by this one.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var orderStatus = new List<PurchaseOrderStatus>
                {
                    PurchaseOrderStatus.SW,
                    PurchaseOrderStatus.DW
                }.ToArray();
                var orders = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByVesselWarehouse(
                    new GetOrdersByVesselWarehouseRequest
                        {VesselId = _vesselId,
                            AccountingCompanyId = "",
                            WarehouseId = Entity.WarehouseId,
                            OrderStatuses = orderStatus
                        },
                    cancelToken);

                // If the service returns null, WarehouseOrders stays null after the cleanup above,
                // and the panel shows no orders.
                if (orders is not null)
                {
                    WarehouseOrders =
                        new SpecialisedObservableCollection<WarehouseOrderDetailsViewModel>(orders
                            .Select(x => new WarehouseOrderDetailsViewModel(x, NavigationContext)));

                    // The filter is attached to the new view after the property is set; from then
                    // on, changes to the Show flags only call View.Refresh.
                    WarehouseOrders.View.Filter = new Predicate<object>(o => Filter((WarehouseOrderDetailsViewModel)o));
                }
            }
            catch (OperationCanceledException)
            {
                // User cancels it, so do nothing
            }

            // Paired with AddIsBusy above; it is reached after a normal completion or a
            // cancellation.
            RemoveIsBusy();

        }

        private bool Filter(WarehouseOrderDetailsViewModel o)
        {
            // Because && binds tighter than ||, this reads ShowAll or (ShowDW and DW) or (ShowSW
            // and not DW). With ShowAll off and only ShowSW on, a DW order is hidden and every
            // non-DW order is shown. Items without an entity are always hidden.
            return o is not null && o.Entity is not null && (ShowAll || ShowDW && o.IsStatusDW || ShowSW && !o.IsStatusDW);
        }

        /// <summary>
        /// Per close command closes the side panel
        /// </summary>
        private void Close()
        {
            // Goes through the property so that OnIsOpenChanged runs and the loaded orders are
            // disposed.
            IsOpen = false;
        }

        /// <summary>
        /// Per the standardway order retrival can be enabled or disabled
        /// returns true if standardway orders are greater than zero
        /// otherwise returns false
        /// </summary>
        /// <returns>Returns true if standardway orders are greater than zero otherwise false</returns>
        private bool CanDeliver()
        {
            // Also serves as the CanExecute of DeliverCommand, so the command stays disabled while
            // the counted SW orders are zero.
            return SWCount > 0 && Entity is not null;
        }

        /// <summary>
        /// Navigate to create freightorder screen
        /// </summary>
        private void Deliver()
        {
            // Checked again because Execute can be called directly, without the binding's
            // CanExecute check.
            if (CanDeliver())
            {
                // The accounting company comes from the first loaded order. It is null when the
                // panel has not loaded any orders or the list is empty.
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateCreateFreightOrder(new PurchasingFreightOrderParameter
                {
                    VesselId = _vesselId,
                    WarehouseId = Entity.WarehouseId,
                    VesselName = _vesselName,
                    AccountingCompanyId = WarehouseOrders?.Select(x => x.Entity.AccountingCompanyId).FirstOrDefault()
                });
            }
            
        }

        private void WindowHeightChanged(object param)
        {
            // A null parameter is ignored; any other value must be convertible by Convert.ToInt32.
            if (param == null) return;
            WindowHeight = Convert.ToInt32(param);
        }

        private void WindowWidthChanged(object param)
        {
            if (param == null) return;
            WindowWidth = Convert.ToInt32(param);
            // Only the width command triggers re-centring, and it does so when either the width or
            // the stored height flag shows a change. A height change alone therefore waits until
            // the next width notification.
            if (_centreAction != null && (_IsWindowWidthChanged || _IsWindowHeightChanged ))
            {
                // The height is passed before the width, matching the order of the callback's
                // parameters.
                _centreAction(Location, WindowHeight, WindowWidth);
            }
            
        }

        /// <summary>
        /// The items are cleaned up before the collection itself. Setting the property to null then
        /// raises a change notification, so bindings drop the old list.
        /// </summary>
        private void CleanupOrders()
        {
            if (WarehouseOrders != null)
            {
                WarehouseOrders.CleanupItems();
                WarehouseOrders.Cleanup();
                WarehouseOrders = null;
            }
        }


        /// <summary>
        /// Clean the initialized resources of <see cref="WarehouseDetails"/>
        /// </summary>
        public override void Cleanup()
        {
            // The orders are released first, while the base state they may rely on is still
            // intact.
            CleanupOrders();

            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Backs a warehouse detail window on a map for one vessel. The constructor fixes the location, a
 * single-line address and per-status order totals from the entity. Setting IsOpen to true loads
 * the vessel's orders for the warehouse into a filtered collection, and setting it to false
 * disposes them. The ShowAll, ShowSW and ShowDW flags re-run that filter. Width-change commands
 * ask the owner to recentre the map through a callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Map;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.PositionList
{
    public class WarehouseDetailViewModel : BaseWrapper<EvraTo.DataServices.Shared.Contracts.Purchasing.WarehouseDetails>
    {
        #region Private Fields
        #endregion

        #region Private Variables
        /// <summary>
        /// Supplied by the creator and invoked with the location, then height, then width, in that
        /// order.
        /// </summary>
        private Action<Location, int, int> _centreAction;
        private readonly string _vesselId;
        private readonly string _vesselName;
        /// <summary>
        /// Records whether the most recent WindowWidth assignment changed the value;
        /// WindowWidthChanged reads it to decide on recentring.
        /// </summary>
        private bool _IsWindowWidthChanged;
        private bool _IsWindowHeightChanged;
        private readonly Location _location;
        private readonly string _address; 
        /// <summary>
        /// Fixed at construction from the entity's status-wise counts and left at zero when the
        /// entity has none.
        /// </summary>
        private readonly int _swCount;
        private readonly int _dwCount;
        private bool _isOpen;
        private SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> _warehouseOrders;
        /// <summary>
        /// Starts true, so every loaded order passes Filter until the user narrows the view.
        /// </summary>
        private bool _showAll = true;
        private bool _showSw;
        private bool _showDw;
        private int _WindowWidth;
        private int _WindowHeight;
        private ICommand _deliverCommand;
        private ICommand _closeCommand;
        private ICommand _WindowHeightChanged;
        private ICommand _WindowWidthChanged;
        #endregion

        #region Commands
        #endregion

        #region Public Properties

        public Location Location => _location;
        public string Address => _address;
        public int SWCount => _swCount;
        public int DWCount => _dwCount;
        public bool IsOpen {
            get { return _isOpen; }
            set {
                // Set returns true only on a real change, so assigning the current value neither
                // reloads nor cleans up the orders.
                if(Set(() => IsOpen, ref _isOpen, value))
                {
                    OnIsOpenChanged();
                }
            }
        }
        public SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> WarehouseOrders {
            get { return _warehouseOrders; }
            set { Set(() => WarehouseOrders, ref _warehouseOrders, value); }
        }
        public bool ShowAll {
            get { return _showAll; }
            set { if(Set(() => ShowAll, ref _showAll, value)) { OnStatusChanged(); } }
        }
        public bool ShowSW {
            get { return _showSw; }
            set { if(Set(() => ShowSW, ref _showSw, value)) { OnStatusChanged(); } }
        }
        public bool ShowDW {
            get { return _showDw; }
            set { if(Set(() => ShowDW, ref _showDw, value)) { OnStatusChanged(); } }
        }

        public int WindowWidth {
            get { return _WindowWidth; }
            set {
                // The flag is computed before Set stores the value, because comparing after Set
                // would always see them equal.
                _IsWindowWidthChanged = (_WindowWidth != value);
                Set(() => WindowWidth, ref _WindowWidth, value);
            }
        }

        public int WindowHeight {
            get { return _WindowHeight; }
            set {
                _IsWindowHeightChanged = (_WindowHeight != value);
                Set(() => WindowHeight, ref _WindowHeight, value);
            }
        }

        /// <summary>
        /// CanDeliver reads SWCount, which never changes after construction, so the command's
        /// enabled state is settled when the view model is built.
        /// </summary>
        public ICommand DeliverCommand => _deliverCommand ?? (_deliverCommand = new RelayCommand(Deliver, CanDeliver));
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(Close));
        public ICommand WindowHeightChangedCommand => _WindowHeightChanged ?? (_WindowHeightChanged = new RelayCommand<object>(WindowHeightChanged));
        public ICommand WindowWidthChangedCommand => _WindowWidthChanged ?? (_WindowWidthChanged = new RelayCommand<object>(WindowWidthChanged));
        #endregion

        #region Public Delegates
        #endregion

        #region Public Events
        #endregion

        #region Constructors
        public WarehouseDetailViewModel(INavigationContext context,
            EvraTo.DataServices.Shared.Contracts.Purchasing.WarehouseDetails entity,
            string vesselId,
            string vesselName,
            Action<Location,int,int> centreAction) : base(entity, context)
        {
            // Missing coordinates become 0, so a warehouse with no latitude or longitude is placed
            // at 0,0.
            _location = new Location(entity.Latitude.GetValueOrDefault(), entity.Longitude.GetValueOrDefault());
            _vesselId = vesselId;
            _vesselName = vesselName;
            _address = GetFullAddress(entity);
            _centreAction = centreAction;
            if(entity.StatuswiseOrderCount != null)
            {
                // Sums every entry with a matching status; two ScheduledForDelivery entries with
                // counts 2 and 3 give 5.
                _swCount = entity.StatuswiseOrderCount.Where(x => x.OrderStatus == PurchaseOrderStatus.ScheduledForDelivery).Sum(x => x.OrderCount);
                _dwCount = entity.StatuswiseOrderCount.Where(x => x.OrderStatus == PurchaseOrderStatus.Delivered).Sum(x => x.OrderCount);
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        #endregion

        #region Private Methods
        private string GetFullAddress(EvraTo.DataServices.Shared.Contracts.Purchasing.WarehouseDetails entity)
        {
            var address = "";
            if(!string.IsNullOrWhiteSpace(entity.Address))
            {
                // Splits only on Environment.NewLine, trims each line and drops blank ones. Lines
                // "Dock 1", "  " and "Port" become "Dock 1, Port".
                var lines = entity.Address.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(x => x.Trim()).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
                if(lines.Any())
                {
                    address = string.Join(", ", lines);
                }
            }
            return address;
        }

        private void OnStatusChanged()
        {
            // Refreshing the view makes it call Filter again with the current Show flags; nothing
            // happens while no orders are loaded.
            WarehouseOrders?.View?.Refresh();
        }

        /// <summary>
        /// Closes the warehouse's detail window on the map.
        /// </summary>
        private void Close()
        {
            // Goes through the IsOpen setter, so closing also disposes the loaded orders.
            IsOpen = false;
        }

        private void OnIsOpenChanged()
        {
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
        /// async void, so every exception is caught here; a failed load leaves the list null.
        /// </summary>
        private async void InitialiseOrders()
        {
            // Disposes any earlier list first, so reopening never keeps stale orders around during
            // the reload.
            CleanupOrders();
            AddIsBusy();
            try
            {
                // Releases the previous token before creating a new one, so a load still running
                // from an earlier opening can be cancelled instead of overwriting this one.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                // Only these two statuses are fetched, which are the ones the SW and DW filters
                // and counts distinguish.
                var orderStatus = new[] { PurchaseOrderStatus.ScheduledForDelivery, PurchaseOrderStatus.Delivered };
                var orders = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByVesselWarehouse(new GetOrdersByVesselWarehouseRequest
                {
                    VesselId = _vesselId,
                    AccountingCompanyId = "",
                    WarehouseId = Entity.WarehouseId, OrderStatuses = orderStatus
                }, cancelToken);
                if (orders != null)
                {
                    WarehouseOrders = new SpecialisedObservableCollection<WarehouseOrderDetailsViewModel>(orders.Select(x => new WarehouseOrderDetailsViewModel(x, NavigationContext)));
                    // The filter is attached after the collection is assigned; until then the view
                    // shows every item.
                    WarehouseOrders.View.Filter = o => Filter((WarehouseOrderDetailsViewModel)o);
                }

            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            finally
            {
                // Always reached, balancing AddIsBusy.
                RemoveIsBusy();
            }
        }

        private bool Filter(WarehouseOrderDetailsViewModel o)
        {
            // Orders without an entity are always hidden. With ShowAll false, ShowSW true and
            // ShowDW false, only orders whose IsStatusDW is false remain.
            return o != null && o.Entity != null && (ShowAll || (ShowDW && o.IsStatusDW) || (ShowSW && !o.IsStatusDW));
        }

        private bool CanDeliver()
        {
            return SWCount > 0 && Entity != null;
        }

        private void Deliver()
        {
            if (CanDeliver())
            {
                // Only navigates when CanDeliver holds, because the command may also be run
                // directly.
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
            // A null parameter is ignored; any other value goes through Convert.ToInt32.
            if(param == null) return;
            // Only stores the height and its change flag; recentring waits for the next width
            // update.
            WindowHeight = Convert.ToInt32(param);
        }
        
        private void WindowWidthChanged(object param)
        {
            if(param == null) return;
            WindowWidth = Convert.ToInt32(param);
            // Recentres if either the new width or the last stored height differed from its
            // previous value, so a height change alone triggers recentring on the following width
            // command.
            if (_centreAction != null && (_IsWindowWidthChanged || _IsWindowHeightChanged))
            {
               _centreAction.Invoke(Location,WindowHeight,WindowWidth);
            }
        }

        private void CleanupOrders()
        {
            if (WarehouseOrders != null)
            {
                // The items are cleaned up before the collection itself. Setting the property to
                // null afterwards lets OnStatusChanged and Deliver see that no orders are loaded.
                WarehouseOrders.CleanupItems();
                WarehouseOrders.Cleanup();
                WarehouseOrders = null;
            }
        }
        #endregion

        /// <summary>
        /// Fixed at construction and sent both in the order request and in the freight order
        /// navigation.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
        }

        public string VesselName
        {
            get { return _vesselName; }
        }
    }
}

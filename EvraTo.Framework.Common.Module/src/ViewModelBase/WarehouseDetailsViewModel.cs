/*
 * Wraps a WarehouseDetails entity for binding: its address, contact and coordinate fields, the
 * orders held for a vessel at that warehouse, and the company details behind a link. The
 * constructors total the entity's status-wise order counts for Preview and Requested orders, and
 * the first one also records the vessel id and a map location. Opening the callout through
 * OnIsOpenChanged loads Preview and Requested orders into WarehouseOrders under a fresh
 * cancellation token and attaches a filter driven by ShowAll, ShowDW and ShowSW; closing it cleans
 * up and drops that collection. Company loading follows the same busy-count and token pattern, and
 * Cleanup releases the lists, callback and company command before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.Map;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WarehouseDetailsViewModel : BaseEntityWrapper<WarehouseDetails>
    {
        private Action _onNavigationChanged;
        /// <summary>
        /// Set only by the first constructor; the second leaves it null, and it is sent as VesselId
        /// when orders are loaded.
        /// </summary>
        private readonly string _vesselId;
        /// <summary>
        /// Map position built from the entity's Latitude and Longitude, with 0 used for either
        /// value when it is missing.
        /// </summary>
        private readonly Location _location;

        /// <summary>
        /// Sum of OrderCount over the Preview entries of StatuswiseOrderCount; stays 0 when that
        /// list is null.
        /// </summary>
        private readonly int _swCount;
        /// <summary>
        /// Sum of OrderCount over the Requested entries of StatuswiseOrderCount; likewise 0 when
        /// the list is null.
        /// </summary>
        private readonly int _dwCount;

        /// <summary>
        /// Backing flag for the callout; setting IsOpen alone does not load or release orders.
        /// </summary>
        private bool _isOpen = false;
        private SpecialisedObservableCollection<WarehouseOrderDetailsViewModel>
            _warehouseOrders;
        private bool _showSw;
        private bool _showDw;
        /// <summary>
        /// Starts true, so until the user narrows the selection every loaded order with an entity
        /// passes Filter.
        /// </summary>
        private bool _showAll = true;
        private SpecialisedObservableCollection<WarehouseOrderDetailsViewModel>
            _selectedWarehouseOrderList;

        private SpecialisedObservableCollection<WarehouseOrderDetailsViewModel>
            _filteredWarehouseOrderList;

        private CompanyEntityDetails _company;
        private RelayCommand _closeCommand;
        private RelayCommand<string> _getCompanyDetailCommand;

        /// <summary>
        /// Like every entity-backed property here, the getter returns null without an entity and
        /// the setter then does nothing; a changed value is written and flagged dirty, while an
        /// equal value only re-raises PropertyChanged.
        /// </summary>
        public string WarehouseId
        {
            get => Entity?.WarehouseId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarehouseId, value))
                    {
                        Entity.WarehouseId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarehouseId);
                }
            }
        }

        public string WarehouseName
        {
            get => Entity?.WarehouseName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarehouseName, value))
                    {
                        Entity.WarehouseName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarehouseName);
                }
            }
        }

        public string Address
        {
            get => Entity?.Address;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Address);
                }
            }
        }

        public string Town
        {
            get => Entity?.Town;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Town);
                }
            }
        }

        public string State
        {
            get => Entity?.State;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => State);
                }
            }
        }

        public string Country
        {
            get => Entity?.Country;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Country);
                }
            }
        }        
        
        public string CountryId
        {
            get => Entity?.CountryId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string PostalCode
        {
            get => Entity?.PostalCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PostalCode);
                }
            }
        }

        public string Email
        {
            get => Entity?.Email;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public string Telephone
        {
            get => Entity?.Telephone;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Telephone);
                }
            }
        }

        public string Fax
        {
            get => Entity?.Fax;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Fax);
                }
            }
        }

        public string Website
        {
            get => Entity?.Website;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Website, value))
                    {
                        Entity.Website = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Website);
                }
            }
        }

        /// <summary>
        /// Coordinate parts are nullable doubles and Equals compares them by value, so setting null
        /// over null or 12.5 over 12.5 leaves dirtiness untouched.
        /// </summary>
        public double? LatitudeDegree
        {
            get => Entity?.LatitudeDegree;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDegree, value))
                    {
                        Entity.LatitudeDegree = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeDegree);
                }
            }
        }

        public double? LatitudeMin
        {
            get => Entity?.LatitudeMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeMin, value))
                    {
                        Entity.LatitudeMin = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeMin);
                }
            }
        }

        public string LatitudeIndicator
        {
            get => Entity?.LatitudeIndicator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeIndicator, value))
                    {
                        Entity.LatitudeIndicator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeIndicator);
                }
            }
        }

        public double? LongitudeDegree
        {
            get => Entity?.LongitudeDegree;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeDegree, value))
                    {
                        Entity.LongitudeDegree = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongitudeDegree);
                }
            }
        }

        public double? LongitudeMin
        {
            get => Entity?.LongitudeMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeMin, value))
                    {
                        Entity.LongitudeMin = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongitudeMin);
                }
            }
        }

        public string LongitudeIndicator
        {
            get => Entity?.LongitudeIndicator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeIndicator, value))
                    {
                        Entity.LongitudeIndicator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongitudeIndicator);
                }
            }
        }

        /// <summary>
        /// Latitude and Longitude are stored apart from the degree, minute and indicator parts;
        /// these setters do not derive one from the other, and the constructor's map location reads
        /// only these two.
        /// </summary>
        public double? Latitude
        {
            get => Entity?.Latitude;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Latitude, value))
                    {
                        Entity.Latitude = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Latitude);
                }
            }
        }

        public double? Longitude
        {
            get => Entity?.Longitude;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Longitude, value))
                    {
                        Entity.Longitude = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Longitude);
                }
            }
        }

        public RelayCommand CloseCommand
        {
            // Built once on first read and then reused; Cleanup does not clear this one, so the
            // same instance survives it.
            get { return _closeCommand ??= new RelayCommand(Close); }
        }

        public RelayCommand<string> GetCompanyDetailCommand
        {
            get
            {
                // Cached like CloseCommand, but Cleanup nulls the field, so a read after Cleanup
                // creates a new command.
                return _getCompanyDetailCommand ??= new RelayCommand<string>(GetCompanyDetail);
            }
        }

        /// <summary>
        /// Requires a non-null entity, since Latitude and Longitude are read from it directly.
        /// Example: StatuswiseOrderCount entries (Preview, 3), (Requested, 2) and (Preview, 4) give
        /// _swCount 7 and _dwCount 2; entries of any other status are ignored.
        /// </summary>
        public WarehouseDetailsViewModel(INavigationContext context, WarehouseDetails entity, string vesselId)
            : base(entity, context, false, true)
        {
            _location = new Location(entity.Latitude.GetValueOrDefault(), entity.Longitude.GetValueOrDefault());
            _vesselId = vesselId;
            if (entity.StatuswiseOrderCount != null)
            {
                _swCount = entity.StatuswiseOrderCount.Where(x =>
                    x.OrderStatus == PurchaseOrderStatus.Preview)
                    .Sum(x => x.OrderCount);
                _dwCount = entity.StatuswiseOrderCount.Where(x => x.OrderStatus ==
                        PurchaseOrderStatus.Requested)
                    .Sum(x => x.OrderCount);
            }
        }

        /// <summary>
        /// Unlike the first constructor this one guards against a null entity for the counts,
        /// leaves _vesselId null and _location at its default, and keeps the navigation callback so
        /// Cleanup can release it.
        /// </summary>
        public WarehouseDetailsViewModel(WarehouseDetails entity,
            INavigationContext context,
            Action onNavigationChanged) : base(entity, context, false, true)
        {
            if (entity != null && entity.StatuswiseOrderCount != null)
            {
                _swCount = entity.StatuswiseOrderCount.Where(x =>
                        x.OrderStatus == PurchaseOrderStatus.Preview)
                    .Sum(x => x.OrderCount);
                _dwCount = entity.StatuswiseOrderCount.Where(x => x.OrderStatus ==
                        PurchaseOrderStatus.Requested)
                    .Sum(x => x.OrderCount);
            }

            _onNavigationChanged = onNavigationChanged;
        }

        /// <summary>
        /// Closes the warehouse callout, which releases its orders.
        /// </summary>
        private void Close()
        {
            IsOpen = false;
            // Needed because the IsOpen setter only notifies bindings; without this call the
            // loaded order collection would stay alive.
            OnIsOpenChanged();
        }

        /// <summary>
        /// Loads the company the link names, for its callout.
        /// </summary>
        private void GetCompanyDetail(string companyId)
        {
            // The task is discarded so the command returns immediately; the fetched company
            // arrives later through the Company setter.
            _ = GetCompanyDetailId(companyId);
        }

        private async Task GetCompanyDetailId(string companyId)
        {
            AddIsBusy();

            try
            {
                // Releases the current token and creates a new one before the fetch, the same pair
                // of calls InitialiseOrders makes before loading orders.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                // Assigned only on completion; a cancelled fetch throws before reaching here, so
                // Company keeps its previous value.
                Company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                // Runs whether the call finishes, is cancelled or fails, so the busy count is
                // always lowered.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Splits Address on Environment.NewLine, trims each piece, drops blank ones and joins the
        /// rest with a comma and a space. Where Environment.NewLine is "\r\n", "Line one\r\n\r\n
        /// Line two " becomes "Line one, Line two". A null, empty or whitespace address gives an
        /// empty string; the entity itself must not be null.
        /// </summary>
        protected string GetFullAddress(WarehouseDetails entity)
        {
            var fulladdress = "";
            if (!string.IsNullOrWhiteSpace(entity.Address))
            {

                // Pieces separated by a line ending other than Environment.NewLine stay together
                // in one piece.
                List<string> addressList = entity.Address.Split(new[] { Environment.NewLine }, StringSplitOptions.None)
                    .Select(x => x.Trim())
                    .Where(x => !string.IsNullOrWhiteSpace(x)).ToList();


                if (addressList.Any())
                {
                    fulladdress = string.Join(", ", addressList);
                }

            }

            return fulladdress;
        }

        /// <summary>
        /// Re-runs Filter over the loaded orders through the collection view; does nothing while no
        /// orders are loaded.
        /// </summary>
        private void OnStatusChanged()
        {
            if (WarehouseOrders != null && WarehouseOrders.View != null)
            {
                WarehouseOrders.View.Refresh();
            }
        }

        /// <summary>
        /// Chooses load or release from the current IsOpen value, so it must be called after IsOpen
        /// has been set.
        /// </summary>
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

        private async void InitialiseOrders()
        {
            // Runs first so reopening replaces, rather than keeps alongside, any previously loaded
            // collection; if the service then returns null, WarehouseOrders stays null.
            CleanupOrders();
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // Only Preview and Requested orders are requested, the same two statuses the
                // constructors count.
                PurchaseOrderStatus[] orderStatus = { PurchaseOrderStatus.Preview, PurchaseOrderStatus.Requested };
                // The request passes an empty accounting company id and the vessel id from the
                // first constructor, scoped to this entity's warehouse.
                var orders = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByVesselWarehouse(new GetOrdersByVesselWarehouseRequest
                {
                    VesselId = _vesselId,
                    AccountingCompanyId = "",
                    WarehouseId = Entity.WarehouseId,
                    OrderStatuses = orderStatus
                }, cancelToken);

                if (orders != null)
                {
                    // Each returned order is wrapped in its own WarehouseOrderDetailsViewModel
                    // sharing this navigation context; CleanupOrders later cleans them up through
                    // CleanupItems.
                    WarehouseOrders = new SpecialisedObservableCollection<WarehouseOrderDetailsViewModel>(
                        orders.Select(x =>
                        new WarehouseOrderDetailsViewModel(x, NavigationContext)
                        )
                    );
                    // The filter is attached to the view after the collection is built, so Filter
                    // decides which of these orders the view shows.
                    WarehouseOrders.View.Filter = o => Filter((WarehouseOrderDetailsViewModel)o);
                }
            }
            catch (OperationCanceledException e)
            {

            }

            // Lowered after the request completes or is cancelled, matching the AddIsBusy above.
            RemoveIsBusy();
        }

        /// <summary>
        /// Null orders and orders without an entity are always hidden. Otherwise ShowAll shows
        /// everything; with ShowAll false, ShowDW keeps orders whose IsStatusDW is true and ShowSW
        /// keeps the rest. Example: ShowAll false, ShowDW true, ShowSW false shows only IsStatusDW
        /// orders; all three false shows none.
        /// </summary>
        private bool Filter(WarehouseOrderDetailsViewModel o)
        {
            return o != null && o.Entity != null && (ShowAll || (ShowDW && o.IsStatusDW) || (ShowSW && !o.IsStatusDW));
        }

        private void CleanupOrders()
        {
            if (WarehouseOrders != null)
            {
                // Items are cleaned before the collection itself, and nulling the property raises
                // PropertyChanged so bound views drop it; a second call does nothing.
                WarehouseOrders.CleanupItems();
                WarehouseOrders.Cleanup();
                WarehouseOrders = null;
            }
        }

        public override void Cleanup()
        {
            if (SelectedWarehouseOrderList != null)
            {
                SelectedWarehouseOrderList.Cleanup();
                SelectedWarehouseOrderList = null;
            }

            if (FilteredWarehouseOrderList != null)
            {
                FilteredWarehouseOrderList.Cleanup();
                FilteredWarehouseOrderList = null;
            }

            if (_onNavigationChanged != null)
            {
                _onNavigationChanged = null;
            }

            if (Company != null)
            {
                Company = null;
            }

            if (_getCompanyDetailCommand != null)
            {
                _getCompanyDetailCommand = null;
            }

            // Loaded orders go through CleanupOrders so their item view models are cleaned too,
            // before the base class runs its own cleanup.
            CleanupOrders();
            base.Cleanup();
        }

        /// <summary>
        /// Read-only; null when the callback constructor was used.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                RaisePropertyChanged(() => IsOpen);
            }
        }

        /// <summary>
        /// Null until the callout is opened and the service returns orders; replaced on each open
        /// and nulled on close or cleanup.
        /// </summary>
        public SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> WarehouseOrders
        {
            get { return _warehouseOrders; }
            set
            {
                _warehouseOrders = value;
                RaisePropertyChanged(() => WarehouseOrders);
            }
        }

        /// <summary>
        /// The view applies a new value only when it is refreshed, which OnStatusChanged does; the
        /// same holds for ShowDW and ShowSW.
        /// </summary>
        public bool ShowAll
        {
            get { return _showAll; }
            set
            {
                _showAll = value;
                RaisePropertyChanged(() => ShowAll);
            }
        }

        public SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> SelectedWarehouseOrderList
        {
            get { return _selectedWarehouseOrderList; }
            set
            {
                _selectedWarehouseOrderList = value;
                RaisePropertyChanged(() => SelectedWarehouseOrderList);
            }
        }

        public SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> FilteredWarehouseOrderList
        {
            get { return _filteredWarehouseOrderList; }
            set
            {
                _filteredWarehouseOrderList = value;
                RaisePropertyChanged(() => FilteredWarehouseOrderList);
            }
        }

        /// <summary>
        /// Holds the last company fetched by GetCompanyDetailCommand; Cleanup sets it back to null.
        /// </summary>
        public CompanyEntityDetails Company
        {
            get { return _company; }
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }

        public bool ShowDW
        {
            get { return _showDw; }
            set
            {
                _showDw = value;
                RaisePropertyChanged(() => ShowDW);
            }
        }

        public bool ShowSW
        {
            get { return _showSw; }
            set
            {
                _showSw = value;
                RaisePropertyChanged(() => ShowSW);
            }
        }
    }
}

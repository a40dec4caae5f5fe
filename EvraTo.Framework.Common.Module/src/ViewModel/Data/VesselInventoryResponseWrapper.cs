/*
 * Wraps one vessel inventory entity as a bindable list row, adding row state, derived warning
 * flags and commands on top of the base view model. Quantity, minimum and reorder values from the
 * base feed read-only flags, KPIs and a tooltip that compare remaining-on-board and required
 * quantities against their limits, and a validation rule requires a quantity. Commands are built
 * lazily and either navigate elsewhere with this row's inventory, component and vessel ids or
 * start untracked async loads of pending orders and part detail. Those loads share the base busy
 * counter and current cancellation token, so a newer request replaces the token of an older one.
 * The owner attaches RaiseItemDeleted, and Cleanup drops it along with the child view models, the
 * column set and most commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using VesselInventoryResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselInventoryResponseViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// ViewModel that will be using while binding the data from Vessel InventoryResponseViewModel.
    /// </summary>
    public partial class VesselInventoryResponseWrapper : VesselInventoryResponseViewModel
    {
        /// <summary>
        /// Every constructor runs OnInitialised only after the base constructor, so the validation
        /// rule sees a base that is already set up.
        /// </summary>
        public VesselInventoryResponseWrapper(EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse entity, Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the constructor above, but passes isStartMarkingDirty through to the base
        /// unchanged.
        /// </summary>
        public VesselInventoryResponseWrapper(EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty inventory item.
        /// </summary>
        public VesselInventoryResponseWrapper(Services.INavigationContext context)
            : base(context, true)
        {
            // The row starts with no entity of its own given, so the quantity rule usually reports
            // an error at first, because QuantityRequired has no value yet.
            OnInitialised();
        }

        #region Public
        /// <summary>
        /// To be called when the item is deleted from view.
        /// </summary>
        public Action<VesselInventoryResponseWrapper> RaiseItemDeleted;
        #endregion

        #region Private
        /// <summary>
        /// RobMinimum is kept only in the wrapper, and nothing in this class derives it from the
        /// quantities.
        /// </summary>
        private KPI _robMinimum;

        /// <summary>
        /// DeleteItem never sets this flag, so it changes only when the owner assigns it.
        /// </summary>
        private bool _isDeleted = false;

        private bool _isSelected = false;

        private bool _isSorted;

        /// <summary>
        /// This stays null until GetPendingOrder receives a non-empty result. A null list is the
        /// signal to fetch, so assigning an empty list would stop any further fetching.
        /// </summary>
        private List<PendingOrderDetailResponseViewModel> _pendingOrderlist;

        private decimal _supplierBaseCost;

        /// <summary>
        /// GetVesselPartDetailAsync fills this, and Cleanup cleans it up and drops it.
        /// </summary>
        private PartDetailViewModel _partDetail;

        private bool _isCatalogItemMappedToInventory = false;

        private bool _orderLineFromCatalog = false;

        private bool _orderLineFromInventory = false;

        /// <summary>
        /// The wrapper owns this collection, so Cleanup calls the collection's own Cleanup before
        /// dropping it.
        /// </summary>
        private SpecialisedObservableCollection<SupplierGenericColumn> _columns;

        private bool _isItemNotValidatedWithMarketPlace;

        private bool _itemNotFoundInMarketPlace = false;

        /// <summary>
        /// The fields from here down are plain row state. They are never written to the entity and
        /// never call AddConditionalIsDirty, so changing them marks nothing dirty.
        /// </summary>
        private string _componentUid;

        private string _expectedDeliveryDate;

        private bool? _inHouse;

        private decimal? _individualUnitPrice;

        private bool _isAlreadySuggested;

        private bool _isBelvitoValidatedPartNumber;

        private bool _isMarketPalceValidated;

        private bool _isMarketPlaceMapped;

        private bool _isOPSMapped;

        private decimal? _mappedPrice;

        private int? _minimumOrderQuantity;

        private string _priority;

        private List<string> _purchaseBasketIds;

        private int? _quantityOnOrder;

        private string _vendorCurrencyCode;
        #endregion

        #region Commands
        /// <summary>
        /// Each command is created on first read of its property below and then cached. Cleanup
        /// nulls five of the six, so reading one of those after cleanup builds a new instance.
        /// </summary>
        private RelayCommand _getPendingOrderDetailCommand;
        private RelayCommand<VesselInventoryResponseWrapper> _deleteItemCommand;
        private RelayCommand _viewSpareCommand;
        private RelayCommand<VesselInventoryResponseWrapper> _getDialogPendingOrderDetailCommand;
        private RelayCommand _getVesselPartDetailCommand;
        private RelayCommand _viewPartImageCommand;
        #endregion

        #region Properties

        public KPI RobMinimum
        {
            get { return _robMinimum; }
            set { Set(() => RobMinimum, ref _robMinimum, value); }
        }

        /// <summary>
        /// IsDeleted only raises a change notification when set, and no logic in this class reads
        /// it.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                Set(() => IsDeleted, ref _isDeleted, value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only when the value actually changes, so the owner is told to
                // recount required quantities only on a real toggle.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // The owner may leave this handler unset, so it is invoked conditionally.
                    RaiseQuantityRequiredChanged?.Invoke();
                }
            }
        }

        public bool IsSorted
        {
            get { return _isSorted; }
            set { Set(() => IsSorted, ref _isSorted, value); }
        }

        /// <summary>
        /// Replacing the list raises a notification, but adding to or removing from the existing
        /// list does not.
        /// </summary>
        public List<PendingOrderDetailResponseViewModel> PendingOrderlist
        {
            get { return _pendingOrderlist; }
            set { Set(() => PendingOrderlist, ref _pendingOrderlist, value); }
        }

        public bool IsPendingOrderCountZero { get { return PendingOrderCount > 0; } }

        /// <summary>
        /// These two are read-only aliases over base quantities, and nothing in this class raises a
        /// change notification for either.
        /// </summary>
        public int? OperationalMinimumQty { get { return OperationalMinimumQuantity; } }
        public int? TechnicalMinimumQty { get { return MinimunStock; } }

        public bool IsROBLessThanTechMin
        {
            get
            {
                // A null minimum makes this comparison false, so a part with no technical minimum
                // is never flagged.
                return QuantityROB < TechnicalMinimumQty;
            }
        }

        /// <summary>
        /// The comparison is lifted, so if the operational minimum is null the result is false. For
        /// example, ROB 3 against a minimum of 5 is true, and ROB 5 against 5 is false.
        /// </summary>
        public bool IsROBLessThanOprMin
        {
            get
            {
                return QuantityROB < OperationalMinimumQty;
            }
        }

        /// <summary>
        /// With ROB 2, a technical minimum of 5 and an operational minimum of 3, both flags hold
        /// and the combined message is returned. No code here raises a change for this text when
        /// ROB or the minimums change.
        /// </summary>
        public string ToolTipRobAsPerTechOprMin
        {
            get
            {
                // The combined case must be tested first, or a part below both minimums would only
                // report the operational one.
                if (IsROBLessThanTechMin && IsROBLessThanOprMin) { return "ROB is less than Tech Min and Opr Min."; }
                else if (IsROBLessThanOprMin) { return "ROB is less than Opr Min."; }
                else if (IsROBLessThanTechMin) { return "ROB is less than Tech Min."; }
                else { return string.Empty; }
            }
        }

        /// <summary>
        /// This KPI pairs with IsQRLessThanMinimumReorderLevel. Both are refreshed together by
        /// RaisePropertyChangedReqQtyLessThanMinReorderLevel, not automatically when the quantity
        /// changes.
        /// </summary>
        public KPI ReqQtyLessThanMinReorderLevel
        {
            get
            {
                // A null or zero reorder level means no lower limit applies. A blank required
                // quantity also compares false and stays neutral. For example, a reorder level of
                // 10 with 4 required gives red.
                if (ReorderLevel != null && ReorderLevel > 0 && QuantityRequired < ReorderLevel) { return KPI.KPI_RED; }
                return KPI.KPI_NEUTRAL;
            }
        }

        /// <summary>
        /// The check is strictly greater than, so a required quantity equal to the maximum never
        /// turns red.
        /// </summary>
        public KPI ReqQtyMoreThanMaxReorderLevel
        {
            get
            {
                // A null or zero maximum means no upper limit applies. For example, a maximum of
                // 20 with 25 required gives red, and 20 required stays neutral.
                if (MaximumReorderLevel != null && MaximumReorderLevel > 0 && QuantityRequired > MaximumReorderLevel) { return KPI.KPI_RED; }
                return KPI.KPI_NEUTRAL;
            }
        }

        /// <summary>
        /// SupplierBaseCost is stored only in the wrapper and is not used in any calculation in
        /// this class.
        /// </summary>
        public decimal SupplierBaseCost
        {
            get
            {
                return _supplierBaseCost;
            }
            set
            {
                Set(() => SupplierBaseCost, ref _supplierBaseCost, value);
            }
        }

        /// <summary>
        /// GetVesselPartDetailAsync assigns a new instance here whenever the service returns a
        /// detail.
        /// </summary>
        public PartDetailViewModel PartDetail
        {
            get
            {
                return _partDetail;
            }
            set
            {
                Set(() => PartDetail, ref _partDetail, value);
            }
        }

        public bool IsCatalogItemMappedToInventory
        {
            get
            {
                return _isCatalogItemMappedToInventory;
            }
            set
            {
                Set(() => IsCatalogItemMappedToInventory, ref _isCatalogItemMappedToInventory, value);
            }
        }

        public bool OrderLineFromCatalog
        {
            get
            {
                return _orderLineFromCatalog;
            }
            set
            {
                Set(() => OrderLineFromCatalog, ref _orderLineFromCatalog, value);
            }
        }

        public bool OrderLineFromInventory
        {
            get
            {
                return _orderLineFromInventory;
            }
            set
            {
                Set(() => OrderLineFromInventory, ref _orderLineFromInventory, value);
            }
        }

        /// <summary>
        /// These are per-row supplier columns, released through Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<SupplierGenericColumn> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                Set(() => Columns, ref _columns, value);
            }
        }

        public bool IsItemNotValidatedWithMarketPlace
        {
            get { return _isItemNotValidatedWithMarketPlace; }
            set { Set(() => IsItemNotValidatedWithMarketPlace, ref _isItemNotValidatedWithMarketPlace, value); }
        }

        public bool ItemNotFoundInMarketPlace
        {
            get { return _itemNotFoundInMarketPlace; }
            set { Set(() => ItemNotFoundInMarketPlace, ref _itemNotFoundInMarketPlace, value); }
        }

        /// <summary>
        /// The inventory entity this wrapper stands over.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse Model
        {
            // This returns the same entity the base wraps. Writing its fields directly skips the
            // wrapper's dirty marking and change notifications.
            get { return Entity; }
        }

        public string ComponentUid
        {
            get { return _componentUid; }
            set { Set(() => ComponentUid, ref _componentUid, value); }
        }

        /// <summary>
        /// The delivery date is kept as text, and no parsing or date checks happen here.
        /// </summary>
        public string ExpectedDeliveryDate
        {
            get { return _expectedDeliveryDate; }
            set { Set(() => ExpectedDeliveryDate, ref _expectedDeliveryDate, value); }
        }

        public bool? InHouse
        {
            get { return _inHouse; }
            set { Set(() => InHouse, ref _inHouse, value); }
        }

        /// <summary>
        /// None of the price properties in this class is computed from another, so each must be set
        /// on its own by callers.
        /// </summary>
        public decimal? IndividualUnitPrice
        {
            get { return _individualUnitPrice; }
            set { Set(() => IndividualUnitPrice, ref _individualUnitPrice, value); }
        }

        public bool IsAlreadySuggested
        {
            get { return _isAlreadySuggested; }
            set { Set(() => IsAlreadySuggested, ref _isAlreadySuggested, value); }
        }

        public bool IsBelvitoValidatedPartNumber
        {
            get { return _isBelvitoValidatedPartNumber; }
            set { Set(() => IsBelvitoValidatedPartNumber, ref _isBelvitoValidatedPartNumber, value); }
        }

        public bool IsMarketPalceValidated
        {
            get { return _isMarketPalceValidated; }
            set { Set(() => IsMarketPalceValidated, ref _isMarketPalceValidated, value); }
        }

        public bool IsMarketPlaceMapped
        {
            get { return _isMarketPlaceMapped; }
            set { Set(() => IsMarketPlaceMapped, ref _isMarketPlaceMapped, value); }
        }

        public bool IsOPSMapped
        {
            get { return _isOPSMapped; }
            set { Set(() => IsOPSMapped, ref _isOPSMapped, value); }
        }

        public decimal? MappedPrice
        {
            get { return _mappedPrice; }
            set { Set(() => MappedPrice, ref _mappedPrice, value); }
        }

        public int? MinimumOrderQuantity
        {
            get { return _minimumOrderQuantity; }
            set { Set(() => MinimumOrderQuantity, ref _minimumOrderQuantity, value); }
        }

        public string Priority
        {
            get { return _priority; }
            set { Set(() => Priority, ref _priority, value); }
        }

        /// <summary>
        /// Set compares list references, so only assigning a new list raises a notification.
        /// Changing the items inside it does not.
        /// </summary>
        public List<string> PurchaseBasketIds
        {
            get { return _purchaseBasketIds; }
            set { Set(() => PurchaseBasketIds, ref _purchaseBasketIds, value); }
        }

        public int? QuantityOnOrder
        {
            get { return _quantityOnOrder; }
            set { Set(() => QuantityOnOrder, ref _quantityOnOrder, value); }
        }

        public string VendorCurrencyCode
        {
            get { return _vendorCurrencyCode; }
            set { Set(() => VendorCurrencyCode, ref _vendorCurrencyCode, value); }
        }

        /// <summary>
        /// These two are plain storage. No exchange-rate conversion happens in this class.
        /// </summary>
        private decimal? _unitPriceForExchangeRate;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _unitPriceDropDown;

        /// <summary>
        /// The unit price in the order currency that the exchange rates are applied to.
        /// </summary>
        public decimal? UnitPriceForExchangeRate
        {
            get { return _unitPriceForExchangeRate; }
            set { Set(() => UnitPriceForExchangeRate, ref _unitPriceForExchangeRate, value); }
        }

        /// <summary>
        /// The unit price in each currency that has a rate, one entry per currency.
        /// </summary>
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> UnitPriceDropDown
        {
            get { return _unitPriceDropDown; }
            set { Set(() => UnitPriceDropDown, ref _unitPriceDropDown, value); }
        }

        #endregion

        /// <summary>
        /// Navigation reads the vessel in two ways: ViewSpares passes the whole object, while the
        /// pending-orders dialog and ViewPartImage pass SelectedVessel?.Identifier, so a null
        /// vessel sends a null id there.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem _selectedVessel;

        /// <summary>
        /// The vessel the inventory item belongs to, as chosen in the owning screen.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        #region ICommand

        /// <summary>
        /// This command has no CanExecute, so it is always enabled, and repeat runs reuse a list
        /// already loaded.
        /// </summary>
        public RelayCommand GetPendingOrderDetailCommand => _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand(GetPendingOrderDetail));

        /// <summary>
        /// The command parameter is the row to remove, handed unchanged to RaiseItemDeleted.
        /// </summary>
        public RelayCommand<VesselInventoryResponseWrapper> DeleteItemCommand => _deleteItemCommand ?? (_deleteItemCommand = new RelayCommand<VesselInventoryResponseWrapper>(DeleteItem));

        /// <summary>
        /// Only this command has a CanExecute check, which disables it while the row has no
        /// inventory id.
        /// </summary>
        public RelayCommand ViewSpareCommand => _viewSpareCommand ?? (_viewSpareCommand = new RelayCommand(ViewSpares, CanViewSpares));

        /// <summary>
        /// This command navigates to the pending orders view, while GetPendingOrderDetailCommand
        /// loads the list into this row.
        /// </summary>
        public RelayCommand<VesselInventoryResponseWrapper> GetDialogPendingOrderDetailCommand => _getDialogPendingOrderDetailCommand ?? (_getDialogPendingOrderDetailCommand = new RelayCommand<VesselInventoryResponseWrapper>(GetDialogPendingOrderDetail));

        /// <summary>
        /// This command loads part detail for this row, and it does nothing when there is no
        /// inventory id.
        /// </summary>
        public RelayCommand GetVesselPartDetailCommand => _getVesselPartDetailCommand ?? (_getVesselPartDetailCommand = new RelayCommand(GetVesselPartDetail));

        public RelayCommand ViewPartImageCommand => _viewPartImageCommand ?? (_viewPartImageCommand = new RelayCommand(ViewPartImage));

        #endregion

        #region Command Implementations Definitions.

        /// <summary>
        /// The argument only guards against a null command parameter. The ids sent in the
        /// navigation come from this wrapper, not from the argument.
        /// </summary>
        private void GetDialogPendingOrderDetail(VesselInventoryResponseWrapper inventoryItem)
        {
            if (inventoryItem != null)
            {
                // A blank component id is passed as null rather than as an empty string.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPendingOrdersView(NavigationContext, VesselInventoryId, SelectedVessel?.Identifier, !string.IsNullOrWhiteSpace(ComponentId) ? ComponentId : null);
            }
        }

        /// <summary>
        /// Loads the item's pending orders without waiting for them.
        /// </summary>
        private void GetPendingOrderDetail()
        {
            // The returned task is kept in a local and not awaited, so the command returns before
            // the fetch completes.
            var task = GetPendingOrder();
        }

        private async Task GetPendingOrder()
        {
            // data stays null when the list is already loaded or the request is cancelled, and a
            // null value skips the assignment at the end.
            List<PendingOrderDetailResponse> data = null;
            // The previous token is released before a new one is created for this call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The request is keyed only by this row's inventory id.
            PendingOrderDetailRequest pendingOrderRequest = new PendingOrderDetailRequest
            {
                VivId = this.VesselInventoryId
            };

            // The list is fetched only once per wrapper, and an already loaded list is reused as
            // is.
            if (this.PendingOrderlist == null)
            {
                // The busy count is raised only when a request is actually made, so a list already
                // loaded shows no busy state.
                AddIsBusy();
                // Only cancellation is caught. Any other exception from the service still runs
                // RemoveIsBusy and then faults the discarded task.
                try
                {
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetPendingOrdersByInventoryId(pendingOrderRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy count is decremented here so it always matches the increment above,
                    // even on cancellation or error.
                    RemoveIsBusy();
                }
            }

            // An empty result leaves PendingOrderlist null, so the next call queries the service
            // again.
            if (data != null && data.Any())
                PendingOrderlist = new List<PendingOrderDetailResponseViewModel>(data.Select(x => new PendingOrderDetailResponseViewModel(x, NavigationContext)));
        }

        #endregion

        #region Private/Protected methods

        /// <summary>
        /// Every constructor calls this, so every wrapper gets the same validation whichever way it
        /// was built.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
        }

        /// <summary>
        /// This runs once per wrapper through OnInitialised, so the quantity rule is registered
        /// once per instance.
        /// </summary>
        private void CreateValidation()
        {
            // An empty message means the field is valid, so only a missing quantity raises an
            // error.
            this.AddPropertyValidation(() => this.QuantityRequired, () => !this.QuantityRequired.HasValue ? "Required quantity cannot be blank." : string.Empty);
        }

        /// <summary>
        /// This neither removes the row nor sets IsDeleted. It only hands the row to the owner's
        /// delegate, and does nothing if none is attached, as after Cleanup.
        /// </summary>
        private void DeleteItem(VesselInventoryResponseWrapper inventoryItem)
        {
            RaiseItemDeleted?.Invoke(inventoryItem);
        }

        private bool CanViewSpares()
        {
            // Viewing spares is disabled until the line has an inventory id.
            return !string.IsNullOrWhiteSpace(this.VesselInventoryId);
        }

        /// <summary>
        /// This opens the spares editor for this row's vessel, inventory id and component.
        /// CanViewSpares has already ensured the inventory id is not blank.
        /// </summary>
        private void ViewSpares()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, SelectedVessel, VesselInventoryId, ComponentId, null, true);
        }

        /// <summary>
        /// The parameter carries only the vessel id and the inventory id. A missing vessel gives a
        /// null VesselId rather than an exception.
        /// </summary>
        private void ViewPartImage()
        {
            var pMSNavigationParameter = new PMSNavigationParameter
            {
                VesselId = SelectedVessel?.Identifier,
                VivId = VesselInventoryId
            };
            VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, pMSNavigationParameter);
        }

        /// <summary>
        /// The KPI and its matching boolean flag both derive from the required quantity and reorder
        /// level, so they are raised together. Call this after either value changes.
        /// </summary>
        public void RaisePropertyChangedReqQtyLessThanMinReorderLevel()
        {
            RaisePropertyChanged(() => this.ReqQtyLessThanMinReorderLevel);
            RaisePropertyChanged(() => this.IsQRLessThanMinimumReorderLevel);
        }

        /// <summary>
        /// This is the counterpart for the maximum reorder level and should be called under the
        /// same conditions.
        /// </summary>
        public void RaisePropertyChangedReqQtyMoreThanMaxReorderLevel()
        {
            RaisePropertyChanged(() => this.ReqQtyMoreThanMaxReorderLevel);
            RaisePropertyChanged(() => this.IsQRMoreThanMaximumReorderLevel);
        }

        private void GetVesselPartDetail()
        {
            // Without an inventory id there is nothing to query, so no busy state or request is
            // started.
            if (string.IsNullOrWhiteSpace(VesselInventoryId))
                return;
            // The task is not awaited, so the command returns immediately and the result arrives
            // later through PartDetail.
            _ = GetVesselPartDetailAsync();
        }

        /// <summary>
        /// Unlike GetPendingOrder, this fetches on every call and replaces PartDetail each time.
        /// Here the busy count is raised before the token swap rather than after it.
        /// </summary>
        private async Task GetVesselPartDetailAsync()
        {
            AddIsBusy();
            // The previous token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // This stays null if the request is cancelled, which leads to the else branch and
            // leaves PartDetail unchanged.
            PartDetail partdetails = null;
            try
            {
                partdetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(new GetVesselPartDetailRequest
                {
                    VesselPartId = VesselInventoryId
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The finally block keeps the busy count balanced with the AddIsBusy at the start
                // of the method.
                RemoveIsBusy();
            }
            // When the service returns null, the existing PartDetail is left as it was.
            if (partdetails != null)
            {
                // The barcode text is the prefix "SPK" followed by the part id, so part "123"
                // gives "SPK123".
                PartDetail = new PartDetailViewModel(partdetails, NavigationContext)
                {
                    BarcodeText = "SPK" + (partdetails != null ? partdetails.VesselPartId : string.Empty)
                };
            }
            else
            {
                partdetails = new PartDetail();
            }
        }

        /// <summary>
        /// This writes the entity field directly, bypassing the property setter, so the change
        /// notification is raised by hand. It does not refresh the reorder-level KPIs.
        /// </summary>
        public void SetRequiredQuantity(int requiredQuantity)
        {
            // This requires Entity to be set, as there is no null check like the one in the
            // entity-backed properties below. Unlike those setters, it also never calls
            // AddConditionalIsDirty.
            this.Entity.QuantityRequired = requiredQuantity;
            this.RaisePropertyChanged(() => this.QuantityRequired);
        }

        #endregion

        #region Public Menthods

        /// <summary>
        /// Releases lists, child view models and commands so that bindings and handlers stop
        /// holding this line alive.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the list before dropping it empties it for any other holder of the same
            // instance. Writing the field rather than the property raises no change notification.
            if (_pendingOrderlist != null)
            {
                _pendingOrderlist.Clear();
                _pendingOrderlist = null;
            }

            if (RaiseItemDeleted != null)
            {
                // Dropping the owner's delegate lets the owning collection be collected
                // independently of this item.
                RaiseItemDeleted = null;
            }

            if (PartDetail != null)
            {
                // The child view model is cleaned up before the reference is dropped so its own
                // resources are released.
                PartDetail.Cleanup();
                // This goes through the property setter, so bound views are told PartDetail became
                // null.
                PartDetail = null;
            }

            if (_columns != null)
            {
                // The column collection is cleaned up first, then the field is cleared without a
                // notification.
                _columns.Cleanup();
                _columns = null;
            }

            // Only these five cached commands are cleared here, and reading one of them afterwards
            // creates a new instance.
            _deleteItemCommand = null;
            _getPendingOrderDetailCommand = null;
            _viewSpareCommand = null;
            _getVesselPartDetailCommand = null;
            _viewPartImageCommand = null;

            // Base cleanup runs last, after this class's own references have been cleared.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// From here on, the properties read and write the entity directly. With no entity, the
        /// getter returns null and the setter does nothing, not even notify. A changed value calls
        /// AddConditionalIsDirty, but the notification fires even when the value is the same, so
        /// setting "A" over "A" notifies without marking dirty.
        /// </summary>
        public string CatalogName
        {
            get { return Entity != null ? Entity.CatalogName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogName, value))
                    {
                        Entity.CatalogName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogName);
                }
            }
        }

        /// <summary>
        /// This follows the same entity-backed pattern, comparing with object.Equals, so null and
        /// null count as unchanged.
        /// </summary>
        public string CatalogueSourceId
        {
            get { return Entity != null ? Entity.CatalogueSourceId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogueSourceId, value))
                    {
                        Entity.CatalogueSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueSourceId);
                }
            }
        }

        /// <summary>
        /// Despite its name, this is held as a string on the entity and goes through the same
        /// write-through and dirty pattern.
        /// </summary>
        public string HasSpareReminder
        {
            get { return Entity != null ? Entity.HasSpareReminder : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasSpareReminder, value))
                    {
                        Entity.HasSpareReminder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HasSpareReminder);
                }
            }
        }

        /// <summary>
        /// The timestamp is kept as text, with no date parsing or checks.
        /// </summary>
        public string MaintSystemLastUsedTimestamp
        {
            get { return Entity != null ? Entity.MaintSystemLastUsedTimestamp : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaintSystemLastUsedTimestamp, value))
                    {
                        Entity.MaintSystemLastUsedTimestamp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MaintSystemLastUsedTimestamp);
                }
            }
        }

        public string MakerName
        {
            get { return Entity != null ? Entity.MakerName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerName);
                }
            }
        }

        public string MakerRank
        {
            get { return Entity != null ? Entity.MakerRank : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerRank, value))
                    {
                        Entity.MakerRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerRank);
                }
            }
        }

        /// <summary>
        /// OrderId is written straight to the entity, so it is part of what AddConditionalIsDirty
        /// tracks for this row.
        /// </summary>
        public string OrderId
        {
            get { return Entity != null ? Entity.OrderId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderId);
                }
            }
        }

        public string OrderedSupplierRank
        {
            get { return Entity != null ? Entity.OrderedSupplierRank : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedSupplierRank, value))
                    {
                        Entity.OrderedSupplierRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderedSupplierRank);
                }
            }
        }

        public string SparesMarkup
        {
            get { return Entity != null ? Entity.SparesMarkup : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparesMarkup, value))
                    {
                        Entity.SparesMarkup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SparesMarkup);
                }
            }
        }

        /// <summary>
        /// object.Equals compares the boxed int? values, so setting 5 over 5, or null over null,
        /// does not mark dirty.
        /// </summary>
        public int? SupplierDocumentNumber
        {
            get { return Entity != null ? Entity.SupplierDocumentNumber : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierDocumentNumber, value))
                    {
                        Entity.SupplierDocumentNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierDocumentNumber);
                }
            }
        }

        public string SupplierName
        {
            get { return Entity != null ? Entity.SupplierName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        /// <summary>
        /// Unlike VivUnitPrice below, this price lives only in the wrapper, is never written to the
        /// entity and defaults to 0 rather than null.
        /// </summary>
        private decimal _unitPrice;

        public decimal UnitPrice
        {
            get { return _unitPrice; }
            set { Set(() => UnitPrice, ref _unitPrice, value); }
        }

        /// <summary>
        /// object.Equals compares decimal values, so setting 1.00 over 1.0 counts as equal and does
        /// not mark dirty, though a notification still fires.
        /// </summary>
        public decimal? VivUnitPrice
        {
            get { return Entity != null ? Entity.VivUnitPrice : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivUnitPrice, value))
                    {
                        Entity.VivUnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivUnitPrice);
                }
            }
        }
    }
}

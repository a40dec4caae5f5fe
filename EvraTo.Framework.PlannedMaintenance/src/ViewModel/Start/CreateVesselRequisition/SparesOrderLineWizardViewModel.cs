/*
 * Runs the order-line step of a requisition wizard, where the user fills a shared basket of
 * spare-part lines from either the vessel inventory or a catalogue. On first selection it loads
 * the catalogues available for the vessel, reloads existing lines when editing or copying, decides
 * which source is active and which sources may be offered, and then builds the matching child view
 * model into OrderLineView. The basket sits on the shared wizard object
 * (SharedData.SelectedItemBasket), so it outlives this step. Quantity changes made in the
 * catalogue view come back through a callback that adds, updates, flags or removes basket lines.
 * SetGoNext turns the basket into requisition line details and a part list for later steps, and
 * Cleanup releases whichever child view is alive.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Wizard step whose SharedData is the CreateRequisitionRequestViewModelWrapper shared by all
    /// steps; everything it reads or writes across steps goes through that object.
    /// </summary>
    public class SparesOrderLineWizardViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        private string _vesselId;
        /// <summary>
        /// Caller-supplied parameters, also changed here: GetApplicableCatalogIds stores the found
        /// catalogues on it, RefreshOrderLineSelected mirrors the basket into its Orderlines, and
        /// it is handed to whichever child view is built.
        /// </summary>
        private OrderLineParameters _orderLineParameters;
        /// <summary>
        /// Result of the catalogue lookup; stays null when that request is cancelled.
        /// </summary>
        private List<AvailableCatalogResponse> _availableCatalogues;
        /// <summary>
        /// After InitialiseOrderLineView at most one of these two child views is set, and the same
        /// instance is also held in _orderLineView.
        /// </summary>
        private AddSparesOrderLineViewModel _sparesOrderLineView;
        private AddOrderLineFromCatalogViewModel _orderLineFromCatalogView;

        /// <summary>
        /// True only when both the inventory and the catalogue source may be offered, so the user
        /// has a choice to make.
        /// </summary>
        private bool _isTopSectionVisible;
        private bool _isFromInventory;
        private bool _isFromCatalog;
        private bool _canAddOrderLineFromInventory;
        private bool _canAddOrderLineFromCatalogue;
        private BaseViewModel _orderLineView;
        private bool _isCatalogueAvailable;
        /// <summary>
        /// Makes OnSelected load data on the first selection only, so returning to the step does
        /// not reload and reset the basket.
        /// </summary>
        private bool _isInitialLoad = true;

        public bool IsTopSectionVisible => _isTopSectionVisible;

        public bool IsFromInventory
        {
            get => _isFromInventory;
            // Choosing inventory does not set the field here; it opens a reason view, and the
            // switch happens only when that view calls OnSaveNoCatalogOrderLineReason with
            // changeOption true.
            set
            {
               if(value)
                {
                    var viewParam = new OrderLineParameters()
                    {
                        IsItemAddedInBasket = SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(),
                        OnSaveNoCatalogOrderLineReason = OnSaveNoCatalogOrderLineReason
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateNoCatalogOrderLineReasonView(NavigationContext, viewParam);
                }
                else
                {
                    // Leaving inventory mode with lines already in the basket needs confirmation,
                    // because the two sources cannot be mixed in one requisition.
                    if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
                    {
                        VMService.DialogService.Confirm("A requisition cannot be created using both Inventory and Catalogue selections.\r\nChanging the options will remove all the order lines.\r\nAre you sure you want to continue?",
                            new Action<bool?>((obj) => {
                                // A null result, such as a dismissed dialog, counts as a refusal.
                                if (obj.HasValue && obj.Value)
                                {
                                    // Clearing and recounting come before the switch, so the new
                                    // child view starts from an empty basket and a zero line
                                    // count.
                                    SharedData.SelectedItemBasket.Clear();
                                    RefreshOrderLineSelected();
                                    if (Set(() => IsFromInventory, ref _isFromInventory, value))
                                    {
                                        InitialiseOrderLineView();
                                    }
                                }
                                else
                                {
                                    // On refusal the field is unchanged; raising the notification
                                    // makes a bound control snap back, and IsFromCatalog is set to
                                    // the opposite value again.
                                    RaisePropertyChanged(() => IsFromInventory);
                                    IsFromCatalog = !IsFromInventory;
                                }
                            }));
                    }
                    else
                    {
                        // With an empty basket nothing is lost, so the switch happens without
                        // asking; the view is rebuilt only if the value really changed.
                        if (Set(() => IsFromInventory, ref _isFromInventory, value))
                        {
                            InitialiseOrderLineView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A plain setter that does not rebuild the child view; InitialiseOrderLineView checks
        /// IsFromInventory first, so this flag only decides the view when IsFromInventory is false.
        /// </summary>
        public bool IsFromCatalog
        {
            get => _isFromCatalog;
            set => Set(() => IsFromCatalog, ref _isFromCatalog, value);
        }

        public bool CanAddOrderLineFromInventory
        {
            get => _canAddOrderLineFromInventory;
            set => Set(() => CanAddOrderLineFromInventory, ref _canAddOrderLineFromInventory, value);
        }

        public bool CanAddOrderLineFromCatalogue
        {
            get => _canAddOrderLineFromCatalogue;
            set => Set(() => CanAddOrderLineFromCatalogue, ref _canAddOrderLineFromCatalogue, value);
        }

        public BaseViewModel OrderLineView
        {
            get => _orderLineView;
            set => Set(() => OrderLineView, ref _orderLineView, value);
        }

        public bool IsCatalogueAvailable => _isCatalogueAvailable;

        /// <summary>
        /// With parameters given, a new basket is created on SharedData, replacing any earlier one.
        /// A copied order keeps the copied order's company, while other orders use the accounting
        /// company. Edit and copy both load in edit mode, and ParentId ties the basket to this
        /// step.
        /// </summary>
        public SparesOrderLineWizardViewModel(INavigationContext context, Action raiseCommandChangesAction, CreateRequisitionRequestViewModelWrapper sharedObject, OrderLineParameters orderLineParameters, int index) :
            base(context, "Order Line", raiseCommandChangesAction, sharedObject, index)
        {
            if (orderLineParameters != null)
            {
                _orderLineParameters = orderLineParameters;
                _vesselId = orderLineParameters.VesselId;

                var param = new OrderLineParameters()
                {
                    VesselId = _vesselId,
                    ComponentId = _orderLineParameters.ComponentId,
                    CoyId = SharedData.IsCopyOrder ? _orderLineParameters.CoyId : SharedData.AccountingCompanyId,
                    OrderNumber = SharedData.OrderNumber,
                    IsEditMode = SharedData.IsEditMode || SharedData.IsCopyOrder,
                    CurrencyName = SharedData.CurrencyName,
                    ParentId = ID
                };
                SharedData.SelectedItemBasket = new SparePartScrollCollectionViewModel(NavigationContext, param);
            }
        }


        /// <summary>
        /// Design-time constructor, with no shared object and no parameters.
        /// </summary>
        public SparesOrderLineWizardViewModel() : base(NavigationContext.DesignContext(), "Add Order Lines", null, null, 2)
        {
        }


        protected override void OnSelected()
        {
            // The load is started and not awaited, so selection returns at once and the step fills
            // in when GetDataAsync finishes.
            if (_isInitialLoad)
            {
                _isInitialLoad = false;
                _ = GetDataAsync();
            }
        }

        /// <summary>
        /// Needs a non-empty basket in which every live line has a positive quantity and every
        /// deleted line has a zero or null quantity, plus at least one live line. Example: {live 2,
        /// deleted 0} passes; {live 0} fails; {deleted 0} alone fails on the last clause.
        /// </summary>
        public override bool CanGoNext()
        {
            return SharedData.SelectedItemBasket != null &&
                   SharedData.SelectedItemBasket.Any() &&
                   SharedData.SelectedItemBasket.All(x => (!x.IsDeleted && x.QuantityRequired > 0) || (x.IsDeleted && (x.QuantityRequired == 0 || x.QuantityRequired == null))) &&
                   SharedData.SelectedItemBasket.Any(x => !x.IsDeleted && x.QuantityRequired > 0);
        }

        public override void GoNext()
        {
        }

        public override void GoBack()
        {
            // The header order-lines dropdown is hidden before navigating back; GetDataAsync and
            // SetGoNext also toggle it.
            SharedData.ShowHeaderOrderLinesDropdown = false;
            base.GoBack();
        }

        /// <summary>
        /// Only the catalogue view has its own validation, so inventory mode always passes here.
        /// </summary>
        public override bool Validate()
        {
            var isOk = true;

            if(IsFromCatalog && _orderLineFromCatalogView != null)
            {
                isOk = isOk && _orderLineFromCatalogView.Validate();
            }

            return isOk;
        }

        public async Task GetDataAsync()
        {
            // Catalogues must be known first, because the inventory branch below reads the
            // CatalogueIds that this call stores on _orderLineParameters.
            await GetApplicableCatalogIds();

            // When editing or copying, the source is fixed by whether the order already has a
            // catalogue, and only that source is offered.
            if (SharedData.IsEditMode || SharedData.IsCopyOrder)
            {
                await GetOrderLinesForEdit();

                if (!string.IsNullOrWhiteSpace(SharedData.CatalogId))
                {
                    // Backing fields are written directly to skip the IsFromInventory setter's
                    // navigation and confirmation; the notifications are raised once at the end.
                    _isFromCatalog = true;
                    _isFromInventory = false;
                    CanAddOrderLineFromCatalogue = true;
                    CanAddOrderLineFromInventory = false;
                }
                else
                {
                    CanAddOrderLineFromCatalogue = false;
                    CanAddOrderLineFromInventory = true;
                    _isFromCatalog = false;
                    _isFromInventory = true;
                }
            }
            else 
            {
                // For a new order, catalogue mode is preferred whenever any catalogue is available
                // for the vessel.
                if (_availableCatalogues != null && _availableCatalogues.Any())
                {
                    _isFromCatalog = true;
                    _isFromInventory = false;
                }
                else
                {
                    _isFromCatalog = false;
                    _isFromInventory = true;
                }


                // A catalogue chosen earlier brings its part list into the basket and locks the
                // step to catalogue mode.
                if (!string.IsNullOrWhiteSpace(SharedData.CatalogId) && SharedData.IsCataloguePreSelected)
                {
                    if(SharedData.SelectedItemBasket != null && SharedData.PartList != null && SharedData.PartList.Any())
                    {
                        SharedData.SelectedItemBasket.AddRange(SharedData.PartList.ToList());
                    }
                    CanAddOrderLineFromInventory = false;
                    CanAddOrderLineFromCatalogue = true;
                    _isFromCatalog = true;
                    _isFromInventory = false;
                }
                else if (_isFromInventory)
                {
                    // In inventory mode the catalogue source is offered only if the lookup found
                    // catalogues.
                    CanAddOrderLineFromCatalogue = _orderLineParameters != null && _orderLineParameters.CatalogueIds != null &&  _orderLineParameters.CatalogueIds.Any();
                }
                else if(_isFromCatalog)
                {
                    CanAddOrderLineFromInventory = true;
                    CanAddOrderLineFromCatalogue = true;
                }
            }

            RaisePropertyChanged(() => IsFromCatalog);
            RaisePropertyChanged(() => IsFromInventory);

            // When a marketplace catalogue is available, the catalogue source is turned off
            // whatever was decided above, which also hides the top section.
            if (SharedData.IsMarketPlaceCatalogAvailable)
            {
                CanAddOrderLineFromCatalogue = false;
            }

            // Example: editing an order that has a CatalogId allows only the catalogue, so the
            // section stays hidden; a new order with catalogues and no marketplace catalogue shows
            // it.
            _isTopSectionVisible = CanAddOrderLineFromCatalogue && CanAddOrderLineFromInventory;
            RaisePropertyChanged(() => IsTopSectionVisible);

            // Flags missing details when any basket line, deleted or not, lacks a maker reference
            // number.
            SharedData.SetMissingDetails(SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => string.IsNullOrWhiteSpace(x.MakerReferenceNumber)));

            // The child view is built only after the source flags are final, because
            // InitialiseOrderLineView picks the child from them.
            InitialiseOrderLineView();
            SharedData.ShowHeaderOrderLinesDropdown = true;
        }

        /// <summary>
        /// Makes sure a basket exists, built with the same parameters as the constructor, then
        /// refreshes it to load the order's existing lines. A cancelled refresh is swallowed, and
        /// loading goes on with whatever the basket holds.
        /// </summary>
        private async Task GetOrderLinesForEdit()
        {
            if (SharedData.SelectedItemBasket == null)
            {
                var param = new OrderLineParameters() {
                    VesselId = _vesselId,
                    ComponentId = _orderLineParameters.ComponentId,
                    CoyId = SharedData.IsCopyOrder ? _orderLineParameters.CoyId : SharedData.AccountingCompanyId,
                    OrderNumber = SharedData.OrderNumber,
                    IsEditMode = SharedData.IsEditMode || SharedData.IsCopyOrder,
                    CurrencyName = SharedData.CurrencyName,
                    ParentId = ID
                };
                SharedData.SelectedItemBasket = new SparePartScrollCollectionViewModel(NavigationContext, param);
            }

            // The busy indicator is removed both when the basket reports that its refresh is
            // complete and in the finally block.
            SharedData.SelectedItemBasket.OnRefreshComplete += () =>
            {
                RemoveIsBusy();
            };

            AddIsBusy();
            try
            {
                await SharedData.SelectedItemBasket.RefreshAsync();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Releases every existing child view and then builds one for the current source, so
        /// switching sources never leaves an old view attached. If neither flag is set, no child is
        /// created.
        /// </summary>
        private void InitialiseOrderLineView()
        {
            if (_sparesOrderLineView != null)
            {
                _sparesOrderLineView.Cleanup();
                _sparesOrderLineView = null;
            }

            if (_orderLineFromCatalogView != null)
            {
                _orderLineFromCatalogView.Cleanup();
                _orderLineFromCatalogView = null;
            }

            if (_orderLineView != null)
            {
                _orderLineView.Cleanup();
                _orderLineView = null;
            }

            if (IsFromInventory)
            {
                _sparesOrderLineView = new AddSparesOrderLineViewModel(NavigationContext, SharedData, _orderLineParameters);
                OrderLineView = _sparesOrderLineView;
            }
            else if (IsFromCatalog)
            {
                // Only the catalogue child gets the quantity callback, which is how catalogue
                // selections reach the shared basket.
                _orderLineFromCatalogView = new AddOrderLineFromCatalogViewModel(NavigationContext, SharedData, _orderLineParameters)
                {
                    OnCatalagItemRequiredQuantityChanged = OnCatalagItemRequiredQuantityChanged
                };
                OrderLineView = _orderLineFromCatalogView;
            }


            if (_sparesOrderLineView != null)
            {
            }

            else if (_orderLineFromCatalogView != null)
            {
                // Only the catalogue child is asked to load its data here.
                _orderLineFromCatalogView.GetViewData();
            }
        }

        /// <summary>
        /// Looks up the catalogues for the vessel and the order type. A quick order uses the
        /// Standard type description; other types use their own description.
        /// </summary>
        private async Task GetApplicableCatalogIds()
        {
            // Releasing the previous token first lets a new lookup replace one that is still
            // running.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            var request = new AvailableCatalogRequest()
            {
                VesselId = _vesselId,
                CatalogueType = SharedData.OrderType == PurchaseOrderType.QuickOrder ? EnumsHelper.GetDescription(PurchaseOrderType.Standard) : EnumsHelper.GetDescription(SharedData.OrderType)
            };

            try
            {
                _availableCatalogues = await VMService.DataService.VesselPMSService.GetAvailableCatalogsForVessel(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Found catalogues are stored on the shared parameters so GetDataAsync and the child
            // views can read them.
            if (_availableCatalogues != null && _availableCatalogues.Any())
            {
                _orderLineParameters.IsCatalogueId = true;
                _orderLineParameters.CatalogueIds = _availableCatalogues;
            }

            // A catalogue counts as available if catalogue ids were found in this or an earlier
            // call, or if a marketplace catalogue exists.
            _isCatalogueAvailable = (_orderLineParameters != null && (_orderLineParameters.IsCatalogueId || SharedData.IsMarketPlaceCatalogAvailable));
            RaisePropertyChanged(() => IsCatalogueAvailable);
        }

        /// <summary>
        /// Matches a catalogue item to a basket line through CatalogueItemId equal to CidId. A
        /// positive quantity adds a new line or updates the matched line. A zero or null quantity
        /// on a matched line either flags it deleted or removes it, and the count is refreshed at
        /// the end.
        /// </summary>
        private void OnCatalagItemRequiredQuantityChanged(CatalogueItemDetailsResponseViewModel selectedCatalogItem)
        {
            VesselInventoryResponseWrapper orderLine = null;
            if(SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedCatalogItem.CidId))
            {
                orderLine = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedCatalogItem.CidId);
            }

            if(selectedCatalogItem != null && selectedCatalogItem.RequiredQuantity > 0)
            {
                if (SharedData.SelectedItemBasket != null && orderLine == null)
                {
                    SharedData.SelectedItemBasket.Add(TransformToVesselInventoryResponseWrapper(selectedCatalogItem));
                    // After the add, every basket line, not only the new one, is given the vessel
                    // and wired to the quantity and delete handlers.
                    SharedData.SelectedItemBasket.ToList().ForEach(x => {
                        x.SelectedVessel = new UserMenuItem()
                        {
                            Identifier = _vesselId,
                            UserMenuItemType = UserMenuItemType.Vessel
                        };
                        x.RaiseSelectedQuantityRequiredChanged += OnSelectedBasketItemQuantityChanged;
                        x.RaiseItemDeleted += OnSelectedBasketItemDeleted;
                        x.SetStartMarkDirty();
                    });
                }
                else if(orderLine != null)
                {
                    orderLine.QuantityRequired = selectedCatalogItem.RequiredQuantity;
                }
            }

            else if(orderLine != null && (selectedCatalogItem.RequiredQuantity == null || selectedCatalogItem.RequiredQuantity == 0))
            {
                // A line already saved on the order (it has an OrderLineId) is kept and flagged
                // deleted with quantity 0, so SetGoNext still sends it as a deletion; an unsaved
                // line is simply removed.
                if(!string.IsNullOrWhiteSpace(selectedCatalogItem.OrderLineId))
                {
                    selectedCatalogItem.IsDeleted = true;
                    orderLine.IsDeleted = true;
                    orderLine.QuantityRequired = 0;
                }
                else
                {
                    SharedData.SelectedItemBasket.Remove(orderLine);
                }
            }

            RefreshOrderLineSelected();
        }

        /// <summary>
        /// Passes basket quantity changes on to the catalogue view so it stays in step with the
        /// basket; in inventory mode there is no catalogue view and the event is ignored.
        /// </summary>
        private void OnSelectedBasketItemQuantityChanged(VesselInventoryResponseViewModel selectedBasketItem)
        {
            if (_orderLineFromCatalogView != null)
            {
                _orderLineFromCatalogView.OnSelectedBasketItemQuantityChanged(selectedBasketItem);
            }
        }

        /// <summary>
        /// Passes basket deletions on to the catalogue view in the same way; in inventory mode
        /// nothing happens.
        /// </summary>
        private void OnSelectedBasketItemDeleted(VesselInventoryResponseWrapper selectedBasketItem)
        {
            if(_orderLineFromCatalogView != null)
            {
                _orderLineFromCatalogView.OnSelectedBasketItemDeleted(selectedBasketItem);
            }
        }

        /// <summary>
        /// Builds a basket line from a catalogue item. The catalogue name and the component details
        /// come from the catalogue view's current selections and are null when there is no
        /// selection.
        /// </summary>
        private VesselInventoryResponseWrapper TransformToVesselInventoryResponseWrapper(CatalogueItemDetailsResponseViewModel item)
        {
            CatalogueMappedComponentResponse selectedCatalogueComponent = null;
            if (_orderLineFromCatalogView != null)
            {
                selectedCatalogueComponent = _orderLineFromCatalogView.SelectedCatalogueComponent;
            }


            var orderLine = new VesselInventoryResponseWrapper(NavigationContext)
            {
                CatalogueId = item.CatId,
                CatalogueName = _orderLineFromCatalogView != null && _orderLineFromCatalogView.SelectedCatalogue != null ? _orderLineFromCatalogView.SelectedCatalogue.CatalogName : null,
                CatalogueItemId = item.CidId,
                DrawingPosition = item.DrawingPosition,
                MakerReferenceNumber = item.MakerReferenceNumber,
                MeasurUnit = item.UnitOfMeasurement,
                OrderLineNumber = item.OrderLineNumber,
                PartName = item.PartName,
                PlateSheetNumber = item.PlateSheetNumber,
                QuantityRequired = item.RequiredQuantity,
                UnitCost = item.UnitCost,
                VesselInventoryId = item.VivId,
                OrderLineId = item.OrderLineId,
                ComponentName = selectedCatalogueComponent != null ? selectedCatalogueComponent.ComponentName : null,
                ComponentId = selectedCatalogueComponent != null ? selectedCatalogueComponent.ComponentId : null,
                ModelName = selectedCatalogueComponent != null ? selectedCatalogueComponent.Model : null,
                IsSorted = false,
                CatalogItemSourceId = item.InternalReferenceNumber
            };
            orderLine.SetStartMarkDirty();
            return orderLine;
        }

        /// <summary>
        /// The count leaves out deleted lines, but Orderlines gets every basket line, deleted ones
        /// included. Example: three lines with one deleted give a count of 2 and three Orderlines.
        /// The list is cleared and refilled rather than replaced, so anyone holding it sees the
        /// change.
        /// </summary>
        private void RefreshOrderLineSelected()
        {
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                SharedData.LinesSelectedCount = SharedData.SelectedItemBasket.Count(x => !x.IsDeleted);

                if(_orderLineParameters.Orderlines == null)
                {
                    _orderLineParameters.Orderlines = new List<VesselInventoryResponseWrapper>();
                }

                _orderLineParameters.Orderlines.Clear();
                _orderLineParameters.Orderlines.AddRange(SharedData.SelectedItemBasket);
            }
            else
            {
                SharedData.LinesSelectedCount = 0;
                if (_orderLineParameters.Orderlines != null)
                {
                    _orderLineParameters.Orderlines.Clear();
                }
            }
        }

        /// <summary>
        /// If any of the parts in the part list does not have a vesselinventoryid, there are parts that are not in the inventory
        /// </summary>
        public bool CheckIfAllCataloguePartsValidated()
        {
            // Lines with a null or zero quantity are ignored. Example: a line with quantity 2 and
            // no VesselInventoryId makes the result false. The basket is assumed to be non-null
            // here.
            var isOk = true;
            if (SharedData.SelectedItemBasket.Any(x => x.QuantityRequired != null && x.QuantityRequired != 0 && string.IsNullOrWhiteSpace(x.VesselInventoryId)))
            {
                isOk = false;
            }

            return isOk;
        }

        /// <summary>
        /// Turns the basket into the request data used by later steps. It works only when an entity
        /// exists and the basket has lines; otherwise it clears any earlier details and part list.
        /// </summary>
        public async Task SetGoNext()
        {
            if(SharedData.Entity != null && SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                if (_orderLineParameters.BelvitoToken != null)
                {
                    SharedData.BelvitoToken = _orderLineParameters.BelvitoToken;
                }

                if (_orderLineFromCatalogView != null)
                {
                    // The catalogue view's own next-step work is awaited before the basket is
                    // read.
                    await _orderLineFromCatalogView.SetCatalogueGoNext();
                }

                SharedData.SelectedItemBasket.ToList()
                    .ForEach(x => {
                        // Catalogue lines are costed from the supplier unit cost, and other lines
                        // from the last purchase cost; a null quantity converts to 0. Example:
                        // quantity 3 at a unit cost of 12.5 gives 37.5.
                        x.EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId) ? (Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost))
                            : (Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue);
                        x.SetStartMarkDirty();
                    });

                // The total counts only lines that are not deleted.
                SharedData.LastPurchaseCost = SharedData.SelectedItemBasket == null ? default(decimal) : SharedData.SelectedItemBasket.Where(x => !x.IsDeleted).Sum(x => x.EstimatedCostValue);
                // Saved lines are included even when deleted, so the deletion is sent, while
                // unsaved lines are included only when live. A copied order drops the OrderLineIds
                // so every line is created anew.
                SharedData.Entity.OrderLineDetails = SharedData.SelectedItemBasket.Where(x => !string.IsNullOrWhiteSpace(x.OrderLineId) ||
                (string.IsNullOrWhiteSpace(x.OrderLineId) && !x.IsDeleted)).Select(x => new CreateRequisitionLineDetails()
                {
                    AccountId = SharedData.AccountId,
                    EquipmentId = x.ComponentId,
                    QuantityRemainingOnBoard = x.QuantityROB ?? 0,
                    OrderLineId = SharedData.IsCopyOrder ? null : x.OrderLineId,
                    QuantityRequired = Convert.ToInt32(x.QuantityRequired),
                    VesselInventoryId = x.VesselInventoryId,
                    IsDeleted = Convert.ToBoolean(x.IsDeleted),
                    Unit = x.MeasurUnit,
                    PurchaseBasketIds = x.PurchaseBasketIds
                }).ToList();

                // The filter reduces to live lines only. In catalogue mode the current catalogue
                // and component selections replace each line's own values where they exist.
                SharedData.PartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>(SharedData.SelectedItemBasket
                    .Where(x => x.OrderLineId != null && !x.IsDeleted || x.OrderLineId == null && !x.IsDeleted)
                    .Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext, false)
                    {
                        SelectedVessel = new UserMenuItem()
                        {
                            Identifier = _vesselId,
                            UserMenuItemType = UserMenuItemType.Vessel
                        },
                        QuantityRequired = x.QuantityRequired,
                        IsDeleted = x.IsDeleted,
                        EstimatedCostValue = !string.IsNullOrWhiteSpace(x.CatalogueId) ? (Convert.ToDecimal(x.QuantityRequired) * Convert.ToDecimal(x.BaseSupplierUnitCost))
                            : (Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue),
                        CatalogueName = IsFromCatalog && _orderLineFromCatalogView != null && _orderLineFromCatalogView.SelectedCatalogue != null ? _orderLineFromCatalogView.SelectedCatalogue.CatalogName : x.CatalogueName,
                        ComponentId = IsFromCatalog && _orderLineFromCatalogView != null && _orderLineFromCatalogView.SelectedCatalogueComponent != null ?
                                                    _orderLineFromCatalogView.SelectedCatalogueComponent.ComponentId : x.ComponentId,
                        ComponentName = IsFromCatalog && _orderLineFromCatalogView != null && _orderLineFromCatalogView.SelectedCatalogueComponent != null ?
                                                        _orderLineFromCatalogView.SelectedCatalogueComponent.ComponentName : x.ComponentName,
                        ModelName = IsFromCatalog && _orderLineFromCatalogView != null && _orderLineFromCatalogView.SelectedCatalogueComponent != null ?
                                                        _orderLineFromCatalogView.SelectedCatalogueComponent.Model : x.ModelName,
                        IsCatalogItemMappedToInventory = !string.IsNullOrWhiteSpace(x.CatalogueItemId) && !string.IsNullOrWhiteSpace(x.VesselInventoryId)
                    }).ToList());

                // The order is marked hazardous if any live line is a dangerous good.
                SharedData.IsHazardousMaterial = SharedData.PartList.Any(x => x.IsDangerousGood == true && !x.IsDeleted);
            }
            else if (SharedData.Entity != null && SharedData.PartList != null)
            {
                SharedData.Entity.OrderLineDetails.Clear();
                SharedData.PartList.Cleanup();
            }
            // These flags are reset whichever branch ran above.
            SharedData.ShowHeaderOrderLinesDropdown = false;
            SharedData.IsWizardStepBack = false;
        }

        /// <summary>
        /// Called back by the no-catalogue reason view. The reason is always stored when SharedData
        /// exists. When changeOption is true the basket is emptied and the step switches to
        /// inventory; when it is false the selection reverts as in the IsFromInventory setter.
        /// </summary>
        private void OnSaveNoCatalogOrderLineReason(string reason, bool changeOption)
        {
            if(SharedData != null)
            {
                SharedData.OrderLinesNotFromCatalogReason = reason;
            }

            if (changeOption)
            {
                if(SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
                {
                    SharedData.SelectedItemBasket.Clear();
                    RefreshOrderLineSelected();
                }

                // changeOption is true here, so this sets inventory mode and rebuilds the child
                // view only if it was not already on.
                if (Set(() => IsFromInventory, ref _isFromInventory, changeOption))
                {
                    InitialiseOrderLineView();
                }
            }
            else
            {
                RaisePropertyChanged(() => IsFromInventory);
                IsFromCatalog = !IsFromInventory;
            }
        }

        /// <summary>
        /// Releases whichever child views exist before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(_sparesOrderLineView != null)
            {
                _sparesOrderLineView.Cleanup();
                _sparesOrderLineView = null;
            }
            if(_orderLineFromCatalogView != null)
            {
                _orderLineFromCatalogView.Cleanup();
                _orderLineFromCatalogView = null;
            }
            if(_orderLineView != null)
            {
                _orderLineView.Cleanup();
                _orderLineView = null;
            }

            base.Cleanup();
        }
    }
}

/*
 * Sets up one wizard step that builds the order lines of a vessel requisition, either from
 * applicable catalogues or from the vessel inventory tree. The constructor registers MVVM Light
 * messenger handlers and copies values from the shared request into the order line parameters. It
 * also resolves the marketplace texts and then initialises the item basket. On first selection,
 * GetDataAsync loads catalogues and any existing or basket lines, then picks catalogue or
 * inventory mode and builds the optional column list. When the part list loads, basket quantities
 * are merged into it and callbacks are wired onto the basket items. SharedData,
 * _orderLineParameters and the _isDataLoaded, _isInitialLoad and _isPartListLoaded flags carry
 * state between these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Constructor

        public AddConsumablesOrderLinesWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction,
            CreateRequisitionRequestViewModelWrapper sharedObject, OrderLineParameters orderLineParameters, int index)
            : base(context, "Order Line", raiseCommandChangesAction, sharedObject, index)
        {
            // Most handlers listen on fixed string tokens, while the catalogue item handler uses
            // this step's ID as its token, so only messages addressed to this instance reach
            // UpdateCatalogueItem.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<List<VesselInventoryResponseWrapper>>(this, "AddToWorkingOrderLine", AddToWorkingOrderLine);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<VesselInventoryResponse>(this, "AddEditSpare", UpdateSpare);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<ValidateCatalogueResponse>(this, "SparePartEditedToken", UpdateEditedSpare);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, "SupplierList", GetSuplierList);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, "RemoveOldSpareQuantiy", RemoveOldSpareQuantiy);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<ValidateCatalogueResponse>(this, base.ID, UpdateCatalogueItem);
            // When no parameters are passed, only CurrencyName and the basket are set up below.
            if (orderLineParameters != null)
            {
                _orderLineParameters = orderLineParameters;
                // Vessel, currency, navigation context, catalogue and mode values are gathered
                // onto the parameters object, so later code reads them from one place.
                _orderLineParameters.VesselId = sharedObject.VesselId;
                _orderLineParameters.CurrencyName = sharedObject.CurrencyName;
                _orderLineParameters.ParentNavigationContext = NavigationContext;
                _orderLineParameters.CatalogueId = SharedData.CatalogId;
                _orderLineParameters.IsEditMode = SharedData.IsEditMode;
                _orderLineParameters.IsBelvitoCatalogAvailable = SharedData.IsMarketPlaceCatalogAvailable;
                _orderLineParameters.BelvitoToken = SharedData.BelvitoToken;
                // _componentId and _vesselId later feed the spare part request in
                // PartListLoadedAsync, and _vesselId also sets the vessel scope of basket items.
                _componentId = _orderLineParameters.ComponentId;
                _vesselId = sharedObject.VesselId;
                _ordersCoyId = _orderLineParameters.CoyId;
                _vesselName = sharedObject.VesselName;
                IsBelvitoCatalogueAvailable = _orderLineParameters.IsBelvitoCatalogAvailable;
                // IsCatalogueAvailable is notified explicitly after the marketplace flag is set,
                // so bindings that depend on it read it again.
                RaisePropertyChanged(() => IsCatalogueAvailable);
                // Each text is looked up by its enum key. A missing key leaves its field
                // unchanged, and if several entries share a key the first one wins.
                if (_orderLineParameters.MarketPlaceTexts != null && _orderLineParameters.MarketPlaceTexts.Any())
                {
                    var marcascatalogTag = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.BelvitoCatalogTag));
                    if (marcascatalogTag != null)
                    {
                        _belvitoCatalogTagText = marcascatalogTag.VlkDescription;
                        RaisePropertyChanged(() => BelvitoCatalogTagText);
                    }
                    var activatedText = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.MarketPlaceActivatedText));
                    if (activatedText != null)
                    {
                        _marketPlaceActivatedText = activatedText.VlkDescription;
                        RaisePropertyChanged(() => MarketPlaceActivatedText);
                    }
                    var marketPlaceItemMapped = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.MarketPlaceItemMapped));
                    if (marketPlaceItemMapped != null)
                    {
                        _marketPlaceItemMappedText = marketPlaceItemMapped.VlkDescription;
                        RaisePropertyChanged(() => MarketPlaceItemMappedText);
                    }
                }
            }
            // The currency is taken from SharedData whether or not parameters were given.
            CurrencyName = SharedData.CurrencyName;

            // The basket is initialised last, after the parameters and vessel fields are in place.
            InitialiseItemBasket();
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context, the title "Add Order
        /// Lines", no callback, no shared object and step index 2.
        /// </summary>
        public AddConsumablesOrderLinesWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Add Order Lines", null, null, 2)
        {
            if (IsInDesignMode)
            {
            }

        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Runs on every selection. The marketplace texts are refreshed each time, but the data
        /// load starts only once.
        /// </summary>
        protected override void OnSelected()
        {
            SetMarketPlaceTexts();
            if (!_isDataLoaded)
            {
                // The flag is set before the load starts, so selecting the step again while it
                // loads does not start a second load. The task is started and not awaited.
                _isDataLoaded = true;
                var task = GetDataAsync();
            }

            // The header order-lines dropdown is shown while this step is active, and GoBack hides
            // it again.
            SharedData.ShowHeaderOrderLinesDropdown = true;
        }

        public override bool CanGoNext()
        {
            // Example: basket {deleted, qty null}, {active, qty 3} gives true, and adding {active,
            // qty 0} gives false. A null basket gives false and an empty basket gives true,
            // because All is true on an empty sequence.
            var result = SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.All(x => x.IsDeleted || (!x.IsDeleted && x.QuantityRequired != null && x.QuantityRequired > 0));
            return result;
        }

        public override void GoNext()
        {
        }

        public override void GoBack()
        {
            SharedData.ShowHeaderOrderLinesDropdown = false;
            base.GoBack();
        }

        /// <summary>
        /// Both checks apply only in catalogue mode, and an empty string means the property is
        /// valid.
        /// </summary>
        public override void AddStepValidations()
        {
            base.AddStepValidations();
            AddPropertyValidation(() => SelectedCatalogue, () =>
            {
                if (IsFromCatalog && SelectedCatalogue == null)
                {
                    return "Please select Catalogue.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => SelectedCatalogueComponent, () =>
            {
                if (IsFromCatalog && SelectedCatalogueComponent == null)
                {
                    return "Please select Component.";
                }

                return string.Empty;
            });
        }

        #endregion Public Methods

        #region Private Methods

        public async Task GetDataAsync()
        {
            // Catalogues are fetched first because the mode decision below depends on
            // _availableCatalogues.
            await GetApplicableCatalogues();
            // Branch order matters. Edit, copy or check-spares on the initial load comes first,
            // then lines from a purchase basket, then appending PartList to the basket. A
            // check-spares step only reaches the third branch once _isInitialLoad is false.
            if (_isInitialLoad && (SharedData.IsEditMode || SharedData.IsCopyOrder || SharedData.IsFromCheckSpares))
            {
                await GetOrderLinesForEdit();
            }
            else if (_orderLineParameters.IsFormPurchaseBasket)
            {
                if (SharedData.SelectedItemBasket != null && _orderLineParameters.OrderLinesRequest != null && _orderLineParameters.OrderLinesRequest.Any())
                {
                    await GetSparePartsWithDetails(_orderLineParameters.OrderLinesRequest);
                }
            }
            else if (SharedData.IsFromCheckSpares || SharedData.IsCataloguePreSelected)
            {
                SharedData.SelectedItemBasket.AddRange(SharedData.PartList.ToList());
            }
            // In edit or copy mode, the mode follows whether the order already has a catalogue id.
            // Otherwise it follows whether any catalogue applies. Example: a new order with two
            // applicable catalogues opens in catalogue mode.
            if (SharedData.IsEditMode || SharedData.IsCopyOrder)
            {
                if (!string.IsNullOrWhiteSpace(SharedData.CatalogId))
                {
                    _isFromCatalog = true;
                    _isFromInventory = false;
                }
                else
                {
                    _isFromCatalog = false;
                    _isFromInventory = true;
                }
            }
            else
            {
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
            }
            // Backing fields are set directly above, so the two mode properties are notified by
            // hand.
            CanAddOrderLineFromCatalogue = _availableCatalogues != null && _availableCatalogues.Any();
            RaisePropertyChanged(() => IsFromCatalog);
            RaisePropertyChanged(() => IsFromInventory);
            // Inventory mode loads the component tree, and catalogue mode runs the catalogue
            // selection flow.
            if (IsFromInventory)
            {
                await GetData();
            }
            else if (IsFromCatalog)
            {
                await OnAddFromCatalogSelectedAsync();
            }
            var additionColumnList = new List<Lookup>
            {
                new Lookup(){Description = "Component Model", Identifier = "Component Model"},
                new Lookup(){Description = "Plate/Sheet No.", Identifier = "Plate/Sheet No."},
                new Lookup(){Description = string.Format("Last Purchase Cost ({0})", CurrencyName),Identifier = "Last Purchase Cost ({0})"},
                new Lookup(){Description = string.Format("Estimated Cost ({0})", CurrencyName), Identifier = "Estimated Cost ({0})"} ,
            };
            // With a catalogue, the reorder levels become optional columns. Without one they are
            // always shown.
            if (IsCatalogueAvailable)
            {
                additionColumnList.AddRange(new List<Lookup>()
                {
                    new Lookup(){Description = "Min Reorder Level", Identifier = "Min Reorder Level"},
                    new Lookup(){Description = "Max Reorder Level", Identifier = "Max Reorder Level"},
                });
            }
            else
            {
                IsMinOrderlevelVisible = true;
                IsMaxOrderlevelVisible = true;
            }
            AdditionalColumns =
               new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionColumnList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>()
               {
                   Entity = x
               }).ToList());
            if (IsCatalogueAvailable)
            {
                // With a catalogue, the estimated cost column starts selected and visible.
                if (AdditionalColumns.Where(x => x.Entity.Identifier == "Estimated Cost ({0})").Any()) { AdditionalColumns.FirstOrDefault(x => x.Entity.Identifier == "Estimated Cost ({0})").IsSelected = true; }
                IsEstimatedCostVisible = true;
            }
        }

        private async Task RefreshPartList()
        {
            // The finally block removes the busy marker even if the consumables fetch throws.
            AddIsBusy();
            try
            {
                await PartList.GetConsumablesAsync();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetData()
        {
            // The current token is released and a new one created, so each tree check runs under
            // its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await CheckNewSystemAreaComponentTreeApplicable(token);
        }

        private void PartListLoaded()
        {
            // Starts the async load without awaiting it, giving callers a synchronous entry point.
            var task = PartListLoadedAsync();
        }

        private async Task PartListLoadedAsync()
        {
            // The flag is cleared first. If it is still false after the optional spare-part fetch,
            // SetPartListLoaded runs below.
            _isPartListLoaded = false;

            // Spare part details are fetched only when a vessel inventory id was passed in and the
            // order type is not EvraTo.
            if (!string.IsNullOrWhiteSpace(_orderLineParameters.VesselInventoryId) && SharedData != null && SharedData.OrderType != PurchaseOrderType.EvraTo)
            {
                VesselInventoryRequest request = new VesselInventoryRequest()
                {
                    VesselInventoryId = _orderLineParameters.VesselInventoryId,
                    ComponentId = _componentId,
                    OrderNumber = SharedData.OrderNumber,
                    COYId = SharedData.AccountingCompanyId,
                    VesselId = _vesselId
                };
                await GetSparePartDetails(request);
            }
            if (!_isPartListLoaded)
            {
                SetPartListLoaded();
            }
        }

        /// <summary>
        /// Merges the basket into the loaded part list, wires change callbacks and computes the
        /// excluded count and the next line sequence.
        /// </summary>
        private void SetPartListLoaded()
        {
            _isPartListLoaded = true;
            if (PartList != null)
            {
                PartList.ToList().ForEach(x =>
                {
                    x.RaiseQuantityRequiredChanged = QuantityRequiredChanged;
                    // Only a non-deleted basket entry copies its quantity and line number. A part
                    // matched only by deleted entries keeps its own values.
                    if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(y => y.VesselInventoryId == x.VesselInventoryId))
                    {
                        var foundSpare = SharedData.SelectedItemBasket.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId && !y.IsDeleted);
                        if (foundSpare != null)
                        {
                            x.QuantityRequired = foundSpare.QuantityRequired;
                            x.OrderLineNumber = foundSpare.OrderLineNumber;
                            x.IsSorted = false;
                            x.IsSelected = false;
                        }

                    }
                    _isInitialLoad = true;

                    // A part with no CatalogueId falls back to its CatalogueSourceId.
                    x.CatalogueId = x.CatalogueId ?? x.CatalogueSourceId;
                    // Called after the basket values are copied, so it sees the merged quantity
                    // and line number.
                    x.SetStartMarkDirty();
                });
                PartList.RaiseCommandChanges += RaiseCommandChanged;
                // Counts parts with a zero or missing estimated cost. For example, costs 10, 0 and
                // null give 2.
                ExcludedOrderLine = PartList.Count(x => x.EstimatedCostValue == 0 || x.EstimatedCostValue == null);
                GetSortedPartList();
            }
            RefreshOrderLineSelected();
            // Holds the highest order line number in the part list, or 0 when the list is null or
            // empty. For example, line numbers 1, 4 and 2 give 4.
            _orderSequenceCount = PartList != null && PartList.Any() ? PartList.Max(x => x.OrderLineNumber) : 0;
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                SharedData.SelectedItemBasket.ToList().ForEach(x =>
                {
                    // A copied order drops its line ids, so copied lines are not tied to the
                    // source order's lines.
                    x.OrderLineId = SharedData.IsCopyOrder ? null : x.OrderLineId;
                    x.SelectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.VesselScope
                    };
                    // Basket items report deletions and quantity changes back to this step through
                    // these callbacks.
                    x.RaiseItemDeleted = SelectedItemDeleted;
                    x.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;
                    x.SetStartMarkDirty();
                });
            }
        }

        private void QuantityRequiredChanged()
        {
            // Starts the async quantity handling without awaiting it, so it can serve as the
            // parts' plain callback.
            var task = QuantityRequiredChangedAsync();
        }


        #endregion Private Methods

        #region Fields

        /// <summary>
        /// Gates the edit, copy or check-spares loading branch in GetDataAsync.
        /// </summary>
        private bool _isInitialLoad = true;
        private bool _useTreeWithComponentHierarchy = false;
        private bool _locateComponent = true;
        private bool _updateQuantityChangeAction = true;
        /// <summary>
        /// Guards the one-time data load in OnSelected.
        /// </summary>
        private bool _isDataLoaded = false;
        private bool _isConsumableTreeLoaded = false;
        private bool _isSystemAreaTreeOpen = true;
        private bool _isPendingOrderVisible = true;
        private bool _isIncludeChildComponent = true;
        private bool _canAddOrderLineFromInventory = true;
        /// <summary>
        /// Starts as true and is set from the catalogue list in GetDataAsync.
        /// </summary>
        private bool _canAddOrderLineFromCatalogue = true;

        #endregion Fields
    }
}

/*
 * Drives the wizard step where order lines for a vessel requisition are chosen, either from a
 * catalogue or from vessel inventory, and kept in the shared item basket. The constructor
 * subscribes to messenger tokens and copies vessel, currency, catalogue and marketplace values
 * into the order line parameters. The first time the step is selected, GetDataAsync loads the
 * catalogues, fills the basket for edit, copy, purchase-basket or pre-selected cases, picks
 * catalogue or inventory mode and builds the optional columns. When the part list arrives,
 * SetPartListLoaded links each part to its basket entry and wires the callbacks that later keep
 * the two in step.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Extension;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Localization;
using EvraTo.Framework.Resource.Notice;
using System.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Chart;
using Telerik.Windows.Controls.Schedule.Conversion;
using System.ComponentModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddSparesOrderLinesWizardStepViewModel : EvraTo.Framework.Common.Module.Patterns.Wizard.WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Variable
        /// <summary>
        /// Gates the edit/copy/check-spares order line load in GetDataAsync; SetPartListLoaded sets
        /// it back to true.
        /// </summary>
        private bool _isInitialLoad = true;
        private bool _useTreeWithComponentHierarchy = false;
        private bool _locateComponent = true;
        private bool _updateQuantityChangeAction = true;
        /// <summary>
        /// Set on the first OnSelected so that selecting the step again does not start a second
        /// load.
        /// </summary>
        private bool _isDataLoaded = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Values from the shared object and SharedData are copied into the order line parameters
        /// here, so later loads and child views read them from one object.
        /// </summary>
        public AddSparesOrderLinesWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, CreateRequisitionRequestViewModelWrapper sharedObject, OrderLineParameters orderLineParameters, int index) : base(context, "Order Line", raiseCommandChangesAction, sharedObject, index)
        {
            Messenger.Default.Register<List<VesselInventoryResponseWrapper>>(this, "AddToWorkingOrderLine", x => AddToWorkingOrderLine(x));
            Messenger.Default.Register<VesselInventoryResponse>(this, "AddEditSpare", x => UpdateSpare(x));
            Messenger.Default.Register<ValidateCatalogueResponse>(this, "SparePartEditedToken", x => UpdateEditedSpare(x));
            Messenger.Default.Register<String>(this, "SupplierList", x => GetSuplierList(x));
            Messenger.Default.Register<String>(this, "RemoveOldSpareQuantiy", x => RemoveOldSpareQuantiy(x));
            // Registered under this step's own ID token, so a catalogue update reaches only the
            // step whose ID it was sent with.
            Messenger.Default.Register<ValidateCatalogueResponse>(this, ID, x => UpdateCatalogueItem(x));
            // With null parameters, none of the fields below are set and only the currency and
            // item basket set-up further down runs.
            if (orderLineParameters != null)
            {
                _orderLineParameters = orderLineParameters;
                _orderLineParameters.VesselId = sharedObject.VesselId;
                _orderLineParameters.CurrencyName = sharedObject.CurrencyName;
                _orderLineParameters.ParentNavigationContext = NavigationContext;

                _orderLineParameters.CatalogueId = SharedData.CatalogId;
                _orderLineParameters.IsEditMode = SharedData.IsEditMode;
                _orderLineParameters.IsBelvitoCatalogAvailable = SharedData.IsMarketPlaceCatalogAvailable;
                _orderLineParameters.BelvitoToken = SharedData.BelvitoToken;
                _marketPlaceTexts = _orderLineParameters.MarketPlaceTexts;

                _componentId = _orderLineParameters.ComponentId;
                _vesselId = sharedObject.VesselId;
                _ordersCoyId = _orderLineParameters.CoyId;
                _vesselName = sharedObject.VesselName;
                IsBelvitoCatalogueAvailable = _orderLineParameters.IsBelvitoCatalogAvailable;

                RaisePropertyChanged(() => IsCatalogueAvailable);
                // Each marketplace text is found by matching VlkId to the key of one
                // MarketPlaceTextEnum value; a text that is not found leaves its field unchanged
                // and raises no change notice.
                if (_orderLineParameters.MarketPlaceTexts != null && _orderLineParameters.MarketPlaceTexts.Any())
                {
                    var belvitoCatalogTagTextResponse = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue<MarketPlaceTextEnum>(MarketPlaceTextEnum.BelvitoCatalogTag));
                    if (belvitoCatalogTagTextResponse != null)
                    {
                        _belvitoCatalogTagText = belvitoCatalogTagTextResponse.VlkDescription;
                        RaisePropertyChanged(() => BelvitoCatalogTagText);
                    }
                    var marketplaceActivatedTextResponse = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue<MarketPlaceTextEnum>(MarketPlaceTextEnum.MarketPlaceActivated));
                    if (marketplaceActivatedTextResponse != null)
                    {
                        _marketPlaceActivatedText = marketplaceActivatedTextResponse.VlkDescription;
                        RaisePropertyChanged(() => MarketPlaceActivatedText);
                    }
                    var publicItemMappedTextResponse = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue<MarketPlaceTextEnum>(MarketPlaceTextEnum.MarketItemsMapped));
                    if (publicItemMappedTextResponse != null)
                    {
                        _marketPlaceItemMappedText = publicItemMappedTextResponse.VlkDescription;
                        RaisePropertyChanged(() => MarketPlaceItemMappedText);
                    }
                }
            }


            CurrencyName = SharedData.CurrencyName;
            InitialiseItemBasket();
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context with no shared object and
        /// registers no messenger handlers.
        /// </summary>
        public AddSparesOrderLinesWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Add Order Lines", null, null, 2)
        {      
        }
        #endregion

        #region Override

        protected override void OnSelected()
        {
            // Marketplace texts are refreshed on every selection, while the data load below runs
            // only once.
            SetMarketPlaceTexts();
            if (!_isDataLoaded) 
            {
                // The flag is set before the load starts, so a second selection during the load
                // does not start another one.
                _isDataLoaded = true;
                // The task is discarded, so selection returns at once and the data is filled in as
                // the load completes.
                _ = GetDataAsync();
            }
            // Shows the header order-lines dropdown; GoBack hides it again.
            SharedData.ShowHeaderOrderLinesDropdown = true;
        }

        public override bool CanGoNext()
        {
            // A null basket blocks moving on, while an empty basket allows it because All is true
            // for no items. Otherwise every line must be deleted or ask for more than zero, so a
            // single live line with quantity 0 blocks the step.
            var result = SharedData.SelectedItemBasket != null && 
                         SharedData.SelectedItemBasket.All(x => x.IsDeleted || (!x.IsDeleted && x.QuantityRequired > 0));
            return result;
        }

        public override void GoNext()
        {
        }

        public override void GoBack()
        {
            // Hides the dropdown shown in OnSelected before the base class moves back.
            base.SharedData.ShowHeaderOrderLinesDropdown = false;
            base.GoBack();
        }

        public override void AddStepValidations()
        {
            base.AddStepValidations();
            // Both checks apply only in catalogue mode; an empty string means the property is
            // valid.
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
        #endregion

        #region Method

        public async Task GetDataAsync()
        {
            // Catalogues are fetched first because the mode choice below depends on whether any
            // are available.
            await GetApplicableCatalogues();

            // Edit, copy and check-spares orders load their existing lines only while
            // _isInitialLoad is true.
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
            else if(SharedData.IsFromCheckSpares || SharedData.IsCataloguePreSelected)
            {
                // Adds the parts already held in SharedData.PartList to the basket, not the parts
                // in this step's own PartList.
                SharedData.SelectedItemBasket.AddRange(SharedData.PartList.ToList());
            }

            // Edit and copy orders pick catalogue mode only when the order carries a non-blank
            // CatalogId; new orders pick it whenever at least one catalogue is available.
            if (SharedData.IsEditMode || SharedData.IsCopyOrder)
            {
                if (!String.IsNullOrWhiteSpace(SharedData.CatalogId))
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

            // Adding from a catalogue depends only on available catalogues, apart from the mode
            // chosen above.
            CanAddOrderLineFromCatalogue = _availableCatalogues != null && _availableCatalogues.Any();

            // The backing fields were set directly, so both properties are raised here together.
            RaisePropertyChanged(() => IsFromCatalog);
            RaisePropertyChanged(() => IsFromInventory);

            if (IsFromInventory)
            {
                await GetData();
            }
            else if (IsFromCatalog)
            {
               await OnAddFromCatalogueSelectedAsync();
            }

            // Cost columns keep the "{0}" placeholder in Identifier while Description shows the
            // currency, for example "Estimated Cost (EUR)" against "Estimated Cost ({0})", so
            // lookups by Identifier do not depend on the currency.
            var additionColumnList = new List<Lookup>() {
                                                          new Lookup(){Description ="Component Model",Identifier="Component Model" },
                                                          new Lookup(){Description ="Plate/Sheet No.",Identifier="Plate/Sheet No." },
                                                          new Lookup(){Description = string.Format("Last Purchase Cost ({0})",CurrencyName),Identifier= "Last Purchase Cost ({0})"},
                                                          new Lookup(){Description = string.Format ("Estimated Cost ({0})",CurrencyName),Identifier= "Estimated Cost ({0})"},
                                                         };

            // Min and max reorder level are optional columns only when a catalogue is available;
            // otherwise both columns are made visible.
            if (IsCatalogueAvailable)
            {
                additionColumnList.AddRange(new List<Lookup>() {new Lookup() {Description = "Min Reorder Level", Identifier = "Min Reorder Level"},
                                                            new Lookup() {Description = "Max Reorder Level", Identifier= "Max Reorder Level" }});
            }
            else
            {
                 IsMinOrderlevelVisible = true;
                 IsMaxOrderlevelVisible = true;
            }

            AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionColumnList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>()
            {
                Entity = x
            }).ToList());

            // With a catalogue available, the estimated cost column starts selected and visible.
            if (IsCatalogueAvailable)
            {
                 if (AdditionalColumns.Where(x => x.Entity.Identifier == "Estimated Cost ({0})").Any())
                 {
                    AdditionalColumns.FirstOrDefault(x => x.Entity.Identifier == "Estimated Cost ({0})").IsSelected = true;
                 }
                IsEstimatedCostVisible = true;
            }          
        }

        /// <summary>
        /// Reloads the spare parts and shows the busy state meanwhile.
        /// </summary>
        private async Task RefreshPartList()
        {
            AddIsBusy();
            try
            {
               await PartList.GetSparePartsAsync();
            }
            finally
            {
                // Called in finally so the busy state is removed even if the fetch throws.
                RemoveIsBusy();
            }
        }        

        private async Task GetData()
        {
            // The current token is released before a new one is created, so the tree check below
            // runs with a token made for this load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await CheckNewSystemAreaComponentTreeApplicable(token);     
        }
        private void PartListLoaded()
        {
            // Synchronous callback that starts the async handler without awaiting it.
            _ = PartListLoadedAsync();
        }
        private async Task PartListLoadedAsync()
        {
            // Reset so the check below can tell whether the part list was marked loaded while the
            // details were fetched.
            _isPartListLoaded = false;
            // Details for one inventory item are fetched only when an inventory id was passed in
            // and the order is not a Machinery order.
            if (!string.IsNullOrWhiteSpace(_orderLineParameters.VesselInventoryId) && SharedData != null && SharedData.OrderType != EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Machinery)
            {
               var request = new VesselInventoryRequest() { VesselInventoryId = _orderLineParameters.VesselInventoryId, ComponentId = _componentId, OrderNumber = SharedData.OrderNumber, COYId = SharedData.AccountingCompanyId, VesselId = _vesselId };               
               await GetSparePartDetails(request);
            }
            // Makes sure SetPartListLoaded runs when the details path did not already mark the
            // part list loaded.
            if (!_isPartListLoaded)
            {
                SetPartListLoaded();
                
            }
        }
        private void SetPartListLoaded()
        {
            _isPartListLoaded = true;
            if(PartList != null)
            {
                PartList.ToList().ForEach(x =>
                {
                    // Each part reports quantity edits back through QuantityRequiredChanged.
                    x.RaiseQuantityRequiredChanged = QuantityRequiredChanged;
                    if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(y => y.VesselInventoryId == x.VesselInventoryId))
                    {
                        // A part takes its quantity and line number from the first non-deleted
                        // basket entry with the same VesselInventoryId; if only deleted entries
                        // match, the part is left as it is.
                        var spareData = SharedData.SelectedItemBasket.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId && !y.IsDeleted);
                        if (spareData != null)
                        {
                            x.QuantityRequired = spareData.QuantityRequired;
                            x.OrderLineNumber = spareData.OrderLineNumber;
                            x.IsSorted = false;
                            x.IsSelected = false;
                        }
                    }
                    _isInitialLoad = true;
                    // A part without a CatalogueId falls back to its CatalogueSourceId.
                    x.CatalogueId = x.CatalogueId ?? x.CatalogueSourceId;

                });

                // For each part the larger of the tech and OPR required quantities is taken, so
                // tech 3 and OPR 5 gives 5. The flag turns true when no part has a non-zero value
                // and never turns back to false here.
                _isRecommendedOrderLineOpen = _isRecommendedOrderLineOpen || !PartList.Any(x => (Convert.ToInt32(x.QuantityRequiredasPerTech) > Convert.ToInt32(x.QuantityRequiredAsPerOPR) ? Convert.ToInt32(x.QuantityRequiredasPerTech) : Convert.ToInt32(x.QuantityRequiredAsPerOPR)) != 0);
                // Runs only after the basket values have been copied onto the parts.
                PartList.ToList().ForEach(x => x.SetStartMarkDirty());
                PartList.ParentRaiseNavigationChangedCommand += RaiseCommandChanged;
                // Parts with an estimated cost of zero or null are counted as excluded lines.
                ExcludedOrderLine = PartList.Count(x => x.EstimatedCostValue == 0 || x.EstimatedCostValue == null);
                GetSortedPartList();
            }
            
            RefreshOrderLineSelected();

            // Takes the highest order line number, or 0 when the part list is null or empty.
            _orderSequenceCount = PartList != null && PartList.Any()  ? PartList.Max(x => x.OrderLineNumber) : 0;
                      
            if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
            {
                SharedData.SelectedItemBasket.ToList().ForEach(x =>
                {
                    // For a copied order the OrderLineId is cleared, so basket entries do not keep
                    // the source order's line ids.
                    x.OrderLineId = SharedData.IsCopyOrder ? null : x.OrderLineId;
                    x.SelectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    // Basket entries report deletions and quantity edits back to this step through
                    // these callbacks.
                    x.RaiseItemDeleted = SelectedItemDeleted ;
                    x.RaiseSelectedQuantityRequiredChanged = SelectedItemQuantityChanged;

                    x.SetStartMarkDirty();

                });
            }
        }        

        private void QuantityRequiredChanged()
        {
            // Synchronous callback for parts; the async handler runs without being awaited.
            _=QuantityRequiredChangedAsync();
        }



      
    }
        #endregion
}

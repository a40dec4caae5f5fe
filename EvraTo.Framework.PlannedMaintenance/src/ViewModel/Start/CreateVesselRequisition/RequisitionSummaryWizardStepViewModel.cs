/*
 * Backs the summary step of a requisition-creation wizard: it reads the order held in the shared
 * CreateRequisitionRequestViewModelWrapper and exposes it as bindable lists, flags and notes. The
 * constructor stores catalogue ids and looks up two market place texts. Each time the step is
 * selected, OnSelected recomputes part flags, copies selected accessory work and non-deleted
 * mapped components, builds per-supplier grid columns and splits the stored order notes into
 * system and user parts. GoNext joins the notes back into SharedData.OrderNotes with the same
 * separator, so both methods must agree on it. Cleanup releases the collections and cached
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using System.Reflection;
using EvraTo.Framework.Resource.Controls;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class RequisitionSummaryWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Private Data Member(s)

        /// <summary>
        /// Catalogue entries passed in by the constructor; IsCatalogueAvailble is true only when
        /// this list is non-null and non-empty.
        /// </summary>
        private List<AvailableCatalogResponse> _catalogueIds;

        /// <summary>
        /// Count of non-deleted parts whose estimated cost is exactly zero, recomputed in
        /// OnSelected.
        /// </summary>
        private int _excludedOrderLine;
        private bool _isService;
        private bool _isComponentsAndPartsAdded;
        private bool _isPartsAdded;
        private SpecialisedObservableCollection<AccessoryWorkViewModel> _accessoryWorkList;
        private SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> _mappedComponentList;
        private string _systemNotes;
        private string _orderNotes;
        /// <summary>
        /// Set in OnSelected when any part carries a non-blank CatalogItemSourceId; exposed
        /// read-only, so a change notification is raised by hand after it is written.
        /// </summary>
        private bool _hasBelvitoCatalogValidatedItem;
        /// <summary>
        /// Both market place texts stay null unless the constructor finds a matching entry in the
        /// texts it is given.
        /// </summary>
        private string _marketPlaceItemMappedText;
        private string _requisitionSummaryStepMarketPlaceItemAddedText;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private bool _isPlateSheetNumberVisible;
        private bool _isLastPurchaseCostVisible;
        private bool _isPendingOrderVisible;
        private bool _isDrawingPositionVisible;
        private bool _isSpecificsVisible;
        private bool _isModelVisible;
        /// <summary>
        /// The user notes panel, the mapped component panel and the attachments tab start shown,
        /// while the additional details tab starts hidden.
        /// </summary>
        private bool _isUserNotesVisible = true;
        private bool _isMappedComponentVisible = true;
        private bool _isAttachmentsSelected = true;
        private bool _isAdditionalDetailsSelected;
        /// <summary>
        /// True when there are no market place suppliers, so the grid shows the estimated cost
        /// column instead of supplier columns.
        /// </summary>
        private bool _showEstimatedCostValueColumn;

        private string _currency;

        private SpecialisedObservableCollection<SupplierGenericColumn> _marketPlaceSupplierColumns;

        #endregion Private Data Member(s)

        #region Public Properties

        public int ExcludedOrderLine { get => _excludedOrderLine; set => Set(() => ExcludedOrderLine, ref _excludedOrderLine, value); }

        public bool IsService { get => _isService; set => Set(() => IsService, ref _isService, value); }

        public bool IsComponentsAndPartsAdded { get => _isComponentsAndPartsAdded; set => Set(() => IsComponentsAndPartsAdded, ref _isComponentsAndPartsAdded, value); }

        public bool IsPartsAdded { get => _isPartsAdded; set => Set(() => IsPartsAdded, ref _isPartsAdded, value); }

        /// <summary>
        /// The footer is shown only when the shared part list exists and holds at least one part,
        /// deleted parts included.
        /// </summary>
        public bool IsFooterVisible => this.SharedData != null && this.SharedData.PartList != null && this.SharedData.PartList.Any();

        public bool IsConsumable => this.SharedData != null && this.SharedData.OrderType == PurchaseOrderType.Consumable;

        public bool IsSpares => this.SharedData != null && this.SharedData.OrderType == PurchaseOrderType.Spares;

        /// <summary>
        /// True only for an urgent order that also has a non-blank urgent memo; OnSelected raises
        /// its change notification because it is computed from shared data.
        /// </summary>
        public bool IsServicePriorityReason => this.SharedData != null && this.SharedData.OrderPriority == PurchaseOrderPriority.URGENT && !string.IsNullOrWhiteSpace(this.SharedData.UrgentOrderMemoNotes);

        public SpecialisedObservableCollection<AccessoryWorkViewModel> AccessoryWorkList { get => _accessoryWorkList; set => Set(() => AccessoryWorkList, ref _accessoryWorkList, value); }

        /// <summary>
        /// Counts selected accessory work in the shared data rather than in the local
        /// AccessoryWorkList, returning 0 when either is null.
        /// </summary>
        public int AccessoryWorkListSelectedCount => this.SharedData != null && this.SharedData.AccessoryWorkList != null ? this.SharedData.AccessoryWorkList.Count(x => x.IsAccessoryWorkSelected) : 0;

        public SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> MappedComponentList { get => _mappedComponentList; set => Set(() => MappedComponentList, ref _mappedComponentList, value); }

        public string SystemNotes { get => _systemNotes; set => Set(() => SystemNotes, ref _systemNotes, value); }

        public string OrderNotes { get => _orderNotes; set => Set(() => OrderNotes, ref _orderNotes, value); }

        public bool IsCatalogueAvailble => _catalogueIds != null && _catalogueIds.Any();

        public bool HasBelvitoCatalogValidatedItem => _hasBelvitoCatalogValidatedItem;

        public string MarketPlaceItemMappedText => this._marketPlaceItemMappedText;

        public string RequisitionSummaryStepMarketPlaceItemAddedText => this._requisitionSummaryStepMarketPlaceItemAddedText;

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns { get => _additionalColumns; set => Set(() => AdditionalColumns, ref _additionalColumns, value); }

        public bool IsPlateSheetNumberVisible { get => _isPlateSheetNumberVisible; set => Set(() => IsPlateSheetNumberVisible, ref _isPlateSheetNumberVisible, value); }

        public bool IsLastPurchaseCostVisible { get => _isLastPurchaseCostVisible; set => Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value); }

        public bool IsPendingOrderVisible { get => _isPendingOrderVisible; set => Set(() => IsPendingOrderVisible, ref _isPendingOrderVisible, value); }

        public bool IsDrawingPositionVisible { get => _isDrawingPositionVisible; set => Set(() => IsDrawingPositionVisible, ref _isDrawingPositionVisible, value); }

        public bool IsSpecificsVisible { get => _isSpecificsVisible; set => Set(() => IsSpecificsVisible, ref _isSpecificsVisible, value); }

        public bool IsModelVisible { get => _isModelVisible; set => Set(() => IsModelVisible, ref _isModelVisible, value); }

        public bool IsUserNotesVisible { get => _isUserNotesVisible; set => Set(() => IsUserNotesVisible, ref _isUserNotesVisible, value); }

        public bool IsMappedComponentVisible { get => _isMappedComponentVisible; set => Set(() => IsMappedComponentVisible, ref _isMappedComponentVisible, value); }

        public bool IsAttachmentsSelected { get => _isAttachmentsSelected; set => Set(() => IsAttachmentsSelected, ref _isAttachmentsSelected, value); }

        public bool IsAdditionalDetailsSelected { get => _isAdditionalDetailsSelected; set => Set(() => IsAdditionalDetailsSelected, ref _isAdditionalDetailsSelected, value); }

        public bool ShowEstimatedCostValueColumn => this._showEstimatedCostValueColumn;

        public string Currency => this._currency;

        public SpecialisedObservableCollection<SupplierGenericColumn> MarketPlaceSupplierColumns { get => _marketPlaceSupplierColumns; set => Set(() => MarketPlaceSupplierColumns, ref _marketPlaceSupplierColumns, value); }

        /// <summary>
        /// Each command is created on first access and cached in its field; because Cleanup nulls
        /// the fields, a later access builds a fresh command.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => this._navigateComponentDetailCommand ?? (this._navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        /// <summary>
        /// Runs whenever an additional column checkbox is checked or unchecked, syncing the count
        /// and the column visibility flags.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked => this._additionalColumnCheckUnchecked ?? (this._additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));

        public RelayCommand ToggleUserNotesVisibilityCommand => this._toggleUserNotesVisibilityCommand ?? (this._toggleUserNotesVisibilityCommand = new RelayCommand(ToggleUserNotesVisibility));

        public RelayCommand ToggleMappedComponentsVisbilityCommand => this._toggleMappedComponentsVisbilityCommand ?? (this._toggleMappedComponentsVisbilityCommand = new RelayCommand(ToggleMappedComponentsVisbility));

        public RelayCommand ToggleAttachmentsCommands => this._toggleAttachmentsCommands ?? (this._toggleAttachmentsCommands = new RelayCommand(ToggleAttachments));

        public RelayCommand ToggleAddionalDetailsCommands => this._toggleAddionalDetailsCommands ?? (_toggleAddionalDetailsCommands = new RelayCommand(ToggleAddionalDetails));

        #endregion Public Properties

        #region Private Data Member(s)

        public RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _additionalColumnCheckUnchecked;
        private RelayCommand _toggleUserNotesVisibilityCommand;
        private RelayCommand _toggleMappedComponentsVisbilityCommand;
        private RelayCommand _toggleAttachmentsCommands;
        private RelayCommand _toggleAddionalDetailsCommands;

        #endregion Private Data Member(s)

        #region Public Contructors

        /// <summary>
        /// Derives IsService from the shared order type, so sharedObject must be non-null here.
        /// </summary>
        public RequisitionSummaryWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, CreateRequisitionRequestViewModelWrapper sharedObject, List<AvailableCatalogResponse> catalogueIds, int index,List<MarketPlaceTextResponse> marketPlaceTexts)
            : base(context, "Summary", raiseCommandChangesAction, sharedObject, index)
        {
            this.IsService = this.SharedData.OrderType == PurchaseOrderType.Service;
            this._catalogueIds = catalogueIds;
            // Each text is matched on VlkId against a MarketPlaceTextEnum key; a missing entry
            // leaves its text null and raises no notification.
            if(marketPlaceTexts != null && marketPlaceTexts.Any())
            {
                var marketPlaceItemMappedEntity = marketPlaceTexts.FirstOrDefault(x => x.VlkId == Common.Module.ViewModel.Data.Enumerations.MarketPlaceTextEnum.MarketPlaceItemMapped.GetKeyValue());
                if (marketPlaceItemMappedEntity != null)
                {
                    this._marketPlaceItemMappedText = marketPlaceItemMappedEntity.VlkDescription;
                    RaisePropertyChanged(() => MarketPlaceItemMappedText);
                }
                var marketPlaceItemMappedToOrderLine = marketPlaceTexts.FirstOrDefault(x => x.VlkId == Common.Module.ViewModel.Data.Enumerations.MarketPlaceTextEnum.MarketplaceItemMappedToOrderLine.GetKeyValue());
                if(marketPlaceItemMappedToOrderLine != null)
                {
                    this._requisitionSummaryStepMarketPlaceItemAddedText = marketPlaceItemMappedToOrderLine.VlkDescription;
                    RaisePropertyChanged(() => RequisitionSummaryStepMarketPlaceItemAddedText);
                }
            }
        }

        /// <summary>
        /// Parameterless constructor used at design time; it fills sample data only when
        /// IsInDesignMode is true and otherwise leaves SharedData null.
        /// </summary>
        public RequisitionSummaryWizardStepViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "Summary", null, null, 4)
        {
            if (this.IsInDesignMode)
            {
                this.IsService = true;
                this.SharedData = new CreateRequisitionRequestViewModelWrapper();
                this.ExcludedOrderLine = 1;
                this.AccessoryWorkList = new SpecialisedObservableCollection<AccessoryWorkViewModel>()
                {
                    new AccessoryWorkViewModel
                    {
                        AttributeName = "Staging"
                    }
                };

                this.MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>()
                {
                    new SearchJobMapComponentResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.SearchJobMapComponentResponse
                    {
                        ComponentName = "Main Engine",
                        SerialNumber = "001545",
                        Position = "poastion 1",
                        ClassId = "Class 1",
                        Maker = "Maker 1"
                    },base.NavigationContext)
                };
                this.OrderNotes = "Test";
                this.SystemNotes = "Component Details";
                
            }
        }

        #endregion Public Contructors

        #region Overrides

        /// <summary>
        /// Runs each time the step becomes active, so every derived list and flag is rebuilt from
        /// SharedData and edits made on earlier steps show up.
        /// </summary>
        protected override void OnSelected()
        {
            // Both the mapped component list and the part list must be non-empty; deleted entries
            // are not excluded from this check.
            this.IsComponentsAndPartsAdded = this.SharedData != null && this.SharedData.MappedComponentList != null && this.SharedData.MappedComponentList.Any() && this.SharedData.PartList != null && this.SharedData.PartList.Any();
            this.IsPartsAdded = this.SharedData != null && this.SharedData.PartList != null && this.SharedData.PartList.Any();
            // The currency field has no setter, so its change notification is raised explicitly.
            this._currency = this.SharedData.CurrencyName;
            RaisePropertyChanged(() => Currency);
            // With market place suppliers, the supplier columns replace the estimated cost column;
            // without them, the supplier columns are dropped and the estimated cost column is
            // shown.
            if (this.SharedData != null && this.SharedData.MarketPlaceSuppliers != null && this.SharedData.MarketPlaceSuppliers.Any())
            {
                this._showEstimatedCostValueColumn = false;
                SetColumnList(this.SharedData.MarketPlaceSuppliers.ToList());
            }
            else
            {
                _marketPlaceSupplierColumns = null;
                _showEstimatedCostValueColumn = true;
            }
            RaisePropertyChanged(() => ShowEstimatedCostValueColumn);
            if (this.SharedData != null && this.SharedData.PartList != null)
            {
                // Example: 5 parts, one deleted, two of the remaining four with EstimatedCostValue
                // 0 gives ExcludedOrderLine 2.
                this.ExcludedOrderLine = this.SharedData.PartList.Where(x => !x.IsDeleted).Where(x => x.EstimatedCostValue == 0).Count();
                _hasBelvitoCatalogValidatedItem = base.SharedData.PartList.Any(x => !string.IsNullOrWhiteSpace(x.CatalogItemSourceId));
                RaisePropertyChanged(() => HasBelvitoCatalogValidatedItem);
            }
            if (this.AccessoryWorkList == null)
            {
                this.AccessoryWorkList = new SpecialisedObservableCollection<AccessoryWorkViewModel>();
            }
            // Cleared and refilled so only accessory work currently marked selected appears,
            // without duplicates from earlier visits to this step.
            this.AccessoryWorkList.Clear();
            if (this.SharedData.AccessoryWorkList != null)
            {
                this.AccessoryWorkList.AddRange(this.SharedData.AccessoryWorkList.Where(x => x.IsAccessoryWorkSelected == true).ToList());
            }
            if (this.MappedComponentList == null)
            {
                this.MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>();
            }
            else
            {
                this.MappedComponentList.Clear();
            }
            if (this.SharedData != null && this.SharedData.MappedComponentList != null)
            {
                // Deleted mapped components are filtered out of the displayed list but stay in the
                // shared list.
                this.MappedComponentList.AddRange(this.SharedData.MappedComponentList.Where(x => !x.IsDeleted));
            }
            RaisePropertyChanged(() => this.AccessoryWorkListSelectedCount);
            // For service orders the stored notes may hold system notes and user notes joined by
            // the four-pilcrow separator that GoNext writes; other orders put the whole text in
            // SystemNotes.
            if(!string.IsNullOrWhiteSpace(this.SharedData.OrderNotes) && IsService)
            {
                if(this.SharedData.OrderNotes.Contains("¶¶¶¶"))
                {
                    // Regex.Split treats the separator literally because it has no pattern
                    // characters, and since Contains succeeded the split gives at least two parts.
                    if(Regex.Split(this.SharedData.OrderNotes, "¶¶¶¶").Count() == 2)
                    {
                        // Example: "A¶¶¶¶B" splits into ["A","B"], giving SystemNotes "A" and
                        // OrderNotes "B".
                        this.SystemNotes = Regex.Split(this.SharedData.OrderNotes, "¶¶¶¶")[0];
                        this.OrderNotes = Regex.Split(this.SharedData.OrderNotes, "¶¶¶¶")[1];
                    }
                    else
                    {
                        // Example: "A¶¶¶¶B¶¶¶¶C" splits into three parts, giving SystemNotes "AB"
                        // and OrderNotes "C".
                        this.SystemNotes = Regex.Split(this.SharedData.OrderNotes, "¶¶¶¶")[0] + Regex.Split(this.SharedData.OrderNotes, "¶¶¶¶")[1];
                        this.OrderNotes = Regex.Split(this.SharedData.OrderNotes, "¶¶¶¶").Count() > 2 ? Regex.Split(this.SharedData.OrderNotes, "¶¶¶¶")[2] : null;
                    }
                }
                else
                {
                    // With no separator the text is treated as user notes, and SystemNotes keeps
                    // whatever value it already had.
                    this.OrderNotes = this.SharedData.OrderNotes;
                }
            }
            else
            {
                this.SystemNotes = this.SharedData.OrderNotes;
            }
            RaisePropertyChanged(() => IsServicePriorityReason);
            // The optional column list is built only once, so checkbox selections persist when the
            // user returns to this step.
            if(AdditionalColumns == null || !AdditionalColumns.Any())
            {
                GetAdditonalColumnList();
            }
        }
        
        public override void GoBack()
        {
            // Flags the shared data so other steps can tell that navigation went backwards from
            // the summary.
            this.SharedData.IsWizardStepBack = true;
        }
        
        /// <summary>
        /// Writes the notes shown on this step back into SharedData.OrderNotes before the wizard
        /// moves on.
        /// </summary>
        public override void GoNext()
        {
        if (base.SharedData.OrderType == PurchaseOrderType.Service && !string.IsNullOrWhiteSpace(base.SharedData.CompleteNote))
        {
            // Produces the "system¶¶¶¶user" form that OnSelected splits apart again, with
            // CompleteNote as the system part.
            base.SharedData.OrderNotes = base.SharedData.CompleteNote + "¶¶¶¶" + OrderNotes;
        }
        else
        {
            // Otherwise user notes take priority and SystemNotes is the fallback; when both are
            // blank, SharedData.OrderNotes is left unchanged.
            if (!string.IsNullOrWhiteSpace(this.OrderNotes))
                base.SharedData.OrderNotes = this.OrderNotes;
            else if (!string.IsNullOrWhiteSpace(this.SystemNotes))
            {
                base.SharedData.OrderNotes = this.SystemNotes;
            }
        }
        }
        
        #endregion Overrides

        #region Private Methods

        /// <summary>
        /// Opens the component detail view only when a non-blank ComponentId is present, passing
        /// the vessel id as the menu Identifier.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (base.SharedData != null && base.SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(base.SharedData.ComponentDetails.ComponentId))
            {
                var menu = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem();
                menu.Identifier = base.SharedData.VesselId;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, base.SharedData.ComponentDetails.SystemAreaId, base.SharedData.ComponentDetails.ComponentId, null, menu, null, true, false, false, null, false);
            }
        }
        
        /// <summary>
        /// Builds the optional column choices. Each Identifier must match a case label in
        /// SetSelectedColumnsNumber exactly.
        /// </summary>
        private void GetAdditonalColumnList()
        {
            var additionalColumns = new List<Lookup>
            {
                new Lookup { Description = "Drawing Position", Identifier = "Drawing Position" },
                new Lookup { Description = string.Format("Last Purchase Cost ({0})", base.SharedData.CurrencyName), Identifier = "Last Purchase Cost ({0})" },
                new Lookup { Description = "Pending Order", Identifier = "Pending Order" },
                new Lookup { Description = "Specifics", Identifier = "Specifics" },
                new Lookup { Description = "Model", Identifier = "Model" }
            };
            // Consumable orders get no Plate/Sheet No. choice, and that column is forced hidden.
            if(!IsConsumable)
            {
                additionalColumns.Add(new Lookup { Description = "Plate/Sheet No.", Identifier = "Plate/Sheet No." });
            }
            else
            {
                IsPlateSheetNumberVisible = false;
            }
            AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionalColumns.Select(x => new MultiSelectDropdownItemViewModel<Lookup> { Entity = x }).ToList());
        }
        
        /// <summary>
        /// Updates the dropdown's selected count and copies each item's IsSelected into the
        /// matching visibility flag by Identifier; an unknown identifier is ignored.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if(AdditionalColumns != null)
            {
                // Example: with "Model" and "Specifics" checked, SelectedItemCount becomes 2 and
                // only IsModelVisible and IsSpecificsVisible are true.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                foreach(var item in AdditionalColumns.ToList())
                {
                    switch (item.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            this.IsPlateSheetNumberVisible = item.IsSelected;
                            break;
                        case "Last Purchase Cost ({0})":
                            this.IsLastPurchaseCostVisible = item.IsSelected;
                            break;
                        case "Pending Order":
                            this.IsPendingOrderVisible = item.IsSelected;
                            break;
                        case "Model":
                            this.IsModelVisible = item.IsSelected;
                            break;
                        case "Specifics":
                            this.IsSpecificsVisible = item.IsSelected;
                            break;
                        case "Drawing Position":
                            this.IsDrawingPositionVisible = item.IsSelected;
                            break;
                        default: break;
                    }
                }
            }
        }
        
        private void ToggleUserNotesVisibility()
        {
            this.IsUserNotesVisible = !this.IsUserNotesVisible;
        }
        
        private void ToggleMappedComponentsVisbility()
        {
            this.IsMappedComponentVisible = !this.IsMappedComponentVisible;
        }
        
        /// <summary>
        /// Releases each owned collection, clears the catalogue list and nulls the cached commands
        /// before calling the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this._accessoryWorkList != null)
            {
                this._accessoryWorkList.Cleanup();
                this._accessoryWorkList = null;
            }
            if (this._mappedComponentList != null)
            {
                this._mappedComponentList.Cleanup();
                this._mappedComponentList = null;
            }
            if (this._catalogueIds != null)
            {
                this._catalogueIds.Clear();
                this._catalogueIds = null;
            }
            if (this._additionalColumns != null)
            {
                this._additionalColumns.Cleanup();
                this._additionalColumns = null;
            }
            if (this._marketPlaceSupplierColumns != null)
            {
                this._marketPlaceSupplierColumns.Cleanup();
                this._marketPlaceSupplierColumns = null;
            }
            this._navigateComponentDetailCommand = null;
            this._additionalColumnCheckUnchecked = null;
            this._toggleUserNotesVisibilityCommand = null;
            this._toggleMappedComponentsVisbilityCommand = null;
            this._toggleAddionalDetailsCommands = null;
            this._toggleAttachmentsCommands = null;
            base.Cleanup();
        }

        /// <summary>
        /// This and ToggleAddionalDetails set the two tabs to exclusive states rather than flipping
        /// them, so repeated calls leave the same tab selected.
        /// </summary>
        private void ToggleAttachments()
        {
            this.IsAttachmentsSelected = true;
            this.IsAdditionalDetailsSelected = false;
        }

        private void ToggleAddionalDetails()
        {
            this.IsAttachmentsSelected = false;
            this.IsAdditionalDetailsSelected = true;
        }

        /// <summary>
        /// Builds one header column per supplier, then gives every part a matching row of cost
        /// cells in the same order, so cells line up with headers by position.
        /// </summary>
        private void SetColumnList(List<BelvitoSupplierDetailViewModel> marketPlaceSuppliers)
        {
            if (marketPlaceSuppliers != null && marketPlaceSuppliers.Any())
            {
                SpecialisedObservableCollection<SupplierGenericColumn> columnList = new SpecialisedObservableCollection<SupplierGenericColumn>(this.NavigationContext);
                marketPlaceSuppliers.ForEach(supplier =>
                {
                    // Example header: supplier name "X" with currency "USD" gives "X (USD)";
                    // preferred suppliers get a highlighted header style.
                    SupplierGenericColumn supplierGenericColumn = new SupplierGenericColumn(this.NavigationContext)
                    {
                        Identifier = supplier.SupplierId,
                        SupplierId = supplier.SupplierId,
                        Header = supplier.SupplierName + " (" + supplier.SupplierCurrency + ")",
                        SupplierName = supplier.SupplierName,
                        HeaderTextWrapping = TextWrapping.Wrap,
                        HeaderCellStyle = supplier.PreferredSupplier ? "PreferredSupplierHeaderCellStyle" : null,
                        IsPreferredSupplier = supplier.PreferredSupplier,
                        HeaderGroupName = "Suppliers",
                        HeaderGroupText = base.SharedData.HasMarketPlaceSuppliers ? "MARKET PLACE SUPPLIERS" : base.SharedData.HasCatalogSuppliers ? "CATALOG SUPPLIERS" : "SUPPLIERS",
                        HeaderGroupNameWrapping = TextWrapping.Wrap,
                        FooterValue = Convert.ToString(supplier.ProductQuotes != null && supplier.ProductQuotes.Any() ? supplier.ProductQuotes.Sum(x => x.SupplierLocalSubTotal) : decimal.Zero),
                        FooterStyle = "GridViewDynamicColumnFooterStyle",
                        TextAlignment = TextAlignment.Right,
                        ContentTemplate = "SupplierCellTemplate",
                        MinWidth = 105,
                        MaxWidth = 140
                    };
                    columnList.Add(supplierGenericColumn);
                });
                // The previous column set is cleaned up before it is replaced.
                if (MarketPlaceSupplierColumns != null)
                {
                    this.MarketPlaceSupplierColumns.Cleanup();
                    this.MarketPlaceSupplierColumns = null;
                }
                this.MarketPlaceSupplierColumns = columnList;
                if (this.SharedData != null && this.SharedData.PartList != null && this.SharedData.PartList.Any() && this.MarketPlaceSupplierColumns != null)
                {
                    this.SharedData.PartList.ToList().ForEach(part =>
                    {
                        // Each part's Columns is rebuilt from scratch, so cells from an earlier
                        // supplier set never remain.
                        part.Columns = new SpecialisedObservableCollection<SupplierGenericColumn>(this.NavigationContext);
                        this.MarketPlaceSupplierColumns.ToList().ForEach(parameter =>
                        {
                            SupplierGenericColumn supplierColumn = new SupplierGenericColumn(this.NavigationContext);
                            // The supplier is found by SupplierId; with duplicate ids the first
                            // match supplies the quotes.
                            EvraTo.Framework.Common.Module.ViewModelBase.BelvitoSupplierDetailViewModel matchedSupplierOption = marketPlaceSuppliers.FirstOrDefault(supplierOption => supplierOption.SupplierId == parameter.SupplierId);
                            if (matchedSupplierOption != null && matchedSupplierOption.ProductQuotes != null && matchedSupplierOption.ProductQuotes.Any())
                            {
                                // A quote matches the part by vessel inventory id or by catalogue
                                // item id, each used only when the part's id is non-blank.
                                EvraTo.Framework.Common.Module.ViewModelBase.BelvitoProductSupplierQuoteViewModel matchedSupplierQuote =
                                    matchedSupplierOption.ProductQuotes.FirstOrDefault(supplierQuote => (!string.IsNullOrWhiteSpace(part.VesselInventoryId) && supplierQuote.VivId == part.VesselInventoryId) || (!string.IsNullOrWhiteSpace(part.CatalogueItemId) && supplierQuote.CatalogItemId == part.CatalogueItemId));
                                if (matchedSupplierQuote != null)
                                {
                                    supplierColumn.SupplierCost = matchedSupplierQuote.SupplierLocalSubTotal;
                                }
                            }
                            // A cell is added even when no quote matches, keeping its default
                            // SupplierCost, so every part row has as many cells as there are
                            // header columns.
                            part.Columns.Add(supplierColumn);
                        });
                    });
                }
            }
        }

        #endregion Private Methods
    }
}

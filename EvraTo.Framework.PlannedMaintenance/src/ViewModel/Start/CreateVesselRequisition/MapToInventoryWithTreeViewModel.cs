/*
 * Drives a navigation page where the user picks a vessel inventory item and maps a catalogue item
 * onto it. RefreshAsync reads the order-line parameters, builds a paged spares list for the vessel
 * and component, and pre-fills its spare-part request from the catalogue details. It then asks the
 * vessel service whether the vessel uses the component-hierarchy tree and builds a tree whose
 * single root node is named after the vessel. Selecting a node loads its children and the spares
 * for that node. On the first load with a component id, the code fetches that component's
 * hierarchy and walks down the tree, pruning sibling branches, to preselect the component's node.
 * The map command checks units of measure, sends the pairing to the purchasing service, broadcasts
 * the result to the opening view and closes the page.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Map to Inventory With Tree View Model
    /// </summary>
    public class MapToInventoryWithTreeViewModel : BaseNavigationViewModel
    {
        #region FIELDS
        /// <summary>
        /// Kept so MapInventory can reread vessel, component and catalogue details later; null when
        /// RefreshAsync received a parameter of another type.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Data.OrderLineParameters _parameter;
        /// <summary>
        /// Messenger token under which the mapped result is sent, so only the view that opened this
        /// page receives it.
        /// </summary>
        private string _parentId = null;
        private string _vesselId = null;
        /// <summary>
        /// Sent as GetBelvitoCategory when GetChildComponents loads a selected node's children;
        /// RefreshComponentTree sends true regardless of this flag.
        /// </summary>
        private bool _isBelvitoCatalogueAvailable = false;

       
        /// <summary>
        /// Filled from the vessel attribute lookup; stays false when the attribute is missing, has
        /// no bit value or the lookup is cancelled.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;
        /// <summary>
        /// Name of the root node; GetChildComponents also compares the selected node's Name with it
        /// to tell the root apart and clear the spares list there.
        /// </summary>
        private string _vesselName = null;
        /// <summary>
        /// Component to locate in the tree; when empty or whitespace no automatic location takes
        /// place.
        /// </summary>
        private string _componentId = null;
        /// <summary>
        /// Set to false after a successful locate so later node selections don't repeat the
        /// hierarchy walk.
        /// </summary>
        private bool _locateComponent = true;
        /// <summary>
        /// Hierarchy entries for _componentId, ordered by descending Index, which is the order
        /// TraverseThroughComponentAreaList steps through them.
        /// </summary>
        List<ComponentHierarchyResponse> _componentHierarchy = null;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent = null;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent = null;
        private bool _isSystemAreaTreeOpen = true;
        private SparesDetailsScrollCollection _inventoryList = null;
        private VesselInventoryRequestViewModel _searchRequest = null;
        private CatalogueDetailsResponseViewModel _catalogueDetails;
        private RelayCommand _mapInventoryCommand;

        /// <summary>
        /// Gets or sets the CategoryComponent property value.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return this._categoryComponent; }
            set { this.Set(() => this.CategoryComponent, ref this._categoryComponent, value); }
        }

        /// <summary>
        /// Gets or sets the SelectedCategoryComponent property value.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return this._selectedCategoryComponent;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the node
                // that is already selected does not reload its children.
                if (this.Set(() => this.SelectedCategoryComponent, ref this._selectedCategoryComponent, value))
                {
                    this.OnSelectedCategoryComponentChanged();
                }
            }
        }
        public bool IsSystemAreaTreeOpen
        {
            get { return this._isSystemAreaTreeOpen; }
            set { this.Set(() => this.IsSystemAreaTreeOpen, ref this._isSystemAreaTreeOpen, value); }
        }

        /// <summary>
        /// Gets or sets the InventoryList property value.
        /// </summary>
        public SparesDetailsScrollCollection InventoryList
        {
            get { return this._inventoryList; }
            set { this.Set(() => this.InventoryList, ref this._inventoryList, value); }
        }

        /// <summary>
        /// Changes to any of its properties only re-evaluate the map command, through
        /// OnPropertyChanged.
        /// </summary>
        public VesselInventoryRequestViewModel SearchRequest
        {
            get { return this._searchRequest; }
            set { this.Set(() => this.SearchRequest, ref this._searchRequest, value); }
        }

        /// <summary>
        /// Gets or sets the CatalogueDetails property value.
        /// </summary>
        public CatalogueDetailsResponseViewModel CatalogueDetails
        {
            get { return this._catalogueDetails; }
            set { this.Set(() => this.CatalogueDetails, ref this._catalogueDetails, value); }
        }

        /// <summary>
        /// Gets the MapInventoryCommand property value.
        /// </summary>
        public RelayCommand MapInventoryCommand
        {           
            get
            {
                // Created lazily on first access; CanMapInventory is queried again each time
                // RaiseCommandChanges calls RaiseCanExecuteChanged.
                return _mapInventoryCommand ?? (_mapInventoryCommand = new RelayCommand(() => this.MapInventory(), () => this.CanMapInventory()));
            }
        }
        #endregion

        #region CONSTRUCTOR 

        /// <summary>
        /// Initializes a new instance of the <see cref="MapToInventoryWithTreeViewModel" /> class.
        /// </summary>
        public MapToInventoryWithTreeViewModel() : base("Map to Inventory", "Map to Inventory", new ResourceIcon()) { }

        #endregion

        #region INITIALISE        

        /// <summary>
        /// Intialise the Page
        /// </summary>
        protected override void Initialise()
        {
            // The subscription made here is removed in Cleanup.
            this.SearchRequest = new VesselInventoryRequestViewModel(base.NavigationContext, false);            
            this.SearchRequest.PropertyChanged += this.OnPropertyChanged;            
        }

        #endregion

        #region REFRESH

        /// <summary>
        /// Refresh the View
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <returns>Refresh Task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // The as cast yields null for any other parameter type, and the refresh then does
            // nothing.
            this._parameter = parameter as EvraTo.Framework.Common.Module.ViewModel.Data.OrderLineParameters;

            if (this._parameter != null)
            {
                this._parentId = this._parameter.MapToInventoryViewId;
                this._vesselName = this._parameter.VesselName;
                this._componentId = this._parameter.ComponentId;
                this._isBelvitoCatalogueAvailable = this._parameter.IsBelvitoCatalogAvailable;

                // Both ids are required; without them no spares list is built and no tree is
                // loaded, so InventoryList stays null and CanMapInventory stays false.
                if (!String.IsNullOrWhiteSpace(this._parameter.VesselId) && !String.IsNullOrWhiteSpace(this._parameter.ComponentId))
                {
                    this._vesselId = this._parameter.VesselId;
                    // OnSpareSelected is passed as the list's selection callback, and AutoPage is
                    // switched on for the list.
                    this.InventoryList = new SparesDetailsScrollCollection(base.NavigationContext, this.OnSpareSelected)
                    {
                        AutoPage = true,
                    };
                    this.InventoryList.VesselId = this._parameter.VesselId;
                    this.InventoryList.ComponentId = this._parameter.ComponentId;
                    // After each list refresh OnRefreshComplete selects the first item.
                    this.InventoryList.OnRefreshComplete = this.OnRefreshComplete;
                    this.InventoryList.SelectedItemChanged += this.OnInventoryListSelectedItemChanged;

                    this.CatalogueDetails = this._parameter.CatalogueDetails;
                    // Copies the catalogue item's part name, maker reference, drawing position and
                    // plate sheet number into the list's spare-part request before any data is
                    // loaded.
                    if (this._parameter.CatalogueDetails != null && this.InventoryList.SparePartRequest != null)
                    {
                        this.InventoryList.SparePartRequest.PartName = this._parameter.CatalogueDetails.PartName;
                        this.InventoryList.SparePartRequest.MakerReferenceNumber = this._parameter.CatalogueDetails.MakerReferenceNumber;
                        this.InventoryList.SparePartRequest.DrawingPosition = this._parameter.CatalogueDetails.DrawingPosition;
                        this.InventoryList.SparePartRequest.PlateSheetNumber = this._parameter.CatalogueDetails.PlateSheetNumber;
                    }

                    await GetData();
                }
            }
        }

        /// <summary>
        /// Raise all Commands on busy
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The field is null until the command getter has run once, and there is nothing to
            // notify before then.
            if (this._mapInventoryCommand != null)
            {
                this._mapInventoryCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// On Property Changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {            
            this.RaiseCommandChanges();
        }

        private void OnInventoryListSelectedItemChanged(object sender, EventArgs e)
        {
            this.RaiseCommandChanges();
        }

        private void OnSpareSelected()
        {
            this.RaiseCommandChanges();
        }

        private void OnRefreshComplete()
        {
            if (this.InventoryList != null)
            {
                // An empty list gives null here, which leaves the map command disabled.
                this.InventoryList.SelectedItem = this.InventoryList.FirstOrDefault();
            }
        }

        private async Task GetData()
        {
            //Release the previous Cancellation token
            this.ReleaseCurrentCancelationToken();
            //Set the new cancellation token
            CancellationToken token = this.CreateCurrentCancelationToken();

            // The token created just above is handed only to the vessel attribute lookup.
            await CheckNewSysteamAreaComponentTreeApplicable(token);
        }

        private async Task CheckNewSysteamAreaComponentTreeApplicable(CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // released on success, cancellation or error.
            this.AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(this._vesselId))
                {
                    // Asks only for the UseTreeWithComponentHierarchy attribute; with a blank
                    // vessel id no call is made and the list stays null.
                    vesselSpecificAttribute = (await base.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new
                        GetVesselSpecificAttributesRequest
                    {
                        VesselId = this._vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.UseTreeWithComponentHierarchy }
                    }, token));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Entries are matched by lookup code through EnumsHelper.GetKeyValue; a matching entry
            // with ValueBit true switches the hierarchy tree on, while a null list, no match or a
            // null ValueBit all give false.
            if (vesselSpecificAttribute != null && (vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy))))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute
                    .FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    this._useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    this._useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                this._useTreeWithComponentHierarchy = false;
            }

            // The tree is built only after the flag is known, because the child loads started by
            // selecting the root read it.
            this.SetSystemAreaTree();            
        }

        private void SetSystemAreaTree()
        {            
            // Root node built locally with only the vessel name and marked IsRootNode; it is not a
            // component view and needs no final system area check.
            ComponentCategoryTreeResponseViewModel rootNode = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
            {
                Name = this._vesselName
            }, base.NavigationContext, new ComponentCategoryTreeParameters() { IsComponentView = false, IsFinalSystemAreaCheckRequired = false }, false)
            {
                IsRootNode = true
            };

            if (this.CategoryComponent == null)
            {
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(base.NavigationContext);
            }
            // CleanupItems runs before Clear so the old nodes are cleaned up while they are still
            // in the collection.
            this.CategoryComponent.CleanupItems();
            this.CategoryComponent.Clear();
            this.CategoryComponent.Add(rootNode);
            // Assigning the new root through the property raises
            // OnSelectedCategoryComponentChanged, which loads the root's children and, on first
            // load, starts locating the component.
            this.SelectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
        }        

        /// <summary>
        /// Gets the child component to refresh the inventories
        /// </summary>
        private void OnSelectedCategoryComponentChanged()
        {
            // The task is not awaited, so the command is re-evaluated at once and again when
            // GetChildComponents finishes.
            Task childComponentsTask = this.GetChildComponents();
            this.RaiseCommandChanges();
        }

        private async Task GetChildComponents()
        {
            // A null selection only re-evaluates the command; no children or spares are loaded.
            if (this._selectedCategoryComponent == null)
            {
                this.RaiseCommandChanges();
                return;
            }

            SystemAreaTreeSearchRequest systemAreaSearchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = this._vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy,
                GetBelvitoCategory = this._isBelvitoCatalogueAvailable
            };

            if (systemAreaSearchRequest != null)
            {
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = base.GetCurrentCancellationToken();

                try
                {
                    // Loads the selected node's children using the vessel's hierarchy flag and the
                    // catalogue flag from the parameters.
                    await Task.WhenAll(new List<Task>() { this.SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(systemAreaSearchRequest, token) });
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            // Runs only while _locateComponent is still true and a component id was supplied, so
            // the walk happens at most once after a successful locate.
            if (!String.IsNullOrWhiteSpace(this._componentId) && this._locateComponent)
            {
                await LocateComponentAsync();
            }            

            // After a locate the selection is the located node, so its spares are loaded; the root
            // is recognised by its name matching the vessel name and clears the list, while any
            // other node filters the list by system area, category and component id before
            // refreshing it.
            if (SelectedCategoryComponent != null && !this.SelectedCategoryComponent.Name.Equals(_vesselName))
            {
                if (this.SelectedCategoryComponent != null)
                {
                    this.InventoryList.RefreshSparesDetails(this.SelectedCategoryComponent.SyaId, SelectedCategoryComponent.CategoryId, SelectedCategoryComponent.ComponentId);
                }
                await this.InventoryList.RefreshAsync();
                
            }
            else if (this.InventoryList != null)
            {
                this.InventoryList.Clear();
            }

            this.RaiseCommandChanges();
        }

        private async Task LocateComponentAsync()
        {
            // The hierarchy must be fetched first because the traversal reads _componentHierarchy.
            await this.GetSelectedComponentPathList();
            await this.TraverseThroughComponentAreaList();
        }

        private async Task GetSelectedComponentPathList()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                componentHierarchy = await base.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                {
                    VesselId = this._vesselId,
                    ComponentId = this._componentId,
                    SystemAreaId = null
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // An empty or cancelled result leaves _componentHierarchy as it was, null on first
            // use, so the traversal returns without changing the tree.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                this._componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }

        private async Task TraverseThroughComponentAreaList()
        {
            if (this._componentHierarchy == null || !this._componentHierarchy.Any())
                return;

            // Only the first PgrId entry found among the children prunes its siblings; later
            // category steps just move down.
            bool topPgrFound = false;

            // The walk starts at the root and assigns the field directly, so the setter does not
            // start a child load for each step.
            this._selectedCategoryComponent = this.CategoryComponent.FirstOrDefault();

            foreach (var item in this._componentHierarchy)
            {
                // SelectedCategoryComponent returns the field, so each pass loads the children of
                // the node reached so far before matching the next entry.
                await RefreshComponentTree();

                if (item == null)
                {
                    // A null entry ends the walk early, without the final refresh and without
                    // clearing _locateComponent.
                    return;
                }

                // A top system area entry without a PgrId keeps only the matching branch; for
                // example, root children A, B and C with TopSystemAreaId B leave only B, which
                // becomes the current node.
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    IEnumerable<ComponentCategoryTreeResponseViewModel> nodesToBeRemoved = this._selectedCategoryComponent.ChildCategoryComponent.Where(x => x.SyaId != item.TopSystemAreaId);
                    if (nodesToBeRemoved != null && nodesToBeRemoved.Any())
                    {
                        this._selectedCategoryComponent.ChildCategoryComponent.RemoveRange(nodesToBeRemoved);
                    }
                        
                    this._selectedCategoryComponent =
                    this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    if (this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        this._selectedCategoryComponent =
                            this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if (!String.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    // A category entry moves to the child whose CategoryId equals PgrId, pruning
                    // the other children only on the first such match.
                    if (!string.IsNullOrWhiteSpace(item.PgrId)  && this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        if (!topPgrFound)
                        {
                            IEnumerable<ComponentCategoryTreeResponseViewModel> nodesToBeRemoved = this._selectedCategoryComponent.ChildCategoryComponent.Where(x => x.CategoryId != item.PgrId);
                            if (nodesToBeRemoved != null && nodesToBeRemoved.Any())
                            {
                                this._selectedCategoryComponent.ChildCategoryComponent.RemoveRange(nodesToBeRemoved);
                            }
                        }
                        topPgrFound = true;
                        this._selectedCategoryComponent =
                            this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        this._selectedCategoryComponent =
                            this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }

            // The final refresh loads the located node's children, and RaisePropertyChanged tells
            // the view about the new selection without running the setter again.
            if (this._selectedCategoryComponent != null)
            {
                await RefreshComponentTree();

                this._locateComponent = false;
                this.RaisePropertyChanged(() => SelectedCategoryComponent);
            }            
        }

        private async Task RefreshComponentTree()
        {
            this.AddIsBusy();

            // Same request as in GetChildComponents except that GetBelvitoCategory is always true.
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = this._vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy,
                GetBelvitoCategory = true
            };

            try
            {
                // Uses the base class's current token; cancellation is swallowed and the node
                // keeps whatever children it already had.
                await this.SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, base.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Determines whether this instance [can map inventory].
        /// </summary>
        /// <returns></returns>
        private bool CanMapInventory()
        {
            // Enabled only when an item is selected and that item has no catalogue item id yet.
            return this.InventoryList != null && this.InventoryList.SelectedItem != null && String.IsNullOrWhiteSpace(this.InventoryList.SelectedItem.CatalogueItemId);
        }

        /// <summary>
        /// Maps the inventory.
        /// </summary>
        private void MapInventory()
        {
            // Checks the command rule again and also requires the ids and the catalogue details,
            // which CanMapInventory does not test.
            if (this.CanMapInventory() && this._parameter != null && !String.IsNullOrWhiteSpace(this._parameter.VesselId) && !String.IsNullOrWhiteSpace(this._parameter.ComponentId) && this._parameter.CatalogueDetails != null)
            {
                // Units are compared after upper-casing both, so "pcs" and "PCS" match, while
                // "PCS" against "KG" shows the alert and nothing is sent.
                if (this._parameter.CatalogueDetails.UnitOfMeasurement.ToUpper() != this.InventoryList.SelectedItem.MeasurementUnit.ToUpper())
                {
                    base.VMService.DialogService.Alert("You cannot map this catalogue item to the selected inventory item because the unit of measures are different for both.");
                }
                else
                {                
                    this.ReleaseCurrentCancelationToken();
                    CancellationToken token = this.CreateCurrentCancelationToken();
                    // Not awaited; a single-element list pairs the selected inventory item's name,
                    // maker reference, drawing position and plate sheet with the catalogue item's,
                    // and the catalogue unit of measure goes into CatalogueMeasurementUnitId.
                    Task mapTask = MapCatalogueItemAndInventoryAsync(this._parameter.VesselId, this._parameter.ComponentId, new List<ValidateCatalogueResponse>() { 
                        new ValidateCatalogueResponse() { 
                            VivId = this.InventoryList.SelectedItem.VivId,
                            ComponentName = this._parameter.ComponentName,
                            PtrId = this._parameter.ComponentId,
                            DrawingPosition = this.InventoryList.SelectedItem.DrawingPosition,
                            MakerReference = this.InventoryList.SelectedItem.MakerReferenceNumber,
                            VivName = this.InventoryList.SelectedItem.VesselInventoryName,
                            PlateSheetNumber = this.InventoryList.SelectedItem.PlateSheetNumber,
                            CatalogueDrawingPosition = this._parameter.CatalogueDetails.DrawingPosition,
                            CatalogueMakerReference = this._parameter.CatalogueDetails.MakerReferenceNumber,
                            CatalogueItemName = this._parameter.CatalogueDetails.PartName,                            
                            CataloguePlateSheetNumber = this._parameter.CatalogueDetails.PlateSheetNumber,
                            CatalogueItemId = this._parameter.CatalogueDetails.CidId,
                            CatalogueMeasurementUnitId = this._parameter.CatalogueDetails.UnitOfMeasurement

                        }}, token);
                }
            }
        }

        /// <summary>
        /// Maps the catalogue item and inventory asynchronous.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="componentId">The component identifier.</param>
        /// <param name="parts">The parts.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task MapCatalogueItemAndInventoryAsync(string vesselId, string componentId, List<ValidateCatalogueResponse> parts, CancellationToken token)
        {
            // Stays null when the call is cancelled, which leads to the error alert below.
            DataServices.Shared.Contracts.UpdateResponse<List<ValidateCatalogueResponse>> response = null;

            this.AddIsBusy();

            try
            {
                response = await base.VMService.DataService.PurchasingDataserviceAPI.MapCatalogueItemAndInventory(new MapCatalogueItemAndInventoryRequest()
                {
                    VesselId = vesselId,
                    ComponentId = componentId,
                    Request = parts
                },
                    token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                // Sent through the MVVM Light messenger with _parentId as the token, so only
                // recipients registered with that token get the first mapped entry.
                Messenger.Default.Send(response.Result.FirstOrDefault(), this._parentId);
                base.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Inventory Mapped Successfully.");
                
                // The page closes only on success; after an error it stays open and the user can
                // try again.
                this.CloseAfterSave();
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Error occured while mapping inventory.");
            }
        }

        #endregion

        #region DISPOSE     
        
        public override void Cleanup()
        {
            // Handlers are detached before the list is cleaned up and released.
            if (this._inventoryList != null)
            {
                this._inventoryList.OnRefreshComplete -= this.OnRefreshComplete;
                this._inventoryList.SelectedItemChanged -= OnInventoryListSelectedItemChanged;
                this._inventoryList.Cleanup();
                this._inventoryList = null;
            }

            if (this._searchRequest != null)
            {
                // Removes the subscription made in Initialise before the request is cleaned up.
                this._searchRequest.PropertyChanged -= this.OnPropertyChanged;
                this._searchRequest.Cleanup();
                this._searchRequest = null;
            }

            // Dropping the command means a later access to MapInventoryCommand would build a new
            // one.
            this._mapInventoryCommand = null;
            base.Cleanup();
            base.Cleanup();
        }
        #endregion
    }
}

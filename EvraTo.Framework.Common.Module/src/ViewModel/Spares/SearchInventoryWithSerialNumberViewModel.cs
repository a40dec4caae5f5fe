/*
 * Lets a user search and pick vessel spares, first by component and system area, then across the
 * whole vessel, and pass the picked parts back to the caller. RefreshAsync runs the load in order:
 * it reads the navigation parameter, creates the part list once, fetches spare counts for the
 * given component, appends two fixed nodes and selects a default node. Selecting a node either
 * sets filters on PartList and refreshes it, or opens the hierarchy explorer. The explorer's
 * chosen component comes back through Messenger on a token built from this instance's ID, which
 * starts a second spare-count request that fills in the explorer node. Adding a new spare sends
 * the chosen parts that the caller does not already have to the parent on the _parentId token,
 * runs the popup callback and closes; Cleanup unregisters the token and releases both collections.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.Spares
{
    public class SearchInventoryWithSerialNumberViewModel : BaseNavigationViewModel
    {
        #region properties

        /// <summary>
        /// False only when the popup origin is LubeOil. It is copied into each loaded node and into
        /// the explorer node so that those nodes hide spare counts in that case.
        /// </summary>
        private bool _showNoOfSpares;
        private VesselModules _popupOrigin;
        private string _vesselId;
        private string _vesselName;
        private string _parentId;
        private string _componentId;
        private string _componentName;
        /// <summary>
        /// Parts the caller already holds. OpenAddNewSpareView uses them to drop duplicates,
        /// matched on VesselInventoryId and PilId. This is null when SparesList is not a List of
        /// this type.
        /// </summary>
        private List<SearchPartResponseViewModel> _addedParts;
        private string _sourceId;
        private string _sourceTypeId;
        private PMSNavigationParameter _navigationParameter;
        /// <summary>
        /// PtrId of the last component received from the explorer, so the same component arriving
        /// twice is not reloaded. It is reset to null when the explorer node is selected again.
        /// </summary>
        private string _previousComponentId;
        /// <summary>
        /// When true, the vessel part search node becomes the default selection and the parameter's
        /// part name is prefilled.
        /// </summary>
        private bool _isFromLubeOilSetup;
        /// <summary>
        /// Default header, restored whenever the explorer node is selected.
        /// </summary>
        private string _partListHeader = "Spares";

        /// <summary>
        /// Created once in InitialiseSpareListCollection and kept across refreshes. The node
        /// selection handlers change its filter properties.
        /// </summary>
        private SearchInventoryWithSerialNumberScrollCollection _partList;
        public SearchInventoryWithSerialNumberScrollCollection PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        /// <summary>
        /// Callback taken from the navigation parameter and invoked by OpenAddNewSpareView. It may
        /// be null, and the call is skipped in that case.
        /// </summary>
        public Action<OrderLineParameters> OpenAddNewSparePopupAction;

        /// <summary>
        /// Nodes returned by the server, followed by the two fixed nodes. The collection is rebuilt
        /// on every refresh.
        /// </summary>
        private SpecialisedObservableCollection<HierarchyComponentSpareCountResponseViewModel> _hierarchyComponentDetail;

        /// <summary>
        /// hierarchy nodes
        /// </summary>
        public SpecialisedObservableCollection<HierarchyComponentSpareCountResponseViewModel> HierarchyComponentDetail
        {
            get
            {
                return _hierarchyComponentDetail;
            }
            set
            {
                Set(() => HierarchyComponentDetail, ref _hierarchyComponentDetail, value);
            }
        }

        /// <summary>
        /// selected components from hierarchy explorer
        /// </summary>
        private HierarchyExplorerMappingDetailViewModel _selectedComponent;
        public HierarchyExplorerMappingDetailViewModel SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }
            set
            {
                Set(() => SelectedComponent, ref _selectedComponent, value);
            }
        }

        /// <summary>
        /// part list header
        /// </summary>
        public string PartListHeader
        {
            get
            {
                return _partListHeader;
            }

            set
            {
                Set(() => PartListHeader, ref _partListHeader, value);
            }
        }
        #endregion

        #region relay commands

        /// <summary>
        /// Navigate Hierarchy Explorer.
        /// </summary>
        private RelayCommand<HierarchyComponentSpareCountResponseViewModel> _navigateHierarchyExplorerCommand;
        public RelayCommand<HierarchyComponentSpareCountResponseViewModel> NavigateHierarchyExplorerCommand
        {
            get
            {
                // Created on first access and set to null again in Cleanup.
                return _navigateHierarchyExplorerCommand ?? (_navigateHierarchyExplorerCommand = new RelayCommand<HierarchyComponentSpareCountResponseViewModel>(NavigateToHierarchyExplorer));
            }
        }

        /// <summary>
        /// Add New Spare Command
        /// </summary>
        private RelayCommand _addNewSpareCommand;
        public RelayCommand AddNewSpareCommand
        {
            get
            {
                // The command can run only while the security key lookup in CanAddNewSpareView
                // grants permission.
                return _addNewSpareCommand ?? (_addNewSpareCommand = new RelayCommand(OpenAddNewSpareView, CanAddNewSpareView));
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        public SearchInventoryWithSerialNumberViewModel()
            : base("Search Spares", "Search Spares", null)
        {
            // The token joins this instance's ID with the component selection description.
            // NavigateToHierarchyExplorer passes the same ID as navigationContextId, so only
            // selections made for this instance reach RecieveObject.
            Messenger.Default.Register<object>(this, this.ID + HierarchySelection.Component.GetDescription(), RecieveObject);
        }

        #endregion

        #region base overrides

        /// <summary>
        /// Refreshes the property. 
        /// Make sure to extract the navigation parameter first.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Task.</returns>
        public async override Task RefreshAsync(object parameter)
        {
            // Order matters. Parameters must be read before the part list is built (it takes
            // _navigationParameter) and before the request (it uses _componentId, _vesselId and
            // _popupOrigin). The fixed nodes need the collection to exist, and the default
            // selection comes last so that the change handler is attached and PartList exists.
            ExtractParameters(parameter);
            InitialiseSpareListCollection();
            await GetHierarchyComponentSpareCountDetail();
            AddSystemAreaAndVesselPartNodes();
            SelectHierarchyComponentDetailItem();
        }

        /// <summary>
        /// Extract the view parameters.
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            // The as-cast gives null for any other type, and then every field keeps its earlier
            // value.
            _navigationParameter = parameter as PMSNavigationParameter;
            if (_navigationParameter != null)
            {
                _vesselId = _navigationParameter.VesselId;
                _vesselName = _navigationParameter.VesselName;
                _parentId = _navigationParameter.ParentId;
                _componentId = _navigationParameter.ComponentId;
                _componentName = _navigationParameter.ComponentName;
                _sourceId = _navigationParameter.SourceId;
                _sourceTypeId = _navigationParameter.SourceTypeId;
                _addedParts = (_navigationParameter.SparesList as List<SearchPartResponseViewModel>);
                OpenAddNewSparePopupAction = _navigationParameter.OpenAddNewSparePopupAction;
                _popupOrigin = _navigationParameter.PopupOrigin;
                _isFromLubeOilSetup = _navigationParameter.IsFromLubeOilSetup;
                // Example: PopupOrigin LubeOil gives false, and any other origin gives true.
                _showNoOfSpares = _popupOrigin != VesselModules.LubeOil;
            }
        }

        private void InitialiseSpareListCollection()
        {
            // Only the first refresh creates the list. Later refreshes reuse it along with its
            // single OnPartAdded subscription.
            if (PartList == null)
            {
                // ComponentId starts as null, so the list has no component filter until a node is
                // selected.
                PartList = new SearchInventoryWithSerialNumberScrollCollection(NavigationContext, _navigationParameter) { ComponentId = null };
                PartList.OnPartAdded += ClosePopUp;
            }
        }

        /// <summary>
        /// Raised by the part list when a part is added. The view closes only if CanClose allows
        /// it.
        /// </summary>
        private void ClosePopUp()
        {
            if (CanClose())
            {
                CloseAfterSave();
            }
        }

        private async Task GetHierarchyComponentSpareCountDetail()
        {
            AddIsBusy();
            // The previous token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountRequest request = GetHierarchyComponentSpareCountRequest(false, _componentId);
            List<EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountResponse> response = null;
            try
            {
                // Without a component id no call is made, the response stays null and an empty
                // collection is built below.
                if (request != null && !string.IsNullOrWhiteSpace(request.ComponentId))
                {
                    response = await VMService.DataService.VesselPMSService.GetHierarchyComponentSpareCount(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The finally block keeps RemoveIsBusy paired with AddIsBusy even when the call
                // throws. A cancelled request is swallowed, so the response stays null; other
                // exceptions still propagate after this block.
                RemoveIsBusy();
            }

            // A non-empty response is wrapped node by node with ShowNoOfSpares applied. Otherwise
            // an empty collection is created, so the following steps always have a collection to
            // work on.
            if (response != null && response.Any())
            {
                HierarchyComponentDetail = new SpecialisedObservableCollection<HierarchyComponentSpareCountResponseViewModel>(NavigationContext, response.Select(x => new HierarchyComponentSpareCountResponseViewModel(x, NavigationContext) { ShowNoOfSpares = _showNoOfSpares}));
            }
            else
            {
                HierarchyComponentDetail = new SpecialisedObservableCollection<HierarchyComponentSpareCountResponseViewModel>(NavigationContext);
            }
            // The handler is attached to the new collection each time, because the previous
            // collection has just been replaced.
            HierarchyComponentDetail.OnSelectedItemChanged += HierarchyComponentItemSelectionChanged;
        }

        /// <summary>
        /// add system area, hierarchy explorer nodes, vessel part search node
        /// </summary>
        private void AddSystemAreaAndVesselPartNodes()
        {
            // GetHierarchyComponentSpareCountDetail assigns a collection unless it throws.
            if (_hierarchyComponentDetail != null)
            {
                // Explorer node: selecting it opens the hierarchy explorer. SetComponentDetails
                // later replaces its name, id and count with the picked component.
                HierarchyComponentDetail.Add(new HierarchyComponentSpareCountResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountResponse { HeaderText = "Search In Vessel System Area", DisplayName = "Select Component" }, NavigationContext) { IsHierarchyExplorerVisible = true, ShowNoOfSpares = _showNoOfSpares});
                // Vessel-wide search node. ShowNoOfSpares is not set on this node.
                HierarchyComponentDetail.Add(new HierarchyComponentSpareCountResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountResponse { HeaderText = "Vessel Part Search", DisplayName = "Click Here To Search Parts Across Vessel" }, NavigationContext) { IsVesselPartSearch = true });

            }
        }

        /// <summary>
        /// Selects the default component on load
        /// </summary>
        private void SelectHierarchyComponentDetailItem()
        {
            if(HierarchyComponentDetail != null && HierarchyComponentDetail.Any())
            {
                // Lube oil setup selects the vessel search node. Any other origin selects the node
                // whose SortOrder is 1, or null if there is none.
                if (_isFromLubeOilSetup)
                {
                    HierarchyComponentDetail.SelectedItem = HierarchyComponentDetail.Where(x => x.IsVesselPartSearch).FirstOrDefault();   
                    if(PartList != null)
                    {
                        // PartName is assigned after the selection because
                        // SetSearchVesselPartProperties, which handles the vessel search node,
                        // sets PartName to null.
                        PartList.PartName = _navigationParameter?.PartName;
                        PartList.Refresh();
                    }
                }
                else
                {
                    HierarchyComponentDetail.SelectedItem = HierarchyComponentDetail.Where(x => x.SortOrder == 1).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// get Hierarchy Component request model
        /// </summary>
        /// <param name="isComponentFromHierarchy"></param>
        /// <param name="ptrId"></param>
        /// <returns></returns>
        private EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountRequest GetHierarchyComponentSpareCountRequest(bool isComponentFromHierarchy, string ptrId)
        {
            // IsComponentFromHierarchy is false for the initial load and true for a component
            // picked in the explorer. ModuleId comes from the popup origin's key value.
            return new EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountRequest()
            {
                ComponentId = ptrId,
                VesselId = _vesselId,
                IsComponentFromHierarchy = isComponentFromHierarchy,
                ModuleId = _popupOrigin.GetKeyValue()
            };
        }

        /// <summary>
        /// hierarchy component item selection changed
        /// </summary>
        /// <param name="selectedItem"></param>
        private void HierarchyComponentItemSelectionChanged(HierarchyComponentSpareCountResponseViewModel selectedItem)
        {
            // A null selection is ignored. Otherwise the list is cleared first so that results for
            // the old node do not remain.
            if (selectedItem != null)
            {
                if (PartList != null)
                {
                    PartList.Clear();
                }
                // There are three cases. An ordinary node filters by its PgrId and ComponentId and
                // refreshes. The vessel search node clears all filters. The explorer node resets
                // itself and opens the explorer.
                if (!selectedItem.IsHierarchyExplorerVisible && !selectedItem.IsVesselPartSearch)
                {
                    // Example: DisplayName "Main Engine" gives "Main Engine Spares with Location
                    // Details".
                    PartListHeader = selectedItem.DisplayName + " Spares with Location Details" ;
                    SetInputParameterForPartListSearch(selectedItem.PgrId, selectedItem.ComponentId);
                }
                else if (selectedItem.IsVesselPartSearch)
                {
                    PartListHeader = "Spares with Location Details";
                    // The filters are cleared here, but no Refresh is called on this path.
                    SetSearchVesselPartProperties();
                }
                else
                {
                    selectedItem.DisplayName = "Select Component";
                    selectedItem.NumberOfSpares = null;
                    PartListHeader = "Spares";
                    // Forgetting the previous id means that picking the same component again in
                    // the explorer still triggers a reload.
                    _previousComponentId = null;
                    if (SelectedComponent != null)
                    {
                        SelectedComponent.Cleanup();
                        SelectedComponent = null;
                    }
                    NavigateToHierarchyExplorer(selectedItem);
                }
            }
        }

        /// <summary>
        /// set search vessel part properties in part list
        /// </summary>
        private void SetSearchVesselPartProperties()
        {
            // Every filter is reset to null, including the selected location item, so the
            // vessel-wide search starts without filters.
            if (PartList != null)
            {
                PartList.TopSystemAreaId = null;
                PartList.SystemAreaId = null;
                PartList.ComponentId = null;
                PartList.MakerReference = null;
                PartList.DrawingPosition = null;
                PartList.PartName = null;
                if (PartList.LocationLookup != null)
                {
                    PartList.LocationLookup.SelectedItem = null;
                }
                PartList.LocationId = null;
                PartList.PlateSheetNo = null;
            }
        }

        /// <summary>
        /// set input parameter for Part List Search
        /// </summary>
        /// <param name="pgrId"></param>
        /// <param name="componentId"></param>
        private void SetInputParameterForPartListSearch(string pgrId, string componentId)
        {
            if (PartList != null)
            {
                // Both filters are set before Refresh so that the search uses the pair together.
                // Component picks pass null for pgrId.
                PartList.SystemAreaId = pgrId;
                PartList.ComponentId = componentId;
                PartList.Refresh();
            }
        }

        /// <summary>
        /// recieves object
        /// </summary>
        /// <param name="recievedObject"></param>
        private void RecieveObject(object recievedObject)
        {
            // Objects of any other type are ignored.
            if (recievedObject is HierarchyExplorerMappingDetailViewModel)
            {
                AddNewComponent(recievedObject as HierarchyExplorerMappingDetailViewModel);
            }
        }

        /// <summary>
        /// add new component
        /// </summary>
        /// <param name="newComponent"></param>
        private void AddNewComponent(HierarchyExplorerMappingDetailViewModel newComponent)
        {
            SelectedComponent = newComponent;
            // SelectedComponent is always replaced, but the request runs only when PtrId differs
            // from the last one. Receiving the same component twice in a row makes no call.
            if (SelectedComponent != null && _previousComponentId != SelectedComponent.PtrId)
            {
                _previousComponentId = SelectedComponent.PtrId;
                // The task is started without await. It runs on after this method returns and
                // updates the node and list when the response arrives.
                var componentSpareResponse = GetSelectedComponentSpareCountDetail(SelectedComponent.PtrId);
            }
        }

        private async Task GetSelectedComponentSpareCountDetail(string ptrId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = GetCurrentCancellationToken();
            List<EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountResponse> response = null;
            EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountRequest request = GetHierarchyComponentSpareCountRequest(true, ptrId);
            
            try
            {
                // The same guard as the initial load: a blank id makes no call.
                if (request != null && !string.IsNullOrWhiteSpace(request.ComponentId))
                {
                    response = await VMService.DataService.VesselPMSService.GetHierarchyComponentSpareCount(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first response entry is used. The header changes only if DisplayName is not
            // blank, and the list is then filtered by component alone.
            if (response != null && response.Any())
            {
                EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountResponse componentSpareResponse = response.FirstOrDefault();
                if (_hierarchyComponentDetail != null && _hierarchyComponentDetail.Any(x => x.IsHierarchyExplorerVisible))
                {
                    SetComponentDetails(_hierarchyComponentDetail.Where(x => x.IsHierarchyExplorerVisible).FirstOrDefault(), componentSpareResponse);
                }
                if (componentSpareResponse != null && !string.IsNullOrWhiteSpace(componentSpareResponse.DisplayName))
                {
                    PartListHeader = componentSpareResponse.DisplayName + " Spares with Location Details";
                }
                SetInputParameterForPartListSearch(null, ptrId);
            }
        }

        /// <summary>
        /// set Component Details
        /// </summary>
        /// <param name="componentInHiererchy"></param>
        /// <param name="component"></param>
        private void SetComponentDetails(HierarchyComponentSpareCountResponseViewModel componentInHiererchy, EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyComponentSpareCountResponse component)
        {
            // If either argument is null, nothing changes. DisplayName takes ComponentName so the
            // node shows the picked component instead of "Select Component".
            if(componentInHiererchy != null && component != null)
            {
                componentInHiererchy.ComponentName = component.ComponentName;
                componentInHiererchy.DisplayName = component.ComponentName;
                componentInHiererchy.ComponentId = component.ComponentId;
                componentInHiererchy.NumberOfSpares = component.NumberOfSpares;
            }
        }

        /// <summary>
        /// navigates to component selection
        /// </summary>
        /// <param name="selectedItem"></param>
        private void NavigateToHierarchyExplorer(HierarchyComponentSpareCountResponseViewModel selectedItem)
        {
            // navigationContextId: ID ties the explorer's reply to the messenger token registered
            // in the constructor.
            HierarchyExplorerParameter parameterToSend = new HierarchyExplorerParameter(vesselId: _vesselId, vesselName: _vesselName, navigationContextId: ID, hierarchySelectionType: HierarchySelection.Component) { PopupOriginModule = _popupOrigin.GetKeyValue() };
            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, parameterToSend);
        }

        /// <summary>
        /// determines whether new Spare view can be added.
        /// </summary>
        /// <returns></returns>
        private bool CanAddNewSpareView()
        {
            return VMService.ModuleService.GetSecurityKey(null, "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;
        }

        /// <summary>
        /// Opens the add new spare view.
        /// </summary>
        private void OpenAddNewSpareView()
        {
            // Only parts that are both selectable and selected count. Those already in _addedParts
            // are removed. Example: three selected parts with one already added gives two sent and
            // "Selected 2 part(s) added successfully."
            if (PartList != null && PartList.Any())
            {
                List<SearchPartResponseViewModel> selectedParts = PartList.Where(x => x.IsPartSelectable && x.IsSelected).ToList();
                if (selectedParts != null && selectedParts.Any())
                {
                    if (_addedParts != null && _addedParts.Any())
                    {
                        selectedParts.RemoveAll(x => _addedParts.Exists(y => y.VesselInventoryId == x.VesselInventoryId && y.PilId == x.PilId));

                    }
                    if (selectedParts != null && selectedParts.Any())
                    {
                        // The message is sent with _parentId as the token, so only a recipient
                        // registered under that token receives it. The sender id is the navigation
                        // context's ID, or an empty string if there is no context.
                        Messenger.Default.Send<EntityChangedMessage<List<SearchPartResponseViewModel>>>(new EntityChangedMessage<List<SearchPartResponseViewModel>>(selectedParts, ChangeTypes.Select, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId);
                        VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("Selected {0} part(s) added successfully.", selectedParts.Count));
                    }
                }

            }

            // This runs whether or not any parts were sent. It builds parameters for the
            // add-new-part view using the component from the navigation parameter, not the one
            // picked in the explorer.
            OrderLineParameters parameter = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                VesselName = _vesselName,
                ParentId = _parentId,
                IsFinalSave = false,
                IsShowAddNewPartView = true
                ,
                ComponentDetails = new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse() { ComponentId = _componentId, ComponentName = _componentName }
            };
            if (OpenAddNewSparePopupAction != null)
            {
                OpenAddNewSparePopupAction.Invoke(parameter);
            }
            // The view closes even when no callback was supplied.
            Close();
        }

        /// <summary>
        /// cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token as the registration in the constructor.
            Messenger.Default.Unregister<object>(this, ID + HierarchySelection.Component.GetDescription(), RecieveObject);
            if (_partList != null)
            {
                // The backing fields are cleaned and nulled directly, so no property change is
                // raised here.
                _partList.Cleanup();
                _partList = null;
            }
            if(_hierarchyComponentDetail != null)
            {
                _hierarchyComponentDetail.Cleanup();
                _hierarchyComponentDetail = null;
            }
            // Clearing these means the getters would create fresh commands if accessed again.
            _navigateHierarchyExplorerCommand = null;
            _addNewSpareCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter changes only the field. Nodes already built keep the value they were given
        /// when they were created.
        /// </summary>
        public bool ShowNoOfSpares
        {
            get { return _showNoOfSpares; }
            set
            {
                _showNoOfSpares = value;
                RaisePropertyChanged(() => ShowNoOfSpares);
            }
        }

        /// <summary>
        /// VesselId, VesselName, ParentId and the component setters below write the same fields
        /// that ExtractParameters fills. A later refresh with a parameter overwrites them.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Used by the next spare-count request and as the component details passed to the
        /// add-new-spare popup.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                _componentName = value;
                RaisePropertyChanged(() => ComponentName);
            }
        }
    }
}

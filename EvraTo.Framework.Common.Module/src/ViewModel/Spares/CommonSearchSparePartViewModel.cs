/*
 * Backs a spare-part search screen. RefreshAsync reads the navigation parameter, creates the part
 * list once and fetches spare counts for the starting component. It then appends two extra nodes,
 * one that opens the hierarchy explorer and one that searches the whole vessel, and selects a
 * starting node. Selecting a node sets the part list's filters and refreshes it. A component
 * picked in the explorer comes back through the Messenger and triggers a second count fetch.
 * AddNewSpareCommand sends the chosen parts that are not already added to the parent, calls the
 * supplied callback and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares
{
    public class CommonSearchSparePartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the navigation parameter. OpenAddNewSparePopupAction is invoked by
        /// OpenAddNewSpareView with vessel, parent and starting-component details just before the
        /// screen closes.
        /// </summary>
        public Action<OrderLineParameters> OpenAddNewSparePopupAction;
        /// <summary>
        /// False only when the screen is opened from FastReplyPopUp; the value is copied onto each
        /// count node so the views can show or hide spare counts.
        /// </summary>
        private bool _showNoOfSpares;
        /// <summary>
        /// Module that opened the search; its key value is sent as ModuleId in count requests and
        /// as PopupOriginModule to the hierarchy explorer.
        /// </summary>
        private VesselModules _popupOrigin;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Used as the Messenger token when selected parts are sent back to the parent, and copied
        /// into the add-new-spare parameters.
        /// </summary>
        private string _parentId;
        private string _componentId;
        private string _componentName;
        /// <summary>
        /// Parts already attached to the parent, used to drop duplicates before sending. This is
        /// null when the parameter's SparesList is not a List&lt;SearchPartResponseViewModel&gt;.
        /// </summary>
        private List<SearchPartResponseViewModel> _addedParts;
        private string _sourceId;
        private string _sourceTypeId;
        private PMSNavigationParameter _navigationParameter;
        private string _hierarchyTemplateId;
        private bool _useTreeWithComponentHierarchy;
        private string _selectedComponentId;
        private string _selectedSystemAreaId;
        /// <summary>
        /// Starts as "Spares" and is set back to that text whenever the explorer node is selected
        /// again.
        /// </summary>
        private string _partListHeader = "Spares";
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// PtrId of the last component whose counts were fetched after an explorer pick.
        /// AddNewComponent skips the fetch when the same PtrId arrives again. The field is cleared
        /// when the explorer node is reselected, so the same component can be fetched again.
        /// </summary>
        private string _previousComponentId;
        /// <summary>
        /// When true, the vessel-wide search node is selected first and the part list is prefilled
        /// with the parameter's PartName.
        /// </summary>
        private bool _isFromLubeOilSetup;
        #region Properties

        private CommonSearchSparePartCollectionViewModel _partList;
        /// <summary>
        /// Created once by InitialiseSpareListCollection and kept across refreshes. The selection
        /// handlers set its filter properties and then call Refresh.
        /// </summary>
        public CommonSearchSparePartCollectionViewModel PartList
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

        private SpecialisedObservableCollection<HierarchyComponentSpareCountResponseViewModel> _hierarchyComponentDetail;
        /// <summary>
        /// Replaced on every GetHierarchyComponentSpareCountDetail call. It holds the service's
        /// nodes followed by the two appended nodes, and a change of SelectedItem runs
        /// HierarchyComponentItemSelectionChanged.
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
        /// Data context for the SelectedComponent
        /// </summary>
        private HierarchyExplorerMappingDetailViewModel _selectedComponent;
        /// <summary>
        /// Last component received from the hierarchy explorer. It is cleaned up and cleared when
        /// the explorer node is selected again.
        /// </summary>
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
        /// Header text over the part list. For example, a node with DisplayName "Pump" produces
        /// "Pump Spares with Location Details".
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

        #region Initialize
        public CommonSearchSparePartViewModel()
     : base("Search Spares", "Search Spares", null)
        {
            // The token joins this instance's ID with the Component selection description.
            // NavigateToHierarchyExplorer passes the same ID and selection, and RecieveObject
            // handles whatever arrives on this token.
            Messenger.Default.Register<object>(this, ID + HierarchySelection.Component.GetDescription(), RecieveObject);
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The steps must run in this order. The fetch needs _componentId and _vesselId from
        /// ExtractParameters. The extra nodes are added to the collection the fetch creates. The
        /// final selection needs PartList to exist and the selection handler subscribed during the
        /// fetch.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseSpareListCollection();
            await GetHierarchyComponentSpareCountDetail();
            AddSystemAreaAndVesselPartNodes();
            SelectHierarchyComponentDetailItem();
        }

        /// <summary>
        /// A method for extracting the parameters
        /// </summary>
        /// <param name="parameter">The object parameter</param>
        private void ExtractParameters(object parameter)
        {
            // If the parameter is not a PMSNavigationParameter, the fields keep their earlier
            // values, which are null on first use. The count fetch is then skipped and only the
            // two extra nodes appear.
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
                _addedParts = _navigationParameter.SparesList as List<SearchPartResponseViewModel>;
                OpenAddNewSparePopupAction = _navigationParameter.OpenAddNewSparePopupAction;
                _popupOrigin = _navigationParameter.PopupOrigin;
                _isFromLubeOilSetup = _navigationParameter.IsFromLubeOilSetup;
                // Example: an origin of FastReplyPopUp gives false; any other origin gives true.
                _showNoOfSpares = _popupOrigin != VesselModules.FastReplyPopUp;
            }
        }

        /// <summary>
        /// A method that Initialises Spare List Collection
        /// </summary>
        private void InitialiseSpareListCollection()
        {
            // The list is built only once, so later refreshes keep the navigation parameter passed
            // on first creation. The guard also stops OnPartAdded from being subscribed twice.
            if (PartList == null)
            {
                PartList = new CommonSearchSparePartCollectionViewModel(NavigationContext, _navigationParameter)
                {
                    ComponentId = default(string)
                };
                // When the part list reports a saved addition, ClosePopUp closes the screen,
                // provided the base class allows it.
                PartList.OnPartAdded += ClosePopUp;
            }
        }

        /// <summary>
        /// A method that is triggered after 
        /// Parts selected to add is saved successfully
        /// </summary>
        private void ClosePopUp()
        {
            if (CanClose())
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// A method that gets Component Spare Count Detail
        /// </summary>
        private async Task GetHierarchyComponentSpareCountDetail()
        {
            AddIsBusy();
            // Releases the current token, then creates a fresh one for this request.
            ReleaseCurrentCancelationToken(); var token = CreateCurrentCancelationToken();
            // False marks the starting component from the navigation parameter, not one picked in
            // the explorer.
            var request = GetHierarchyComponentSpareCountRequest(false, _componentId);
            List<HierarchyComponentSpareCountResponse> response = null;
            try
            {
                // A null or blank component id skips the service call, so response stays null and
                // an empty collection is built below.
                if (request != null && !string.IsNullOrWhiteSpace(request.ComponentId))
                {
                    response = await VMService.DataService.VesselPMSService.GetHierarchyComponentSpareCount(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // RemoveIsBusy runs in finally so it balances AddIsBusy even when the request is
                // cancelled or fails.
                RemoveIsBusy();
            }
            // Each returned item is wrapped in a view model carrying the current ShowNoOfSpares
            // flag. An empty or null response still produces an empty collection, so later steps
            // never see null.
            if (response != null && response.Any())
            {
                HierarchyComponentDetail = new SpecialisedObservableCollection<HierarchyComponentSpareCountResponseViewModel>(NavigationContext, response.Select(x => new HierarchyComponentSpareCountResponseViewModel(x, NavigationContext) { ShowNoOfSpares = _showNoOfSpares }));
            }
            else
            {
                HierarchyComponentDetail = new SpecialisedObservableCollection<HierarchyComponentSpareCountResponseViewModel>(NavigationContext);
            }
            // Subscribes the handler on the new collection; the previous collection is simply
            // replaced by the assignment above.
            HierarchyComponentDetail.OnSelectedItemChanged += HierarchyComponentItemSelectionChanged;
        }

        /// <summary>
        /// Method for Adding the system area within the same hierarchy component detail
        /// </summary>
        private void AddSystemAreaAndVesselPartNodes()
        {
            if (_hierarchyComponentDetail != null)
            {
                // Explorer node: selecting it opens the hierarchy explorer. Its DisplayName and
                // count are later overwritten by SetComponentDetails with the picked component.
                HierarchyComponentDetail.Add(new HierarchyComponentSpareCountResponseViewModel(
                    new HierarchyComponentSpareCountResponse()
                    {
                        HeaderText = "Search In Vessel System Area",
                        DisplayName = "Select Component",
                    }, NavigationContext)
                {
                    IsHierarchyExplorerVisible = true,
                    ShowNoOfSpares = _showNoOfSpares,
                }

                    );

                // Vessel-wide search node, recognised by IsVesselPartSearch. Unlike the explorer
                // node, ShowNoOfSpares is not set on it.
                HierarchyComponentDetail.Add(new HierarchyComponentSpareCountResponseViewModel(
                    new HierarchyComponentSpareCountResponse()
                    {
                        HeaderText = "Vessel Part Search",
                        DisplayName = "Click Here To Search Parts Across Vessel"
                    }
                    , NavigationContext)
                {
                    IsVesselPartSearch = true,
                });
            }
        }

        /// <summary>
        /// A function used to select the hierarchy component detail item based on the
        /// vessel part search flag
        /// </summary>
        private void SelectHierarchyComponentDetailItem()
        {
            if (HierarchyComponentDetail != null && HierarchyComponentDetail.Any())
            {
                if (_isFromLubeOilSetup)
                {
                    // Selecting this node runs SetSearchVesselPartProperties through the selection
                    // handler, which resets PartName. PartName is therefore assigned afterwards,
                    // followed by an explicit Refresh.
                    HierarchyComponentDetail.SelectedItem = HierarchyComponentDetail.Where(x => x.IsVesselPartSearch).FirstOrDefault();

                    if (PartList != null)
                    {
                        PartList.PartName = _navigationParameter?.PartName;
                        PartList.Refresh();
                    }
                }
                else
                {
                    // Picks the first node whose SortOrder is 1. If none matches, SelectedItem
                    // becomes null and the handler ignores it.
                    HierarchyComponentDetail.SelectedItem = HierarchyComponentDetail.Where(x => x.SortOrder == 1).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// A method that returns HierarchyComponentSpareCountRequest model
        /// </summary>
        /// <returns>HierarchyComponentSpareCountRequest model</returns>
        private HierarchyComponentSpareCountRequest GetHierarchyComponentSpareCountRequest(bool isComponentFromHierarchy, string ptrId)
        {
            // ModuleId carries the popup origin's key value. isComponentFromHierarchy separates
            // the starting component (false) from an explorer pick (true).
            return new HierarchyComponentSpareCountRequest()
            {
                ComponentId = ptrId,
                VesselId = _vesselId,
                IsComponentFromHierarchy = isComponentFromHierarchy,
                ModuleId = _popupOrigin.GetKeyValue(),
            };
        }
        #region Event Methods

        /// <summary>
        /// A method triggered when Component item source item changed
        /// To fetch appropriate part list colection based on folder selection
        /// either vessel part search / component spare detail 
        /// </summary>
        /// <param name="selectedItem">Selected item
        /// HierarchyComponentSpareCountResponseViewModel object</param>
        private void HierarchyComponentItemSelectionChanged(HierarchyComponentSpareCountResponseViewModel selectedItem)
        {
            // A null selection leaves the list and header untouched.
            if (selectedItem != null)
            {
                if (PartList != null)
                {
                    // Clears the part list before any branch so results from the previous node do
                    // not remain.
                    PartList.Clear();
                }
                // An ordinary service node: it filters by its PgrId as the system area and by its
                // ComponentId, then refreshes.
                if (!selectedItem.IsHierarchyExplorerVisible && !selectedItem.IsVesselPartSearch)
                {
                    PartListHeader = selectedItem.DisplayName + " Spares with Location Details";

                    SetInputParameterForPartListSearch(selectedItem.PgrId, selectedItem.ComponentId);
                }
                else if (selectedItem.IsVesselPartSearch)
                {
                    PartListHeader = "Spares with Location Details";
                    // Only the filters are reset in this branch; no Refresh is issued here.
                    SetSearchVesselPartProperties();
                }
                else
                {
                    // Explorer node: its caption and count are reset and the previous pick is
                    // discarded before the explorer opens. Clearing _previousComponentId lets the
                    // same component trigger a new fetch.
                    selectedItem.DisplayName = "Select Component";
                    selectedItem.NumberOfSpares = null;
                    PartListHeader = "Spares";
                    _previousComponentId = null;
                    SelectedComponent?.Cleanup();
                    SelectedComponent = null;
                    NavigateToHierarchyExplorer(selectedItem);
                }
            }
        }

        /// <summary>
        /// Method to set search vessel part details
        /// </summary>
        private void SetSearchVesselPartProperties()
        {
            if (PartList != null)
            {
                // Clears every filter so the search is not restricted to any system area,
                // component or part attribute.
                PartList.TopSystemAreaId = null;
                PartList.SystemAreaId = default(string);
                PartList.ComponentId = default(string);
                PartList.MakerReference = default(string);
                PartList.DrawingPosition = default(string);
                PartList.PartName = default(string);
                PartList.Location = default(string);
                PartList.PlateSheetNo = default(string);
            }
        }

        /// <summary>
        /// A method that sets the input parameter
        /// for spare part list collection based on
        /// the pgrId and componentId selected.
        /// </summary>
        /// <param name="pgrId">PgrId</param>
        /// <param name="componentId">Selected componeentId</param>
        private void SetInputParameterForPartListSearch(string pgrId, string componentId)
        {
            if (PartList != null)
            {
                // SystemAreaId and ComponentId must both be set before Refresh so the query uses
                // the new pair.
                PartList.SystemAreaId = pgrId;
                PartList.ComponentId = componentId;
                PartList.Refresh();
            }
        }
        #endregion

        #region Messenger
        /// <summary>
        /// Receive the object in message.
        /// </summary>
        /// <param name="recievedObject">recieved object</param>
        private void RecieveObject(object recievedObject)
        {
            // Payloads of any other type are ignored.
            if (recievedObject is HierarchyExplorerMappingDetailViewModel)
            {
                AddNewComponent(recievedObject as HierarchyExplorerMappingDetailViewModel);
            }
        }

        /// <summary>
        /// Method to add new component
        /// </summary>
        /// <param name="newComponent">new component
        /// HierarchyExplorerMappingDetailViewModel object</param>
        private void AddNewComponent(HierarchyExplorerMappingDetailViewModel newComponent)
        {
            // SelectedComponent is updated even when the PtrId repeats, but the count fetch runs
            // only for a new PtrId. For example, picking component X twice in a row fetches once.
            SelectedComponent = newComponent;
            if (SelectedComponent != null && _previousComponentId != SelectedComponent.PtrId)
            {
                _previousComponentId = SelectedComponent.PtrId;
                // The returned task is held in a local and not awaited, so AddNewComponent returns
                // before the fetch completes.
                var asyncCall = GetSelectedComponentSpareCountDetail(SelectedComponent.PtrId);
            }
        }
        /// <summary>
        /// A method that gets Component Spare Count Detail of selected component
        /// </summary>
        /// <param name="ptrId">PTR Id</param>
        private async Task GetSelectedComponentSpareCountDetail(string ptrId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<HierarchyComponentSpareCountResponse> response = null;
            // True tells the service that this component came from the hierarchy explorer.
            var request = GetHierarchyComponentSpareCountRequest(true, ptrId);
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.ComponentId))
                {
                    response = await VMService.DataService.VesselPMSService.GetHierarchyComponentSpareCount(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Only the first returned item is used.
                var componentSpareResponse = response.FirstOrDefault();
                // Copies the picked component onto the explorer node so that node shows its name
                // and spare count.
                if (_hierarchyComponentDetail != null && _hierarchyComponentDetail.Any(x => x.IsHierarchyExplorerVisible))
                {
                    SetComponentDetails(_hierarchyComponentDetail.FirstOrDefault(x => x.IsHierarchyExplorerVisible), componentSpareResponse);
                }
                if (componentSpareResponse != null && !string.IsNullOrWhiteSpace(componentSpareResponse.DisplayName))
                {
                    // The header changes only when a non-blank DisplayName comes back; otherwise
                    // the previous header stays.
                    PartListHeader = componentSpareResponse.DisplayName + " Spares with Location Details";
                }
                // The system area is cleared and only the picked component id filters the list,
                // followed by a refresh.
                SetInputParameterForPartListSearch(default(string), ptrId);
            }
        }

        /// <summary>
        /// A method that sets the component details
        /// </summary>
        /// <param name="componentInHiererchy">Source object</param>
        /// <param name="component">Target object</param>
        private void SetComponentDetails(HierarchyComponentSpareCountResponseViewModel componentInHiererchy,
            HierarchyComponentSpareCountResponse component)
        {
            // Both DisplayName and ComponentName take the response's ComponentName. Nothing
            // changes if either argument is null.
            if (componentInHiererchy != null && component != null)
            {
                componentInHiererchy.ComponentName = component.ComponentName;
                componentInHiererchy.DisplayName = component.ComponentName;
                componentInHiererchy.ComponentId = component.ComponentId;
                componentInHiererchy.NumberOfSpares = component.NumberOfSpares;
            }
        }
        /// <summary>
        /// Method to navigate to
        /// hierarchy explorer window
        /// </summary>
        /// <param name="selectedItem">Selected Item/ HierarchyComponentSpareCountResponseViewModel</param>
        private void NavigateToHierarchyExplorer(HierarchyComponentSpareCountResponseViewModel selectedItem)
        {
            // Passes this instance's ID and the Component selection, the same parts that build the
            // Messenger token registered in the constructor.
            var navigationParameter = new HierarchyExplorerParameter(_vesselId, _vesselName, ID, HierarchySelection.Component)
            {
                PopupOriginModule = _popupOrigin.GetKeyValue(),
            };
            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, navigationParameter);
        }
        #endregion
        #region ICommands
        private RelayCommand<HierarchyComponentSpareCountResponseViewModel> _navigateHierarchyExplorerCommand;

        /// <summary>
        /// Lazily created on first access. It receives the node from the view and runs the same
        /// navigation as selecting the explorer node, without resetting its state.
        /// </summary>
        public RelayCommand<HierarchyComponentSpareCountResponseViewModel> NavigateHierarchyExplorerCommand
        {
            get
            {
                return _navigateHierarchyExplorerCommand
                ?? (_navigateHierarchyExplorerCommand = new RelayCommand<HierarchyComponentSpareCountResponseViewModel>(NavigateToHierarchyExplorer));
            }
        }
        #endregion

        #region Add New Spare Command/Method

        private RelayCommand _addNewSpareCommand;

        /// <summary>
        /// Lazily created on first access; it is enabled only while CanAddNewSpareView returns
        /// true.
        /// </summary>
        public RelayCommand AddNewSpareCommand
        {
            get
            {
                return _addNewSpareCommand
                    ?? (_addNewSpareCommand = new RelayCommand(OpenAddNewSpareView, CanAddNewSpareView));
            }
        }

        /// <summary>
        /// A function to check if user has Add New Spare access
        /// </summary>
        /// <returns></returns>
        private bool CanAddNewSpareView()
        {
            // Reads the permission flag of a fixed security key for the current user context.
            return VMService.ModuleService.GetSecurityKey(null, "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;
        }
        /// <summary>
        /// Method to open Add New Spare View
        /// </summary>
        private void OpenAddNewSpareView()
        {
            if (PartList != null && PartList.Any())
            {
                // Takes only parts that are both selectable and ticked.
                var selectedParts = PartList.Where(x => x.IsPartSelectable && x.IsSelected).ToList();
                if (selectedParts != null && selectedParts.Any())
                {
                    if (_addedParts != null && _addedParts.Any())
                    {
                        // A part is dropped only when both ids match. For example, an added part
                        // with VesselInventoryId A and PilId 1 removes a selected part with A and
                        // 1, but not one with A and 2.
                        selectedParts.RemoveAll(x => _addedParts.Exists(y => y.VesselInventoryId == x.VesselInventoryId && y.PilId == x.PilId));
                    }
                    if (selectedParts != null && selectedParts.Any())
                    {
                        // Sent on the _parentId token, carrying the navigation context's ID or an
                        // empty string when there is no context. A success alert reports the count
                        // of parts actually sent.
                        Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(selectedParts, ChangeTypes.Added, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId);
                        VMService.DialogService.AlertOnUI(MessageType.Success, $"Selected {selectedParts.Count} part(s) added successfully.");
                    }
                }
            }
            // Built and handed to the callback whether or not any parts were sent, and the screen
            // always closes afterwards.
            var navigationParameter = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                VesselName = _vesselName,
                ParentId = _parentId,
                IsFinalSave = false,
                IsShowAddNewPartView = true,
                ComponentDetails = new ComponentSearchResponse()
                {
                    ComponentId = _componentId,
                    ComponentName = _componentName
                }
            };
            if (OpenAddNewSparePopupAction != null)
            {
                OpenAddNewSparePopupAction.Invoke(navigationParameter);
            }
            Close();
        }
        #endregion
        #endregion
        #region Clean up

        public override void Cleanup()
        {
            // Unregisters with the same token used in the constructor so no further explorer picks
            // reach this instance.
            Messenger.Default.Unregister<object>(this, ID + HierarchySelection.Component.GetDescription(), RecieveObject);
            // Uses the backing fields so no property-change notifications are raised during
            // teardown.
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }

            if (_hierarchyComponentDetail != null)
            {
                _hierarchyComponentDetail.Cleanup();
                _hierarchyComponentDetail = null;
            }
            // Nulls the commands so any later access creates fresh instances.
            _navigateHierarchyExplorerCommand = null;
            _addNewSpareCommand = null;
            base.Cleanup();
        }
        #endregion


        /// <summary>
        /// Raises the change notification on every assignment. Nodes already in
        /// HierarchyComponentDetail keep the value they were given when created.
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
        /// Writes the same field ExtractParameters fills, so the next RefreshAsync with a
        /// PMSNavigationParameter overwrites it. The value feeds count requests, explorer
        /// navigation and the add-new-spare parameters.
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

        /// <summary>
        /// Changing this redirects the Messenger token used when selected parts are sent back.
        /// </summary>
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
        /// Used by the next starting-component count fetch and in the component details passed to
        /// the add-new-spare callback.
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

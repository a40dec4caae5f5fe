/*
 * Drives a dialog that copies or maps spare parts from a source component onto a destination
 * component on one vessel. RefreshAsync reads the navigation parameter, then loads the vessel
 * header, the destination's hierarchy path, its details, the parts already mapped to it, and a
 * vessel attribute choosing the tree layout. After that it builds a one-node tree rooted at the
 * vessel. The tree is either walked down the hierarchy path automatically or expanded as the user
 * selects nodes. Selecting a node that has a ComponentId reloads SparesList with that component's
 * spares, and the Save or Map command then acts on the checked spares.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CopySpares
{
    /// <summary>
    /// Shared fields are set up by ExtractParameters and the parallel loads in RefreshAsync.
    /// InitCategoryComponent and InitSparesList read them afterwards, so those two must run after
    /// the loads complete.
    /// </summary>
    public class CopySparesDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the navigation parameter and invoked only after a successful
        /// server-side copy, before the dialog closes.
        /// </summary>
        public Action OnSparesCopied;
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Ids of parts already mapped to the destination, passed to the spares list when it is
        /// created. They come from the navigation parameter, or from the service when
        /// IsFromComponent is false.
        /// </summary>
        private List<string> _addedPartIds;
        private string _componentId;
        private ComponentSearchResponseViewModel _componentDetail;
        private string _sourceComponentName;
        private string _destinationComponentName;
        private bool _isSystemAreaTreeOpen = true;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private ComponentCategoryTreeResponseViewModel _previousSelectedCategoryComponent;
        private CopySparesCollectionViewModel _sparesList;
        /// <summary>
        /// When true, GetAddedSpares skips the service call and keeps the ids supplied by the
        /// caller.
        /// </summary>
        private bool _isFromComponent;
        private bool _isSelectAll;
        private bool _canSelectAll;
        private bool _isComponentLocated = false;
        private string _hierarchyTemplateId;
        /// <summary>
        /// Filled by CheckNewSysteamAreaComponentTreeApplicable and copied into every tree search
        /// request, so it must be known before the tree loads.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Set only when a PMS navigation parameter arrives; it makes InitCategoryComponent walk
        /// the tree toward the destination instead of loading just the root's children.
        /// </summary>
        private bool _locateComponent;
        #region Properties
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get => _componentDetail;
            set => Set(() => ComponentDetail, ref _componentDetail, value);
        }

        public string SourceComponentName
        {
            get => _sourceComponentName;
            set => Set(() => SourceComponentName, ref _sourceComponentName, value);
        }

        public string DestinationComponentName
        {
            get => _destinationComponentName;
            set => Set(() => DestinationComponentName, ref _destinationComponentName, value);
        }

        public bool IsSystemAreaTreeOpen
        {
            get => _isSystemAreaTreeOpen;
            set => Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent;
            set => Set(() => CategoryComponent, ref _categoryComponent, value);
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                // Set returns true only when the value actually changes, so re-selecting the same
                // node does not reload children. The load runs fire-and-forget, so the setter
                // returns before the tree and spares update.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                  _ = GetChildComponents();
            }
        }

        public CopySparesCollectionViewModel SparesList
        {
            get => _sparesList;
            set => Set(() => SparesList, ref _sparesList, value);
        }

        public bool IsFromComponent
        {
            get => _isFromComponent;
            set => Set(() => IsFromComponent, ref _isFromComponent, value);
        }

        public bool IsSelectAll
        {
            get => _isSelectAll;
            set
            {
                // Only a real change pushes the new state to every spare. SetSelectAll writes the
                // backing field directly to avoid this path.
                if (Set(() => IsSelectAll, ref _isSelectAll, value)) OnSelectAllChanged();
            }
        }

        public bool CanSelectAll
        {
            get => _canSelectAll;
            set => Set(() => CanSelectAll, ref _canSelectAll, value);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Save and Map are both enabled only while at least one spare is selected.
        /// RaiseCommandChanges must be called after selection or list changes to re-query this.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        private RelayCommand _saveCommand;

        public RelayCommand MapCommand => _mapCommand ?? (_mapCommand = new RelayCommand(Map, CanMap));
        private RelayCommand _mapCommand;

        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
        public RelayCommand _navigateComponentDetailCommand;
        #endregion

        /// <summary>
        /// The same text is used for both title arguments, and no icon is supplied.
        /// </summary>
        public CopySparesDialogViewModel() : base("Copy Spares From Another Component", "Copy Spares From Another Component", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// The five loads run concurrently because none reads another's result. The tree and the
        /// spares list are built only after all of them finish, since they need the vessel name,
        /// hierarchy, tree flag and mapped part ids. A canceled load leaves its field unset rather
        /// than throwing.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            CancellationToken token = GetCurrentCancellationToken();
            await Task.WhenAll(
                GetVesselHeaderDetail(),
                GetComponentHierarchyPath(token),
                GetComponentDetails(token),
                GetAddedSpares(token),
                CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token)
                );
            InitCategoryComponent();
            InitSparesList();
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
            MapCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The dialog refuses to close while any load or save still holds the busy state.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        private void NavigateComponentDetail()
        {
            // Navigation needs the loaded destination details for their SystemAreaId. The vessel
            // name in the menu item falls back to null when the header has not loaded.
            if (ComponentDetail != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetail.SystemAreaId, _componentId, null,
                    new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        DisplayText = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null,
                        UserMenuItemType = UserMenuItemType.Vessel
                    }, isFromMapping: true);
            }
        }

        /// <summary>
        /// Busy is added before the try and removed in finally, so a cancellation, which is
        /// swallowed, still releases it. The same pattern is used by the other loaders.
        /// </summary>
        private async Task GetAddedSpares(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                // With IsFromComponent false, the caller's list is replaced by the ids the service
                // returns for this vessel and component.
                if(!IsFromComponent)
                {
                    var request = new GetMappedInventoryIdsRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId
                    };
                    _addedPartIds = await VMService.DataService.VesselServiceCoreAPI.GetMappedInventoryIds(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanSave()
        {
            return SparesList != null && SparesList.Any(spare => spare.IsSelected);
        }

        private void Save()
        {
            // A selected node without a ComponentId is the vessel root or a grouping node, so no
            // source component has been chosen yet.
            if(_selectedCategoryComponent != null && string.IsNullOrWhiteSpace(_selectedCategoryComponent.ComponentId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select Source Component.");
            }
            else if(_selectedCategoryComponent != null && _selectedCategoryComponent.ComponentId == _componentId)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Source component is the same as Destination component.");
            }
            else
            {
                _ = SaveSpares();
            }
        }

        /// <summary>
        /// The current cancellation token is released and a fresh one created, so the save runs
        /// under its own token.
        /// </summary>
        private async Task SaveSpares()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            UpdateResponse<CopySpareFromAnotherComponentRequest> response = null;
            CancellationToken token = CreateCurrentCancelationToken();
            CopySpareFromAnotherComponentRequest request = new CopySpareFromAnotherComponentRequest
            {
                VesId = _vesselId,
                TargetPtrId = _componentId,
                SourcePtrId = SelectedCategoryComponent != null ? SelectedCategoryComponent.ComponentId : null,
                SparesToCopy = GetSparesToCopy(),
                CopyAllSpares = SparesList.ItemsCount == SparesList.SelectedItemCount
            };

            try
            {
                // Without both a vessel id and a target id, no call is made, response stays null,
                // and the dialog stays open with only the busy state cleared.
                if (!string.IsNullOrWhiteSpace(request.VesId) && !string.IsNullOrWhiteSpace(request.TargetPtrId))
                {
                    response = await VMService.DataService.VesselPMSService.CopySparesFromAnotherComponent(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a canceled call or OperationSuccess false all skip this block, so
            // the caller is not notified and the dialog remains open.
            if (response?.OperationSuccess == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Spares mapped successfully.");
                OnSparesCopied?.Invoke();
                CloseAfterSave();
            }

        }

        /// <summary>
        /// Collects the VivId of each selected spare. An empty list is returned when nothing is
        /// selected or the list does not exist.
        /// </summary>
        private List<string> GetSparesToCopy()
        {
            List<string> sparesToCopy = new List<string>();
            if (_sparesList != null && _sparesList.Any(spare => spare.IsSelected))
            {
                sparesToCopy.AddRange(_sparesList.Where(spare => spare.IsSelected).Select(y => y.VivId));
            }
            return sparesToCopy; 
        }

        private bool CanMap()
        {
            return SparesList != null && SparesList.Any(spare => spare.IsSelected);
        }

        /// <summary>
        /// Applies the same source checks as Save, but hands the selection to another view over the
        /// messenger instead of calling the service.
        /// </summary>
        private void Map()
        {
            if (_selectedCategoryComponent != null && string.IsNullOrWhiteSpace(_selectedCategoryComponent.ComponentId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select Source Component.");
            }
            else if (_selectedCategoryComponent != null && _selectedCategoryComponent.ComponentId == _componentId)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Source component is the same as Destination component.");
            }
            else
            {
                MapSpares();
                // The dialog closes right after the message is sent, whether or not anything was
                // sent.
                CloseAfterSave();
            }

        }

        private void MapSpares()
        {
            if (_sparesList != null && _sparesList.SelectedItems != null && _sparesList.SelectedItems.Any())
            {
                // Disabled spares are dropped even if they are selected, so only enabled
                // selections are mapped.
                List<SearchSparePartResponseViewModel> selectedSpares = _sparesList.SelectedItems.Where(x => x.IsEnabled).ToList();

                // The token "MapSpareFromComponent" restricts delivery to recipients registered
                // with that token. The navigation ID, or an empty string, identifies which context
                // made the request.
                Messenger.Default.Send(new EntityChangedMessage<List<SearchSparePartResponseViewModel>>(selectedSpares,
                      ChangeTypes.RequestMapping, NavigationContext != null ? NavigationContext.ID : string.Empty), "MapSpareFromComponent");
            }
        }

        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            AddIsBusy();
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A missing id, a cancellation or a null reply leaves ComponentDetail and
            // DestinationComponentName unchanged.
            if (componentDetail != null)
            {
                ComponentDetail = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                DestinationComponentName = ComponentDetail.ComponentName;
            }
        }

        /// <summary>
        /// The list is created only once, with the mapped part ids. Its OnSpareSelected callback
        /// keeps IsSelectAll in step with individual selections.
        /// </summary>
        private void InitSparesList()
        {
            if(_sparesList == null)
            {
                SparesList = new CopySparesCollectionViewModel(NavigationContext, _addedPartIds)
                {
                    VesselId = _vesselId,
                    OnSpareSelected = SetSelectAll,
                };
            }
            // SetSelectAllEnability runs after each refresh of the list, so CanSelectAll reflects
            // the newly loaded items.
            _sparesList.OnRefreshComplete += SetSelectAllEnability;
        }

        private void InitCategoryComponent()
        {
            // The root node has no ids, only the vessel name, so selecting it never counts as a
            // source component.
            var blankSyatem = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null,
            }, NavigationContext);
            if (CategoryComponent == null) CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            // Existing nodes are cleaned up before being removed, then the single root is added.
            CategoryComponent.CleanupItems(); CategoryComponent.Clear();
            CategoryComponent.Add(blankSyatem);

            // The backing field is written directly so the setter does not start a child load that
            // would race the locate walk.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            if(_locateComponent)
            {
                // When locating, the walk does the loading and raises the property change itself.
                _ = LocateComponentAsync();
            }
            else
            {
                RaisePropertyChanged(() => SelectedCategoryComponent);
                _ = GetChildComponents();
            }
        }

        /// <summary>
        /// It loads the children of the selected node using the vessel's tree settings. It then
        /// updates the source name and spares list for the new node and re-queries the commands. A
        /// canceled load still runs those updates against whatever children are present.
        /// </summary>
        private async Task GetChildComponents()
        {
            if(SelectedCategoryComponent != null)
            {
                AddIsBusy();
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };
                try
                {
                    await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                SetSourceComponentName();
                RefreshSparesList();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Walks the sorted hierarchy path from the root, loading each level's children and
        /// descending into the child that matches the current entry. If the path is null or empty,
        /// it returns at once, and the root is left without loaded children.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            if(_componentHierarchy == null || !_componentHierarchy.Any())
            {
                return;
            }
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (ComponentHierarchyResponseViewModel item in _componentHierarchy)
            {
                // Get sub item in the system area tree
                await RefreshComponentTree();
                // Find the item
                if (item == null) continue;
                // A top system area entry with no category matches a child by SyaId.
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    // A category id takes precedence over a parent component id when both are
                    // present.
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }
            // Raising the change here, instead of setting the property, shows the reached node
            // without triggering another child load.
            if(_selectedCategoryComponent != null)
            {
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
            // The spares list follows the node the walk reached. It loads only if that node has a
            // ComponentId, otherwise it is cleared.
            RefreshSparesList();
        }

        /// <summary>
        /// Loads children of the node currently held in _selectedCategoryComponent, which
        /// LocateComponentAsync advances between calls. It uses the same request settings as
        /// GetChildComponents.
        /// </summary>
        private async Task RefreshComponentTree()
        {
            AddIsBusy();
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = _hierarchyTemplateId,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
            };
            try
            {
                await _selectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Only nodes carrying a ComponentId count as a source, so the root, system area and
        /// category nodes clear the name.
        /// </summary>
        private void SetSourceComponentName()
        {
            if(SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
            {
                SourceComponentName = SelectedCategoryComponent.Name;
            }
            else
            {
                SourceComponentName = null;
            }
        }

        /// <summary>
        /// A selected component reloads the list for that component and its top-level system area.
        /// Any other node empties the list and clears its ComponentId.
        /// </summary>
        private void RefreshSparesList()
        {
            if(SparesList != null)
            {
                if(SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                {
                    SparesList.ComponentId = _selectedCategoryComponent.ComponentId;
                    SparesList.TopSystemAreaId = _selectedCategoryComponent.TopLevelSystemAreaId;
                    SparesList.Refresh();
                }
                else
                {
                    SparesList.ComponentId = null;
                    SparesList.ClearSparesList();
                }
            }
        }

        /// <summary>
        /// The header view model is created once and reused, and only its vessel id is updated
        /// before each refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// It requests the path of the destination component within its vessel, with no system area
        /// filter. Nothing is requested unless both ids are present.
        /// </summary>
        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<ComponentHierarchyResponse> componentHierarchy = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    GetComponentHierarchyRequest componentHierarchyRequest = new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null,
                    };
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(componentHierarchyRequest, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorted by descending Index, so entries indexed 0, 1, 2 come out as 2, 1, 0, the
                // order LocateComponentAsync follows.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// Parameters of any other type leave every field unchanged, so locating stays off and the
        /// ids keep their previous values.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if(parameter is Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter)
            {
                var navParam = parameter as Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter;
                _vesselId = navParam.VesselId;
                _parentId = navParam.ParentId;
                _componentId = navParam.ComponentId;
                IsFromComponent = navParam.IsFromComponent;
                // The as cast gives null when SparesList is not a List<string>.
                _addedPartIds = navParam.SparesList as List<string>;
                OnSparesCopied = navParam.OnSparesCopied;
                _locateComponent = true;
            }
        }

        /// <summary>
        /// Fills the destination details and hierarchy from an already loaded header instead of the
        /// service. Null headers are ignored.
        /// </summary>
        private void SetComponentHeader(CopyComponentHeaderViewModel componentHeader)
        {
            if (componentHeader != null)
            {
                ComponentHierarchy = componentHeader.ComponentHierarchy;
                ComponentDetail = new ComponentSearchResponseViewModel(new ComponentSearchResponse
                {
                    AlternativeNumber = componentHeader.AlternativeNumber,
                    AlternativeNumberType = componentHeader.AlternateName,
                    ComponentName = componentHeader.ComponentName,
                    ComponentId = _componentId,
                    ComponentCode = componentHeader.ComponentCode,
                    ComponentPosition = componentHeader.Position,
                    MakerName = componentHeader.MakerName,
                    Model = componentHeader.ModelType,
                    WarrantyDate = componentHeader.WarrantyEndDate
                }, NavigationContext);
                DestinationComponentName = ComponentDetail.ComponentName;
            }
        }

        /// <summary>
        /// Called after the spares list finishes a refresh. An empty list leaves CanSelectAll
        /// unchanged. Otherwise it is true when at least one spare is enabled.
        /// </summary>
        private void SetSelectAllEnability()
        {
            if (SparesList != null && SparesList.Any())
            {
                SparesList.OnAllDataLoaded();
                CanSelectAll = SparesList.Any(x => x.IsEnabled);
            }
        }

        /// <summary>
        /// The list is copied before iterating, and the new state is applied to every item through
        /// SetSelection.
        /// </summary>
        private void OnSelectAllChanged()
        {
            var result = IsSelectAll;
            if (SparesList != null && SparesList.Any())
                SparesList.ToList().ForEach(x => { x.SetSelection(result); });
        }

        /// <summary>
        /// Writing the backing field avoids OnSelectAllChanged overwriting individual choices. It
        /// is true only if every item is both enabled and selected: with 3 enabled items and 2
        /// selected it is false, and one disabled item keeps it false.
        /// </summary>
        private void SetSelectAll()
        {
            if (SparesList != null && SparesList.Any())
            {
                _isSelectAll = SparesList.All(x => x.IsEnabled && x.IsSelected);
                RaisePropertyChanged(() => IsSelectAll);
            }
            // The commands are re-queried even when the list is empty, so Save and Map follow the
            // current selection.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks for only the SpareMappingHierarchy attribute of the vessel. Its ValueBit becomes
        /// the tree flag used by all later tree requests.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    var attribute = new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.SpareMappingHierarchy,
                        }

                    };
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(attribute, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // No vessel id, a cancellation, a missing attribute or a null ValueBit all fall back
            // to false.
            if(vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.SpareMappingHierarchy.GetKeyValue()))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.SpareMappingHierarchy.GetKeyValue());
                if(specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        /// <summary>
        /// Each nested view model is cleaned up and then released. The refresh handler is detached
        /// before SparesList is cleaned, so a late refresh cannot call back into this instance. The
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _mapCommand = null;
            _navigateComponentDetailCommand = null;

            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }

            if(_addedPartIds != null)
            {
                _addedPartIds.Clear();
                _addedPartIds = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                if(_componentHierarchy.Any()) _componentHierarchy.ForEach(item => item.Cleanup());
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            if (SparesList != null)
            {
                SparesList.OnRefreshComplete -= SetSelectAllEnability;
                SparesList.Cleanup();
                SparesList = null;
            }

            if(_previousSelectedCategoryComponent != null)
            {
                _previousSelectedCategoryComponent.Cleanup();
                _previousSelectedCategoryComponent = null;
            }
            base.Cleanup();
        }
    }
}

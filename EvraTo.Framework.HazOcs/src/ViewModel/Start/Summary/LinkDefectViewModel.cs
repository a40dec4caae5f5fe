/*
 * Lets the user pick defects on a vessel and link them to a hazardous occurrence. RefreshAsync
 * reads the caller's parameters, loads system areas, builds one root node named after the vessel,
 * reads a vessel attribute that picks the tree variant, and loads that tree. Selecting any node
 * through SelectedCategoryComponent reloads that node's children and refills DefectWorkOrdersList
 * with defects filtered by the node. SetSelectedCategoryComponetTree then walks down the tree, one
 * level per child load, toward a target component or system area. LinkDefectCommand sends the
 * selected, changed defects to the map/unmap service and notifies the parent on success.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.HazOccs;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{
    [Obsolete("Use Common Link Defect View")]
    public class LinkDefectViewModel : BaseNavigationViewModel
    {
        #region Iv

        /// <summary>
        /// True while SetSelectedCategoryComponetTree is still walking toward a target node; set
        /// false once the walk reaches its target or finds no matching child.
        /// </summary>
        private bool _isHierarchyListLoopThrough;
        /// <summary>
        /// Target ids for the tree walk; cleared when the walk reaches the node whose ComponentId
        /// matches, or on refresh when no root node is selected.
        /// </summary>
        private string _selectedComponentId;
        private string _selectedSystemAreaId;
        private string _vesselId;
        private string _vesselName;
        private List<ComponentHierarchyResponse> _componentHierarchy;
        private string _componentId;
        private string _systemAreaId;
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        private string _hazOccId;
        /// <summary>
        /// Ids of defects already linked to the occurrence, passed in by the caller; used to filter
        /// the defect list and to pre-mark matching rows.
        /// </summary>
        private List<string> _defectIds;
        /// <summary>
        /// Messenger token: on a successful link, true is sent to recipients registered under this
        /// id.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Copied into every SystemAreaTreeSearchRequest and set by
        /// CheckNewSysteamAreaComponentTreeApplicable, so that call must finish before a request is
        /// built.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private DefectWorkOrderHazOcsCollectionViewModel _defectWorkOrdersList;
        private List<Lookup> _systemAreaList;
        private RelayCommand _linkDefectCommand;
       
        #endregion

        #region Pv
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent;
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // node again neither reloads children nor refreshes commands. GetChildComponents
                // is started without being awaited, so the setter returns before the children and
                // the defect list have loaded.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {
                        Task childComponentsTask = GetChildComponents();
                    }
                    this.RaiseCommandChanges();
                }
            }
        }
        public DefectWorkOrderHazOcsCollectionViewModel DefectWorkOrdersList
        {
            get => _defectWorkOrdersList;
            set
            {
                Set(() => DefectWorkOrdersList, ref _defectWorkOrdersList, value);
            }
        }

        public List<Lookup> SystemAreaList
        {
            get => _systemAreaList;
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }
        public RelayCommand LinkDefectCommand
        {
            get
            {
                // Created on first read and reused; Cleanup nulls the field, so a read after
                // Cleanup builds a new command. CanLinkDefect decides when it is enabled.
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(async () => await LinkDefect(), CanLinkDefect));
            }
        }
       
        #endregion

        /// <summary>Initializes a new instance of the <see cref="LinkDefectViewModel" />
        /// class.</summary>
        public LinkDefectViewModel() : base("Link Defect", "Link Defect", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with VesselName, VesselId, DefectIds,
        /// ParentId and HazOccId; a null parameter or any other type leaves the view unchanged. The
        /// dictionary indexer throws KeyNotFoundException if a key is absent, and a value of the
        /// wrong type becomes null through the as casts.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var refreshParameter = parameter as Dictionary<string, object>;
                if (refreshParameter != null)
                {
                    _vesselName = refreshParameter["VesselName"] as string;
                    _vesselId = refreshParameter["VesselId"] as string;
                    _defectIds = refreshParameter["DefectIds"] as List<string>;
                    _parentId = refreshParameter["ParentId"] as string;
                    _hazOccId = refreshParameter["HazOccId"] as string;
                    // GetSystemAreaList replaces the current cancellation token, so the token read
                    // below is the one it created.
                    await GetSystemAreaList();
                    if (!string.IsNullOrWhiteSpace(_vesselId))
                    {
                        // Root node standing for the whole vessel; only its Name is set, and its
                        // children come from the tree refresh below.
                        ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(
                            new ComponentCategoryTreeResponse()
                            {
                                Name = _vesselName
                            }
                            , this.NavigationContext);

                        if (CategoryComponent == null)
                        {
                            CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(this.NavigationContext);
                        }
                        CategoryComponent.Add(categoryComponent);

                        var token = this.GetCurrentCancellationToken();
                        // Must run before the search request is built, because the request copies
                        // _useTreeWithComponentHierarchy.
                        await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);

                        SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                        {
                            VesselId = _vesselId,
                            ShowMasterTree = false,
                            RefreshTree = false,
                            UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                        };

                        await categoryComponent.RefreshDefectComponentSystemAreaTree(searchRequest, token);
                    }
                    if (CategoryComponent != null && CategoryComponent.Any())
                    {
                        // Assigning the root fires the setter, which starts GetChildComponents for
                        // it in the background.
                        SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                    }

                    if (SelectedCategoryComponent != null)
                    {
                        _selectedSystemAreaId = _systemAreaId;
                        _selectedComponentId = _componentId;
                        // The same first node is assigned again, so Set sees no change and the
                        // setter does nothing; only IsSelected changes here.
                        SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                        SelectedCategoryComponent.IsSelected = true;
                    }
                    else
                    {
                        _selectedSystemAreaId = null;
                        _selectedComponentId = null;
                    }

                    var cancelToken = this.GetCurrentCancellationToken();
                    // Chooses which hierarchy the tree walk needs: with both a component id and a
                    // system area id, the component's chain of parents (ParentId/PgrId) is
                    // fetched; with only a system area id, the system area chain is fetched; with
                    // neither, nothing is fetched and the walk finds no target.
                    if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_systemAreaId))
                    {
                        _componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = _systemAreaId }, cancelToken);
                    }
                    else if (string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_systemAreaId))
                    {
                        _systemAreaHierarchyList = await this.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, cancelToken);
                    }
                    this.SetSelectedCategoryComponetTree();
                }
            }
        }

        /// <summary>
        /// Re-evaluates LinkDefectCommand's enabled state before the base class raises its own
        /// command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (LinkDefectCommand != null)
            {
                LinkDefectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Loads the vessel's system area lookups. The old cancellation token is released before a
        /// new one is created and passed in. A cancellation is swallowed and leaves SystemAreaList
        /// unchanged, and the busy counter is decremented in finally either way.
        /// </summary>
        private async Task GetSystemAreaList()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            try
            {
                SystemAreaList = await this.VMService.DataService.VesselServiceCoreAPI.GetSystemArea(this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Walks the tree one level per call toward the target component or system area. Trace for
        /// a component C whose parent is P: the root has no child with ComponentId C, so the child
        /// whose ComponentId is among the hierarchy's ParentIds (P) is chosen. This method is
        /// attached to P's OnChildCategoryComponentLoaded, and P is selected, which loads P's
        /// children. When that event fires, this method runs again, finds C as a direct child,
        /// clears the target ids and selects C, which ends the walk.
        /// </summary>
        private void SetSelectedCategoryComponetTree()
        {
            _isHierarchyListLoopThrough = true;

            ComponentCategoryTreeResponseViewModel selectedComponentTree = null;

            if (!string.IsNullOrWhiteSpace(_selectedComponentId))
            {
                // Direct hit: the current node already has the target component as a child.
                selectedComponentTree = SelectedCategoryComponent.ChildCategoryComponent.Where(x => x.ComponentId == _selectedComponentId).FirstOrDefault();
            }

            if (selectedComponentTree == null)
            {
                if (!string.IsNullOrWhiteSpace(_selectedComponentId))
                {
                    // Otherwise pick the child that lies on the path to the target: its
                    // ComponentId is one of the hierarchy's ParentIds, or its CategoryId is one of
                    // the PgrIds. Blank ids are filtered out first so they cannot match.
                    selectedComponentTree = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.ParentId)).Select(b => b.ParentId).ToList().Contains(x.ComponentId) || _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId).ToList().Contains(x.CategoryId)).FirstOrDefault();
                }
                else if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    // For a system area target, only pure system area nodes (no ComponentId) whose
                    // CategoryId equals a trimmed SystemAreaId from the hierarchy qualify.
                    selectedComponentTree = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _systemAreaHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId) && string.IsNullOrWhiteSpace(x.ComponentId)).FirstOrDefault();
                }
            }

            if (selectedComponentTree != null)
            {
                // Reaching the exact target ends the walk; clearing the target ids stops any later
                // call from continuing it.
                if (!string.IsNullOrWhiteSpace(selectedComponentTree.ComponentId) && (selectedComponentTree.ComponentId.Equals(_selectedComponentId)))
                {
                    _isHierarchyListLoopThrough = false;
                    _selectedSystemAreaId = null;
                    _selectedComponentId = null;
                }
                else
                {
                    // Not there yet: this method runs again once this node raises its child-loaded
                    // event, so the next level is searched after its children load.
                    selectedComponentTree.OnChildCategoryComponentLoaded += SetSelectedCategoryComponetTree;
                }

                // Selecting the node triggers GetChildComponents for it, which refreshes its
                // subtree and the defect list.
                SelectedCategoryComponent = selectedComponentTree;
                SelectedCategoryComponent.IsSelected = true;
            }
            else
            {
                _isHierarchyListLoopThrough = false;
            }
        }
        /// <summary>
        /// Reloads the selected node's subtree, then creates or reuses the defect list and refills
        /// it for that node. The list is created only once, with its selection and refresh-complete
        /// handlers wired; later calls only clear it and set new filters.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                var token = this.GetCurrentCancellationToken();
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Task.WhenAll over a single task waits for just this one refresh.
                    await Task.WhenAll(new Task[] {
                        SelectedCategoryComponent.RefreshDefectComponentSystemAreaTree(searchRequest, token)});
                }

                if (DefectWorkOrdersList == null)
                {
                    DefectWorkOrdersList = new DefectWorkOrderHazOcsCollectionViewModel(this.NavigationContext, this._vesselId, this._vesselName, "", ID);
                    DefectWorkOrdersList.RaiseSelectedItemsChanged += OnSelectedItemChanged;
                    DefectWorkOrdersList.OnRefreshComplete = RefreshComplete;
                }

                DefectWorkOrdersList.Clear();
                DefectWorkOrdersList.SelectedCategoryComponent = SelectedCategoryComponent;
                // A node with a SyaId is filtered by it as the top system area; a node without one
                // is filtered by its own CategoryId as the system area.
                DefectWorkOrdersList.SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                DefectWorkOrdersList.ComponentId = SelectedCategoryComponent.ComponentId;
                DefectWorkOrdersList.TopSystemAreaId = SelectedCategoryComponent.SyaId;
                DefectWorkOrdersList.DefectIds = _defectIds;
                DefectWorkOrdersList.Refresh();
            }

        }
        /// <summary>
        /// Wired as the list's OnRefreshComplete. If at least one loaded row is in _defectIds,
        /// every row gets IsAlreadyLinked and IsSelected set to whether its DwoId is in that list,
        /// so rows that don't match are cleared too. If none match, rows stay as loaded.
        /// SetStartMarkDirty is called on every row only after these marks are applied.
        /// </summary>
        private void RefreshComplete()
        {
            if (_defectIds != null)
            {
                if (DefectWorkOrdersList.Any(x => _defectIds.Any(y => x.DwoId == y)))
                {
                    DefectWorkOrdersList.ToList().ForEach(x => x.IsAlreadyLinked = x.IsSelected = _defectIds.Any(y => x.DwoId == y));
                }
            }
            DefectWorkOrdersList.ToList().ForEach(x => x.SetStartMarkDirty());
        }
        /// <summary>
        /// The selected items are not used; a selection change only re-evaluates whether
        /// LinkDefectCommand can run.
        /// </summary>
        private void OnSelectedItemChanged(List<DefectWorkBasketResponseViewModel> selectedItems)
        {
            if (this.LinkDefectCommand != null)
            {
                this.LinkDefectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Enabled only when the list exists and at least one row is both selected and dirty.
        /// </summary>
        private bool CanLinkDefect()
        {
            return DefectWorkOrdersList != null && DefectWorkOrdersList.Any(x => x.IsSelected && x.IsDirty);
        }
        /// <summary>
        /// Sends one map request per row that is dirty and selected, so IsMapped is always true
        /// here and deselected rows are never sent. A cancellation is swallowed and leaves result
        /// as the UpdateResponse created first; the outcome then rests on its OperationSuccess.
        /// </summary>
        private async Task LinkDefect()
        {
            UpdateResponse<HazOccMapUnMapRequest> result = new UpdateResponse<HazOccMapUnMapRequest>();
            List<HazOccMapUnMapRequest> request = new List<HazOccMapUnMapRequest>();
            request.AddRange(DefectWorkOrdersList.Where(x => x.IsDirty && x.IsSelected).Select(y =>
            new HazOccMapUnMapRequest()
            {
                DefectId = y.DwoId,
                HazOccId = _hazOccId,
                IsMapped = y.IsSelected,
                VesselId = _vesselId
            }));

            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.GetCurrentCancellationToken();
            try
            {
                result = await this.VMService.DataService.VesselHazoccService.MapUnmapHazOccDefect(request, true, cancelToken);
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                // Notifies recipients registered for a bool under the _parentId token before the
                // view closes.
                Messenger.Default.Send<bool>(true, _parentId);
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Link Defect successfully.");
                this.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Link Defect failed.");
            }
        }

        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from the vessel's UseTreeWithComponentHierarchy
        /// attribute: its ValueBit when present, otherwise false. A blank vessel id, a cancelled
        /// call, or a missing attribute or value all give false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>
                        {
                            VesselSpecificAttributeType.UseTreeWithComponentHierarchy
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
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
        /// Releases the collections and detaches the handlers wired in GetChildComponents, so the
        /// defect list no longer calls back into this instance; nulling the command makes its next
        /// read create a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (this._categoryComponent != null)
            {
                this._categoryComponent.Clear();
                this._categoryComponent = null;
            }

            if (this._selectedCategoryComponent != null)
            {
                this._selectedCategoryComponent.Cleanup();
                this._selectedCategoryComponent = null;
            }

            if (this._componentHierarchy != null)
            {
                this._componentHierarchy.Clear();
                this._componentHierarchy = null;
            }

            if (this._defectWorkOrdersList != null)
            {
                this._defectWorkOrdersList.RaiseSelectedItemsChanged -= OnSelectedItemChanged;
                this._defectWorkOrdersList.OnRefreshComplete -= RefreshComplete;
                this._defectWorkOrdersList.Cleanup();
                this._defectWorkOrdersList = null;
            }

            if (this._systemAreaHierarchyList != null)
            {
                this._systemAreaHierarchyList.Clear();
                this._systemAreaHierarchyList = null;
            }

            if (this._systemAreaList != null)
            {
                this._systemAreaList.Clear();
                this._systemAreaList = null;
            }
            
            if (this._defectIds != null)
            {
                this._defectIds.Clear();
                this._defectIds = null;
            }

            this._linkDefectCommand = null;
            base.Cleanup();
        }
    }
}

/*
 * Runs a dialog where the user picks defect work-order rows from a vessel's system-area and
 * component tree and links them to a source record. RefreshAsync reads its settings from a
 * parameter and reads a vessel attribute that decides the tree style. It then builds a root node
 * named after the vessel and fetches the path to a given component, so the dialog can walk down
 * the tree and preselect that component. Each node that becomes selected reloads its child nodes
 * and refills DefectWorkOrdersList. LinkDefect either saves the new associations through the
 * marine API or hands the chosen rows to a callback and messenger, then closes.
 */
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Modularity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public class LinkVesselDefectViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only from a LinkDefectWorkOrderParameter, and invoked with true after the
        /// associations are saved.
        /// </summary>
        Action<bool> OnDefectMappingSaved;
        /// <summary>
        /// Set only from a LinkDefectWorkOrderParameter, and receives the chosen rows when the
        /// dialog does not save them itself.
        /// </summary>
        Action<Object> OnDefectSelected;
        bool _isHierarchyListLoopThrough;
        /// <summary>
        /// Holds the target component id that SetSelectedCategoryComponetTree searches for, and is
        /// cleared once that node is reached.
        /// </summary>
        string _selectedComponentId;
        string _selectedSystemAreaId;
        string _vesselId;
        string _vesselName;
        bool _isFinalSave;
        /// <summary>
        /// Holds the component path, either fetched in RefreshAsync or replaced by
        /// GetSelectedComponentPathList, ordered with the highest Index first.
        /// </summary>
        List<ComponentHierarchyResponse> _componentHierarchy;
        string _componentId;
        string _systemAreaId;
        List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        string _hazOccId;
        /// <summary>
        /// Holds the ids of defects that are already linked. RefreshComplete uses them to tick and
        /// flag matching rows, and LinkDefect leaves those rows out.
        /// </summary>
        List<string> _defectIds;
        /// <summary>
        /// Prefixes the messenger tokens used when the dialog finishes. When it is null,
        /// concatenation gives just "LinkDefect".
        /// </summary>
        string _parentId;
        /// <summary>
        /// The record being linked from. Its AssociationTypeId, RelatedTo, SourceName and SourceId
        /// are copied into every new association.
        /// </summary>
        EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail _sourceId;
        /// <summary>
        /// Filled by CheckNewSysteamAreaComponentTreeApplicable and passed into every tree search
        /// request this view model builds.
        /// </summary>
        bool _useTreeWithComponentHierarchy;

        bool _isSingleSelect;
        public bool IsSingleSelect
        {
            get
            {
                return _isSingleSelect;
            }

            set
            {
                Set(() => IsSingleSelect, ref _isSingleSelect, value);
            }
        }
        SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        /// <summary>
        /// Assigning a different node starts GetChildComponents without awaiting it, so the child
        /// and row loads continue after the setter returns. The command state is refreshed either
        /// way.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {
                        GetChildComponents();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        DefectWorkOrderCollection _defectWorkOrdersList;
        public DefectWorkOrderCollection DefectWorkOrdersList
        {
            get
            {
                return _defectWorkOrdersList;
            }

            set
            {
                Set(() => DefectWorkOrdersList, ref _defectWorkOrdersList, value);
            }
        }

        List<Lookup> _systemAreaList;
        public List<Lookup> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }

            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        bool _showSelectHeader;
        public bool ShowSelectHeader
        {
            get
            {
                return _showSelectHeader;
            }

            set
            {
                Set(() => ShowSelectHeader, ref _showSelectHeader, value);
            }
        }

        RelayCommand _linkDefectCommand;
        public RelayCommand LinkDefectCommand
        {
            get
            {
                // Created on first read. Its CanExecute depends on row selection, so
                // OnSelectedItemChanged and RaiseCommandChanges re-query it.
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect, CanLinkDefect));
            }
        }

        public LinkVesselDefectViewModel() : base("Link Defect", "Link Defect", null)
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// A null parameter does nothing. Otherwise the steps below run in a fixed order: settings,
        /// system areas, tree flag, root node, hierarchy fetch, path walk and finally the preselect
        /// walk, and each step reads fields filled by an earlier one.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    var refreshParameter = parameter as Dictionary<string, object>;

                    if (refreshParameter != null)
                    {

                        // A missing key leaves the matching field null or false.
                        _vesselName = refreshParameter.ContainsKey("VesselName") ? refreshParameter["VesselName"] as string : null;
                        _vesselId = refreshParameter.ContainsKey("VesselId") ? refreshParameter["VesselId"] as string : null;

                        _defectIds = refreshParameter.ContainsKey("DefectIds") ? refreshParameter["DefectIds"] as List<string> : null;
                        _parentId = refreshParameter.ContainsKey("ParentId") ? refreshParameter["ParentId"] as string : null;

                        _sourceId = refreshParameter.ContainsKey("VesModuleAssociation") ? refreshParameter["VesModuleAssociation"] as EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail : null;

                        _hazOccId = refreshParameter.ContainsKey("HazOccId") ? refreshParameter["HazOccId"] as string : null;

                        // The values stored under IsFinalSave and IsSingleSelect must be boxed
                        // bools, because the direct cast throws for any other type.
                        _isFinalSave = refreshParameter.ContainsKey("IsFinalSave") ? (bool)refreshParameter["IsFinalSave"] : false;
                        IsSingleSelect = refreshParameter.ContainsKey("IsSingleSelect") ? (bool)refreshParameter["IsSingleSelect"] : false;
                        _componentId = refreshParameter.ContainsKey("ComponentId") ? refreshParameter["ComponentId"] as string : null;

                    }
                }
                else if (parameter is LinkDefectWorkOrderParameter)
                {
                    // This branch does not touch _parentId, _hazOccId or _componentId, so they
                    // keep whatever values they held before.
                    var defectParameter = parameter as LinkDefectWorkOrderParameter;

                    if (defectParameter != null)
                    {
                        _vesselId = defectParameter.LinkedModuleRequest != null ? defectParameter.LinkedModuleRequest.VesselId : null;
                        _vesselName = defectParameter.VesselName;

                        _defectIds = defectParameter.DefectIds;

                        _sourceId = defectParameter.Association;

                        _isFinalSave = defectParameter.IsFinalSave;
                        IsSingleSelect = defectParameter.IsSingleSelect;

                        OnDefectMappingSaved = defectParameter.OnDefectMappingSaved;
                        OnDefectSelected = defectParameter.OnDefectSelected;
                    }
                }
                await GetSystemAreaList();

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The root node has only the vessel name; its children come from the tree
                    // refresh below.
                    ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = _vesselName }, NavigationContext);
                    if (CategoryComponent == null)
                    {
                        CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
                    }
                    CategoryComponent.Add(categoryComponent);

                    var token = GetCurrentCancellationToken();

                    // Must run before the search request is built, because the request copies
                    // _useTreeWithComponentHierarchy.
                    await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);

                    var searchRequest = new SystemAreaTreeSearchRequest()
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
                    // Selecting the root through the setter starts GetChildComponents, which loads
                    // its children and its rows.
                    SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                }

                if (SelectedCategoryComponent != null)
                {
                    // Copies the target ids into the fields that SetSelectedCategoryComponetTree
                    // matches against when it walks down the tree.
                    _selectedSystemAreaId = _systemAreaId;
                    _selectedComponentId = _componentId;
                    // This is the same node as before, so Set reports no change and the setter
                    // does not reload anything a second time.
                    SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                    SelectedCategoryComponent.IsSelected = true;
                }
                else
                {
                    _selectedSystemAreaId = null;
                    _selectedComponentId = null;
                }


                var cancelToken = GetCurrentCancellationToken();
                // With both ids set, the component's path is fetched. With only a system area set,
                // the system-area path is fetched instead; that list is what the system-area
                // branch of SetSelectedCategoryComponetTree reads.
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId
                    }, cancelToken);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_systemAreaId))
                    {
                        _systemAreaHierarchyList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, cancelToken);
                    }
                }


                if (_sourceId != null && !string.IsNullOrWhiteSpace(_sourceId.AssociationTypeId))
                {
                    // The select header shows only when the source association's type key equals
                    // the BigActualDefect key.
                    ShowSelectHeader = _sourceId.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.BigActualDefect);
                }


                // GetSelectedComponentPathList replaces _componentHierarchy whenever _componentId
                // is not null. TraverseThroughComponentAreaList then walks that path, and
                // SetSelectedCategoryComponetTree preselects the final node.
                await GetSelectedComponentPathList();
                await TraverseThroughComponentAreaList();
                SetSelectedCategoryComponetTree();
            }
        }

        /// <summary>
        /// Re-evaluates LinkDefectCommand before the base class raises its own command changes.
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
        /// The result replaces SystemAreaList only when the call completes. On cancellation the
        /// exception is swallowed and the previous list stays. The busy counter is released in
        /// every case.
        /// </summary>
        async Task GetSystemAreaList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            try
            {
                SystemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSystemArea(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #region tree
        /// <summary>
        /// Searches the children of the selected node for the target. If it finds the target
        /// component, it stops. If it finds only a node on the way, it selects that node and
        /// subscribes itself to run again when that node's children have loaded, so the search goes
        /// one level deeper each time.
        /// </summary>
        void SetSelectedCategoryComponetTree()
        {
            _isHierarchyListLoopThrough = true;
            ComponentCategoryTreeResponseViewModel category = null;

            if (!string.IsNullOrWhiteSpace(_selectedComponentId))
            {
                // The first try is an exact match on the component id.
                category = SelectedCategoryComponent.ChildCategoryComponent.Where(x => (x.ComponentId == _selectedComponentId)).FirstOrDefault();
            }
            
            if (category == null)
            {
                if (!string.IsNullOrWhiteSpace(_selectedComponentId))
                {
                    if (_componentHierarchy != null)
                    {
                        // The fallback picks a child whose ComponentId is one of the hierarchy's
                        // ParentIds, or whose CategoryId is one of its PgrIds, meaning a node
                        // lying on the path to the target.
                        category = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.ParentId)).Select(b => b.ParentId).ToList().Contains(x.ComponentId) ||
                            _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId).ToList().Contains(x.CategoryId))
                            .FirstOrDefault();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    // With no component target, the search takes a node with no component whose
                    // CategoryId equals a trimmed SystemAreaId from the system-area path.
                    category = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _systemAreaHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId))
                    .Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId) && string.IsNullOrWhiteSpace(x.ComponentId))
                        .FirstOrDefault();
                }
            }

            if (category != null)
            {
                // When the exact component is reached, the target ids are cleared, so the walk
                // ends here.
                if(!string.IsNullOrWhiteSpace(category.ComponentId) && category.ComponentId.Equals(_selectedComponentId))
                {
                    _isHierarchyListLoopThrough = false;
                    _selectedSystemAreaId = null;
                    _selectedComponentId = null;
                }
                else
                {
                    // The handler is attached before the node is assigned, so it is already in
                    // place when the setter starts GetChildComponents for that node.
                    category.OnChildCategoryComponentLoaded += SetSelectedCategoryComponetTree;
                }
                SelectedCategoryComponent = category;
                SelectedCategoryComponent.IsSelected = true;


            }
            else
            {
                // Nothing on the path was found among the children, so the walk stops here.
                _isHierarchyListLoopThrough = false;
            }
        }
        #endregion

        #region Tree

        /// <summary>
        /// Runs for whichever node is selected. It refreshes that node's children, then points the
        /// single shared DefectWorkOrdersList at that node and reloads its rows.
        /// </summary>
        async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                var token = GetCurrentCancellationToken();
                var searchRequest = new SystemAreaTreeSearchRequest()
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // WhenAll over one task behaves like awaiting that task directly. The tree
                    // refresh is skipped when there is no vessel id.
                    await Task.WhenAll(SelectedCategoryComponent.RefreshDefectComponentSystemAreaTree(searchRequest, token));
                    
                }
                if (DefectWorkOrdersList == null)
                {
                    // The list is created once. Later calls reuse it and only change its filters,
                    // so the handlers are attached a single time.
                    DefectWorkOrdersList = new DefectWorkOrderCollection(NavigationContext, _vesselId, _vesselName, "", ID)
                    {
                        AssociationTypeId = (_sourceId != null && !string.IsNullOrWhiteSpace(_sourceId.AssociationTypeId) ? _sourceId.AssociationTypeId : null)
                    };
                    DefectWorkOrdersList.RaiseSelectedItemsChanged += OnSelectedItemChanged;
                    DefectWorkOrdersList.OnRefreshComplete = RefreshComplete;
                }
                // Rows from the previous node are cleared before the filters change.
                DefectWorkOrdersList.Clear();
                DefectWorkOrdersList.SelectedCategoryComponent = SelectedCategoryComponent;
                // A node with a SyaId is filtered by TopSystemAreaId and gets a null SystemAreaId.
                // A node without one uses its CategoryId as SystemAreaId. For example, SyaId "S1"
                // gives SystemAreaId null and TopSystemAreaId "S1".
                DefectWorkOrdersList.SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                DefectWorkOrdersList.ComponentId = SelectedCategoryComponent.ComponentId;
                DefectWorkOrdersList.TopSystemAreaId = SelectedCategoryComponent.SyaId;
                DefectWorkOrdersList.DefectIds = _defectIds;
                DefectWorkOrdersList.Refresh();
                
            }
        }

        /// <summary>
        /// Runs after each row reload. If any loaded row is among _defectIds, every row is marked
        /// selected and already-linked exactly when its DwoId is in that list. Then every row
        /// records its start state through SetStartMarkDirty.
        /// </summary>
        void RefreshComplete()
        {
            if (_defectIds != null && DefectWorkOrdersList.Any(x => _defectIds.Any(y => x.DwoId == y )))
            {
                DefectWorkOrdersList.ToList().ForEach(x => x.IsAlreadyLinked = x.IsSelected = _defectIds.Any(y => x.DwoId == y));
            }
            DefectWorkOrdersList.ToList().ForEach(x => x.SetStartMarkDirty());
        }

        /// <summary>
        /// Only re-queries the command, since CanLinkDefect reads the current row selection.
        /// </summary>
        void OnSelectedItemChanged(List<DefectWorkBasketResponseViewModel> selectedItems)
        {
            if (LinkDefectCommand != null)
            {
                LinkDefectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The command is enabled when any row is ticked, even if that row is already linked.
        /// </summary>
        bool CanLinkDefect()
        {
            return DefectWorkOrdersList != null && DefectWorkOrdersList.Any(defect => defect.IsSelected);
        }

        void LinkDefect()
        {
            // Only rows that are selected and not already linked count here; the preselected rows
            // from _defectIds are left out.
            if (DefectWorkOrdersList != null && DefectWorkOrdersList.Any(defect => defect.IsSelected && !defect.IsAlreadyLinked))
            {
                if (_isFinalSave && _sourceId != null)
                {
                    // Runs without being awaited. LinkDefectAsync closes the dialog itself once
                    // the save succeeds.
                    LinkDefectAsync();
                }
                else
                {
                    // When there is no final save or no source record, the chosen rows go to the
                    // callback and the messenger, and nothing is saved here.
                    var selectedDefects = DefectWorkOrdersList.Where(defect => defect.IsSelected && !defect.IsAlreadyLinked).ToList();

                    if (OnDefectSelected != null)
                    {
                        OnDefectSelected(selectedDefects);
                    }
                    CloseAfterSave();
                    // Sent after CloseAfterSave, with the token made from _parentId plus
                    // "LinkDefect".
                    Messenger.Default.Send(selectedDefects, _parentId + "LinkDefect");

                }
            }
        }
        /// <summary>
        /// Builds one association per selected, not-yet-linked row, with RelatedId set to the row's
        /// DwoId and the other fields copied from _sourceId. Nothing is sent when that set is
        /// empty.
        /// </summary>
        async Task LinkDefectAsync()
        {
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            request.SourcePkId = _sourceId != null ? _sourceId.SourceId : null;
            if (DefectWorkOrdersList != null && DefectWorkOrdersList.Any(defect => defect.IsSelected))
            {
                request.ModuleAssociations = DefectWorkOrdersList.Where(defect => defect.IsSelected && !defect.IsAlreadyLinked).Select(detail => new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail
                {
                    AssociationTypeId = _sourceId.AssociationTypeId,
                    RelatedTo = _sourceId.RelatedTo,
                    RelatedId = detail.DwoId,
                    SourceName = _sourceId.SourceName,
                    VesId = _vesselId,
                    SourceId = _sourceId.SourceId
                }).ToList();
            }

            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled save leaves response null, so no alert is shown, no callbacks run
                // and the dialog stays open.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Defect linked successfully.");
                    if (OnDefectMappingSaved != null)
                    {
                        OnDefectMappingSaved(true);
                    }

                    // Tells listeners on the _parentId token that the save succeeded, and only
                    // then closes the dialog.
                    Messenger.Default.Send<bool>(true,_parentId);
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Reads the vessel attribute of type UseTreeWithComponentHierarchy and uses its ValueBit
        /// as the tree flag. The flag is false when the vessel id is blank, the call is cancelled,
        /// no matching record exists or ValueBit has no value.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.UseTreeWithComponentHierarchy }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy));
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

        #region traverse hierarchy
        /// <summary>
        /// Returns early only when _componentId is null; an empty string still goes through to the
        /// call. A cancelled, null or empty result sets _componentHierarchy to null, which makes
        /// TraverseThroughComponentAreaList return at once.
        /// </summary>
        async Task GetSelectedComponentPathList()
        {
            if (_componentId == null)
            {
                return;
            }
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> componentHierarchy = new List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse>();
            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    SystemAreaId = null
                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // The highest Index comes first, which is the order
                // TraverseThroughComponentAreaList steps through the entries.
                var orderedComponentPath = componentHierarchy.OrderByDescending(areaPath => areaPath.Index) ;
                _componentHierarchy = orderedComponentPath.ToList();
            }
            else
            {
                _componentHierarchy = null;
            }
        }
        /// <summary>
        /// Walks down from the root one level per hierarchy entry, loading each node's children
        /// before choosing the next node. Writing the backing field directly avoids the setter, so
        /// the walk itself controls each load.
        /// </summary>
        async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any())
            {
                return;
            }

            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (var item in _componentHierarchy)
            {
                // GetChildComponents reads SelectedCategoryComponent, and that property returns
                // the backing field, so this loads the children of the node reached so far.
                await GetChildComponents();

                if (item == null)
                {
                    // A null entry stops the walk at once, without the property-changed
                    // notification or the system-area reload below.
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) &&
                    _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    // An entry with a TopSystemAreaId and no PgrId steps to the child with that
                    // SyaId. For example, entries (TopSystemAreaId "S1") and then (PtrId "C7")
                    // move from the root to child "S1", and then to S1's child with ComponentId
                    // "C7".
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
                    // PgrId is matched against CategoryId before ParentId is matched against
                    // ComponentId. When neither matches, the walk stays on the current node for
                    // the next entry.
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
            if (_selectedCategoryComponent != null)
            {
                // Raises the change directly, so bound views see the final node without the setter
                // starting another load.
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }

            await GetSystemAreaList();
        }
        #endregion
        #endregion

        /// <summary>
        /// Empties and drops the collections and references this view model holds. The list's
        /// handlers are detached before the list is cleaned up, so the list keeps no references
        /// back to this view model.
        /// </summary>
        public override void Cleanup()
        {
            if (_categoryComponent != null)
            {
                _categoryComponent.Clear();
                _categoryComponent = null;
            }
            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }


            if (_defectWorkOrdersList != null)
            {
                _defectWorkOrdersList.RaiseSelectedItemsChanged -= OnSelectedItemChanged;
                _defectWorkOrdersList.OnRefreshComplete -= RefreshComplete;
                _defectWorkOrdersList.Cleanup();
                _defectWorkOrdersList = null;
            }

            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }
            if (_systemAreaList != null)
            {
                _systemAreaList.Clear();
                _systemAreaList = null;
            }
            if (_defectIds != null)
            {
                _defectIds.Clear();
                _defectIds = null;
            }
            OnDefectMappingSaved = null;
            OnDefectSelected = null;
            _linkDefectCommand = null;
            base.Cleanup();
        }
    }
}

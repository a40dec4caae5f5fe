/*
 * Drives a tree picker of system areas and components for one vessel. RefreshAsync builds a single
 * root node named after the vessel, loads the path from the service to a starting component or
 * system area, and walks the tree down that path one level per child load. Each node's children
 * are fetched lazily by GetChildComponents, using the Maintenance or Inventory tree request
 * depending on the module that opened the picker and on a per-vessel attribute read first. A
 * lookup box lets the user search for a component, and LocateComponent walks the tree to it in a
 * similar way. Select validates the chosen node, may ask to confirm a parameter reset, then
 * broadcasts the node, its category id and its system-area parameters through the MVVM Light
 * messenger and closes.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Threading;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SystemArea
{
    /// <summary>
    /// Navigation view model opened with a parameter dictionary; RefreshAsync lists the keys it
    /// reads.
    /// </summary>
    public class ComponentCategorySystemAreaTreeViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Used as the messenger token when the result is sent in GetSystemAreaParameters, so only
        /// recipients registered under this token receive the chosen node and id.
        /// </summary>
        string _parentId;
        string _vesselId;
        /// <summary>
        /// System area the caller started from; Select compares it with the chosen node to reject
        /// picking the same place again unless in add mode.
        /// </summary>
        string _previousSystemAreaId;
        /// <summary>
        /// When true, Select asks for confirmation before the parameters are reset.
        /// </summary>
        bool _isParameterTabVisible;
        string _systemAreaId;
        /// <summary>
        /// Target component id, set from the parameters or by the lookup callback;
        /// SetSelectedCategoryComponentTree clears it once the walk reaches a node with this id.
        /// </summary>
        string _componentId;
        /// <summary>
        /// True during RefreshAsync, so programmatic selections while loading do not mark the
        /// selection as changed, and the first walk step searches the top-level collection.
        /// </summary>
        bool _isInitialLoad = false;
        /// <summary>
        /// Set once the selection changes outside the initial load and required by CanSelect;
        /// nothing in this class sets it back to false.
        /// </summary>
        bool _isSelectionChanged;
        bool _isComponentView;
        string _parentComponentId;
        bool _isAdd;
        /// <summary>
        /// Path entries from the service sorted by descending Index;
        /// SetSelectedCategoryComponentTree removes each entry as it is matched, so the list
        /// shrinks by one per level reached.
        /// </summary>
        List<ComponentHierarchyResponse> _componentHierarchyList = null;
        /// <summary>
        /// True while SetSelectedCategoryComponentTree chooses nodes, so the setter does not start
        /// its own child load for those selections.
        /// </summary>
        bool _isSelectSystemArea;
        /// <summary>
        /// Node of the previous walk step, kept so the child-loaded handler can be detached from it
        /// on the next step.
        /// </summary>
        ComponentCategoryTreeResponseViewModel _previousSelectedCategoryComponent;
        /// <summary>
        /// Kept in a field so the same delegate instance can be removed with -=; a new lambda would
        /// not match the subscribed one.
        /// </summary>
        Action _childCategoryComponentLoadedHandler;
        UserMenuItem _selectedVessel;
        /// <summary>
        /// Module key compared with VesselModules.Maintenance and Inventory in GetChildComponents;
        /// any other value loads no children.
        /// </summary>
        string _popupOriginModule;
        bool _showMasterTree;
        string _hierarchyTemplateId;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable and passed in every tree request.
        /// </summary>
        bool _useTreeWithComponentHierarchy;

        /// <summary>
        /// Top-level tree items; after RefreshAsync it holds exactly one root node.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }
        SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {

                // Set returns false when the value is unchanged, so reassigning the same node has
                // no side effects.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (!_isInitialLoad)
                    {
                        _isSelectionChanged = true;
                    }
                    if (!_isSelectSystemArea)
                    {
                        // Fire-and-forget: children load without being awaited, so the setter
                        // returns before they arrive.
                        _ = GetChildComponents();
                    }
                }
            }
        }

        ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;



        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get { return _componentNameLookup; }
            set
            {
                Set(() => ComponentNameLookup, ref _componentNameLookup, value);
            }
        }
        ComponentLookupControlViewModel _componentNameLookup;




        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }

        }
        RelayCommand _cancelCommand;
        /// <summary>
        /// Enabled by CanSelect; re-evaluated in RaiseCommandChanges.
        /// </summary>
        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect)); }

        }
        RelayCommand _selectCommand;
        /// <summary>
        /// Enabled only while the lookup has a selected component.
        /// </summary>
        public RelayCommand LocateComponentCommand
        {
            get { return _locateComponentCommand ?? (_locateComponentCommand = new RelayCommand(LocateComponent, CanLocateComponent)); }

        }
        RelayCommand _locateComponentCommand;

        /// <summary>
        /// At design time the tree is filled with a sample root and four children for the designer;
        /// at runtime the collection is created in RefreshAsync.
        /// </summary>
        public ComponentCategorySystemAreaTreeViewModel() : base("Hierarchy Explorer", "Hierarchy Explorer")
        {
            if (IsInDesignMode)
            {
                var navigationContext = Framework.Common.Services.Default.NavigationContext.DesignContext();
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(navigationContext);

                var row1 = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "All"
                }, navigationContext);
                var childRow1 = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();

                childRow1.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "PROPULSION PLANTS"
                }, navigationContext));

                childRow1.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "ELECTRICAL POWER PLANTS"
                }, navigationContext));

                childRow1.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "CREW AND PASSENGER EQUIPMENT & FACILITIES"
                }, navigationContext));

                childRow1.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "AUTOMATION, MONITORING & PROTECTION SYSTEMS"
                }, navigationContext));

                row1.ChildCategoryComponent = childRow1;

                CategoryComponent.Add(row1);
            }

        }

        /// <summary>
        /// Expects a dictionary with keys ComponentId, SelectedVessel, CategoryId, ParentId,
        /// IsParameterTabVisibleKey, IsComponentView, ParentComponentIdKey, IsAdd and
        /// SystemAreaOriginModule; the indexer throws for a missing key and the bool casts fail on
        /// null. ShowMasterTree and HierarchyTemplateId are optional. A non-dictionary parameter
        /// leaves earlier field values in place.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Set before the root is selected so the setter below does not mark the selection as
            // changed.
            _isInitialLoad = true;
            var token = GetCurrentCancellationToken();
            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _componentId = param["ComponentId"] as string;
                _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                _previousSystemAreaId = _systemAreaId = Convert.ToString(param["CategoryId"]);
                _parentId = Convert.ToString(param["ParentId"]);
                _isParameterTabVisible = (bool)param["IsParameterTabVisibleKey"];
                _isComponentView = (bool)param["IsComponentView"];
                _parentComponentId = Convert.ToString(param["ParentComponentIdKey"]);
                _isAdd = (bool)param["IsAdd"];
                _popupOriginModule = param["SystemAreaOriginModule"] as string;
                _showMasterTree = param.ContainsKey("ShowMasterTree") ? (bool)param["ShowMasterTree"] : false;
                _hierarchyTemplateId = param.ContainsKey("HierarchyTemplateId") ? Convert.ToString(param["HierarchyTemplateId"]) : null;
            }
            string vesselName = null;
            if (_selectedVessel != null)
            {
                _vesselId = _selectedVessel.Identifier;
                vesselName = _selectedVessel.DisplayText;
                // Awaited before any child load, because GetChildComponents sends
                // _useTreeWithComponentHierarchy in its requests.
                await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token); // check if new system area component tree needs to be used
            }
            AddIsBusy();
            // Root node named after the vessel; the name stays null when no vessel was passed.
            var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = vesselName
            }, NavigationContext, new ComponentCategoryTreeParameters() { IsComponentView = _isComponentView }, false);

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }

            // Existing items are cleaned up before clearing, then replaced by the single root.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(categoryComponent);
            // Goes through the setter, which starts loading the root's children without awaiting.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            string systemAreaId = null;
            string componentId;
            // A specific component takes precedence and is sent alone; otherwise the system area
            // and parent component from the parameters are sent together.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                componentId = _componentId;
            }
            else
            {
                systemAreaId = _systemAreaId;
                componentId = _parentComponentId;
            }

            try
            {
                // When neither id is set no request is made and _componentHierarchyList keeps its
                // earlier value.
                if (!string.IsNullOrWhiteSpace(componentId) || !string.IsNullOrWhiteSpace(systemAreaId))
                {
                    _componentHierarchyList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = componentId,
                        SystemAreaId = systemAreaId
                    }, token);
                }
                if (_componentHierarchyList != null && _componentHierarchyList.Any())
                {
                    // For example, entries with Index 1, 2, 3 become 3, 2, 1, and the walk
                    // consumes them in that order.
                    _componentHierarchyList = _componentHierarchyList.OrderByDescending(x => x.Index).ToList();
                }
                // Takes the first step from the root; deeper levels continue through the
                // child-loaded handler.
                await SetSelectedCategoryComponentTree();
            }
            finally
            {
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Recreated on each refresh; its selection callback writes _componentId.
                ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, _vesselId, null, OnComponentNameChanged) { EnableSearchByTypeDropdown = false };
            }

        }

        /// <summary>
        /// The command getters create the commands lazily, so both null checks always pass.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (LocateComponentCommand != null)
            {
                LocateComponentCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Checks in order that a node is selected, that a parent component is present where the
        /// node requires one, that the node accepts components, and that it differs from the
        /// starting place unless adding; each failure shows an alert and stops.
        /// </summary>
        void Select()
        {
            if (CanClose())
            {
                if (SelectedCategoryComponent == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.info, "Please select a category for component.");
                }
                else
                {
                    if (SelectedCategoryComponent != null && (!SelectedCategoryComponent.ParentComponentRequired || (SelectedCategoryComponent.ParentComponentRequired && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))))
                    {
                        if (!SelectedCategoryComponent.CanAddComponent)
                        {
                            if (SelectedCategoryComponent.IsComponent)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, "Component can be added only to a sub level system area.");
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.info, "Component cannot be added to the top level.");
                            }
                        }
                        else
                        {
                            // Same system area and same parent component as when opened counts as
                            // no move, except in add mode.
                            if (_previousSystemAreaId == SelectedCategoryComponent.CategoryId && _parentComponentId == SelectedCategoryComponent.ParentComponentId && !_isAdd)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.info, "Select different system area.");
                            }
                            else
                            {
                                if (_isParameterTabVisible)
                                {
                                    // Existing parameters would be replaced, so the user confirms
                                    // first; ConfirmResult continues only on an explicit yes.
                                    VMService.DialogService.Confirm("Paramters will get reset, Do you still want to continue?.", ConfirmResult);
                                }
                                else
                                {
                                    _ = GetSystemAreaParameters();
                                }
                            }
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Component can be added only to a sub level system area.");
                    }
                }
            }
        }

        void ConfirmResult(bool? result)
        {
            // A null result, such as a dismissed dialog, is treated like no.
            if (result.HasValue && result.Value)
            {
                _ = GetSystemAreaParameters();
            }
        }

        /// <summary>
        /// Messages are sent and the view closes even when the request is cancelled or the node has
        /// no category id; equipmentParameters is then null.
        /// </summary>
        async Task GetSystemAreaParameters()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            List<ComponentParameter> equipmentParameters = null;
            try
            {
                if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
                {
                    var systemAreaId = SelectedCategoryComponent.CategoryId;
                    equipmentParameters = await VMService.DataService.VesselServiceCoreAPI.GetComponentParameter(systemAreaId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Messenger delivery is by message type plus token: the parameter list goes to
            // ComponentParameterRefreshToken listeners, while the node and its category id string
            // go to listeners registered under _parentId for those types.
            Messenger.Default.Send(equipmentParameters, Constant.ComponentParameterRefreshToken);
            Messenger.Default.Send(SelectedCategoryComponent, _parentId);
            Messenger.Default.Send(SelectedCategoryComponent.CategoryId, _parentId);
            base.CloseAfterSave();
        }

        /// <summary>
        /// Needs a selected node and a selection change made after the initial load.
        /// </summary>
        bool CanSelect()
        {
            return SelectedCategoryComponent != null && _isSelectionChanged;
        }

        void Cancel()
        {
            if (CanClose())
            {
                Close();
            }
        }

        /// <summary>
        /// Loads the children of the selected node. Nothing happens without a vessel id.
        /// Maintenance requests also carry the module id; Inventory requests do not; RefreshTree is
        /// false in both.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                var token = GetCurrentCancellationToken();
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    if (!string.IsNullOrWhiteSpace(_popupOriginModule))
                    {
                        if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.Maintenance))
                        {
                            var searchRequest = new SystemAreaTreeSearchRequest()
                            {
                                VesselId = _vesselId,
                                ShowMasterTree = _showMasterTree,
                                RefreshTree = false,
                                HierarchyTemplateId = _hierarchyTemplateId,
                                ModuleId = EnumsHelper.GetKeyValue(VesselModules.Maintenance),
                                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                            };
                            await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                        }
                        else if (_popupOriginModule == EnumsHelper.GetKeyValue(VesselModules.Inventory))
                        {
                            var searchRequest = new SystemAreaTreeSearchRequest()
                            {
                                VesselId = _vesselId,
                                ShowMasterTree = _showMasterTree,
                                RefreshTree = false,
                                HierarchyTemplateId = _hierarchyTemplateId,
                                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                            };
                            await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
                        }
                    }
                    // Runs even when the origin module matched neither branch, so command states
                    // refresh after every call with a vessel.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Advances the selection one level along _componentHierarchyList per call. It first checks
        /// whether the target component is already a child of the selected node; otherwise it
        /// matches the next path entry to a child. A matched node that is not the target gets the
        /// child-loaded handler, so when its children arrive this method runs again for the next
        /// level.
        /// </summary>
        private async Task SetSelectedCategoryComponentTree()
        {
            _isSelectSystemArea = true;
            AddIsBusy();
            if (_previousSelectedCategoryComponent != null)
            {
                // Detaches from the previous step's node so a later child load there does not
                // restart the walk.
                _previousSelectedCategoryComponent.OnChildCategoryComponentLoaded -= _childCategoryComponentLoadedHandler;
            }
            if (_componentHierarchyList != null && _componentHierarchyList.Any())
            {
                ComponentCategoryTreeResponseViewModel selectedCategoryComponent = null;
                if (SelectedCategoryComponent != null)
                {
                    selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == _componentId);
                }

                if (selectedCategoryComponent == null)
                {
                    if (_isInitialLoad)
                    {
                        // First step: searches the top-level items for one whose SyaId is among
                        // the entries' trimmed TopSystemAreaId values.
                        selectedCategoryComponent = CategoryComponent.FirstOrDefault(x => _componentHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.TopSystemAreaId)).Select(y => y.TopSystemAreaId.Trim()).ToList().Contains(x.SyaId));
                        _isInitialLoad = false;
                    }
                    else
                    {
                        // Entry kinds, checked in order: a top system area without PgrId matches
                        // SyaId; PtrId matches ComponentId; PgrId matches CategoryId; otherwise
                        // ParentId matches ComponentId. Entries matching no child are skipped.
                        foreach (var item in _componentHierarchyList)
                        {
                            if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId))
                            {
                                selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                            }
                            else if (!string.IsNullOrWhiteSpace(item.PtrId))
                            {
                                selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                            }
                            else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                            {
                                if (!string.IsNullOrWhiteSpace(item.PgrId))
                                {
                                    selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                                }
                                else if (!string.IsNullOrWhiteSpace(item.ParentId))
                                {
                                    selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                                }
                            }
                            if (selectedCategoryComponent != null)
                            {
                                // The break right after the removal ends the enumeration before
                                // the changed list is read again; the matched entry is consumed so
                                // the next call looks at the remaining ones.
                                _componentHierarchyList.Remove(item);
                                break;
                            }
                        }
                    }
                    _previousSelectedCategoryComponent = selectedCategoryComponent;
                }
                if (selectedCategoryComponent != null)
                {
                    // Reaching the target ends the walk: _componentId is cleared and no handler is
                    // attached.
                    if (selectedCategoryComponent.ComponentId == _componentId)
                    {
                        _componentId = null;
                        _isSelectSystemArea = false;
                    }
                    else
                    {
                        if (_childCategoryComponentLoadedHandler == null)
                        {
                            _childCategoryComponentLoadedHandler = async () => { await SetSelectedCategoryComponentTree(); };
                        }
                        selectedCategoryComponent.OnChildCategoryComponentLoaded += _childCategoryComponentLoadedHandler;
                    }
                    // While _isSelectSystemArea is still true the setter skips its own child load,
                    // and the await below loads the children instead.
                    SelectedCategoryComponent = selectedCategoryComponent;
                    SelectedCategoryComponent.IsSelected = true;
                    await GetChildComponents();
                }

            }
            // Flags are reset whether or not a step was taken, so later user selections go through
            // the setter normally.
            _isInitialLoad = false;
            _isSelectSystemArea = false;
            RemoveIsBusy();
        }

        /// <summary>
        /// Reads one vessel attribute and sets _useTreeWithComponentHierarchy to its ValueBit; an
        /// empty vessel id, a cancelled request, a missing attribute or a null ValueBit all give
        /// false.
        /// </summary>
        async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = vesselId, AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.NewComponentTreeWithComponentHierarchy } }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NewComponentTreeWithComponentHierarchy)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NewComponentTreeWithComponentHierarchy));

                if ((specificAttribute != null) && (specificAttribute.ValueBit.HasValue))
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
        /// Writes the searched component into _componentId, the same field the initial walk uses as
        /// its target; clearing the lookup sets it to null.
        /// </summary>
        private void OnComponentNameChanged(BaseScrollItem<ComponentDetail> selectedComponent)
        {
            if (selectedComponent != null && selectedComponent.Entity != null)
            {
                _componentId = selectedComponent.Entity.ComponentId;
            }
            else
            {
                _componentId = null;
            }
            RaiseCommandChanges();
        }

        bool CanLocateComponent()
        {
            return ComponentNameLookup != null && ComponentNameLookup.SelectedItem != null && ComponentNameLookup.SelectedItem.Entity != null;
        }

        void LocateComponent()
        {
            _ = LocateComponentAsync();
        }

        /// <summary>
        /// Sequential: the path must be loaded before the traversal reads it.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            await this.GetSelectedComponentPathList();
            await TraverseThroughComponentAreaList();
        }

        /// <summary>
        /// Does nothing without a component id. The current cancellation token is released and a
        /// new one created before the request. A null or empty response sets
        /// _componentHierarchyList to null, which makes the traversal return at once.
        /// </summary>
        private async Task GetSelectedComponentPathList()
        {
            if (_componentId == null)
            {
                return;
            }
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    SystemAreaId = null
                }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentHierarchyList = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
            else
            {
                _componentHierarchyList = null;
            }
        }

        /// <summary>
        /// Walks from the root down the path within one call, loading each node's children before
        /// matching the next entry. It writes _selectedCategoryComponent directly, skipping the
        /// setter's child load and _isSelectionChanged, and raises the property change once at the
        /// end. Unmatched entries leave the current node unchanged, and entries are not removed.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchyList == null || !_componentHierarchyList.Any())
            {
                return;
            }
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (var item in _componentHierarchyList)
            {
                // GetChildComponents reads SelectedCategoryComponent, which returns this backing
                // field, so it loads the children of the node reached so far.
                await GetChildComponents();
                if (item == null)
                {
                    return;
                }
                // Same entry kinds and order as in SetSelectedCategoryComponentTree, but each
                // match is checked with Any before the node is replaced.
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
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The child-loaded event is cleared on the selected node before cleanup so the walk
        /// handler cannot run on it again; setting the property to null goes through the setter,
        /// whose child load returns at once for a null node.
        /// </summary>
        public override void Cleanup()
        {

            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.OnChildCategoryComponentLoaded = null;
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            if (_previousSelectedCategoryComponent != null)
            {
                _previousSelectedCategoryComponent.Cleanup();
                _previousSelectedCategoryComponent = null;
            }
            if (_componentNameLookup != null)
            {
                _componentNameLookup.Cleanup();
                _componentNameLookup = null;
            }
            if (_locateComponentCommand != null)
            {
                _locateComponentCommand = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Runs a popup that lets the user pick a component in a vessel's system area tree and then opens
 * either the spare bulk import or the add-spare screen for it. RefreshAsync reads the vessel and
 * popup origin from a parameter dictionary and reads a vessel attribute that chooses the tree
 * mode. It then builds one root node named after the vessel and, when a target id is known,
 * fetches that target's hierarchy path and walks the selection down toward it. Setting
 * SelectedCategoryComponent loads the node's children through GetChildComponents unless
 * _isSelectSystemArea is set. The component lookup stores a target id, and Locate fetches that
 * component's path and steps through the tree from the root by matching system area, category and
 * component ids.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SparesSystemAreaTreeViewModel : BaseNavigationViewModel
    {

        #region Private Members

        /// <summary>
        /// Taken from the optional "SpareBulkImportAction" parameter key and passed on unchanged to
        /// bulk import navigation; null when the key is absent.
        /// </summary>
        private Action<string> _spareBulkImportAction;
        /// <summary>
        /// True while RefreshAsync runs. It keeps the SelectedCategoryComponent setter from marking
        /// a user selection change, and it makes the first SetSelectedCategoryComponentTree pass
        /// search the root collection. SetSelectedCategoryComponentTree clears it.
        /// </summary>
        private bool _isInitialLoad = false;
        private string _vesselId;
        private UserMenuItem _selectedVessel;
        private string _previousSystemAreaId;
        /// <summary>
        /// Hierarchy path fetched in RefreshAsync. SetSelectedCategoryComponentTree uses it to
        /// choose nodes, and Select hands it to the next screen.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchyList = null;
        private bool _isParameterTabVisible;
        private string _systemAreaId;
        /// <summary>
        /// Target component id, set or cleared by the lookup callback. RefreshAsync prefers it over
        /// the system area id. SetSelectedCategoryComponentTree clears it once the matching node is
        /// reached.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// The only flag besides a selected node with a component id that CanSelect needs. It is
        /// set by a selection change outside the initial load, or by a finished Locate walk.
        /// </summary>
        private bool _isSelectionChanged;
        private bool _isComponentView;
        /// <summary>
        /// Path for the located component, held in descending Index order for
        /// TraverseThroughComponentAreaList.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy = null;
        private string _parentComponentId;
        /// <summary>
        /// "AddSpares" or "BulkImport" sets the title and decides where Select navigates. With any
        /// other value, Select does nothing.
        /// </summary>
        private string _popupOrigin;
        private bool _isAdd;
        /// <summary>
        /// While true, the SelectedCategoryComponent setter skips its own child load, so code that
        /// sets the selection and loads children itself does not load them twice.
        /// </summary>
        private bool _isSelectSystemArea;
        private string _hierarchyTemplateId;
        /// <summary>
        /// Result of CheckNewSysteamAreaComponentTreeApplicable, forwarded in every child tree
        /// search request.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        #endregion

        #region Public Properties

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        /// <summary>
        /// Gets or sets the category component.
        /// </summary>
        /// <value>The category component.</value>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            // RefreshAsync leaves exactly one root node here, named after the vessel.
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// Gets or sets the selected category component.
        /// </summary>
        /// <value>The selected category component.</value>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only when the value differs, so assigning the node that is
                // already selected neither marks a change nor loads children.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (!_isInitialLoad)
                    {
                        _isSelectionChanged = true;
                    }
                    if (!_isSelectSystemArea)
                    {
                        // Fire-and-forget. The setter returns before the children are loaded, and
                        // the discarded task is not awaited here.
                        var _ = GetChildComponents();
                    }
                }
            }
        }

        private ComponentLookupControlViewModel _componentNameLookup;
        /// <summary>
        /// Gets or sets the component name lookup.
        /// </summary>
        /// <value>The component name lookup.</value>
        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get { return _componentNameLookup; }
            set { Set(() => ComponentNameLookup, ref _componentNameLookup, value); }
        }

        private RelayCommand _cancelCommand;
        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public RelayCommand CancelCommand
        {
            get
            {
                // Created lazily on first access, so the getter never returns null.
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        private RelayCommand _selectCommand;
        /// <summary>
        /// Gets the select command.
        /// </summary>
        /// <value>The select command.</value>
        public RelayCommand SelectCommand
        {
            get
            {
                // CanSelect is re-evaluated only when RaiseCommandChanges calls
                // RaiseCanExecuteChanged.
                return _selectCommand
                    ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        private RelayCommand _locateComponentCommand;
        /// <summary>
        /// Gets the locate component command.
        /// </summary>
        /// <value>The locate component command.</value>
        public RelayCommand LocateComponentCommand
        {
            get
            {
                return _locateComponentCommand
                    ?? (_locateComponentCommand = new RelayCommand(LocateComponent, CanLocateComponent));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SparesSystemAreaTreeViewModel"/> class.
        /// </summary>
        public SparesSystemAreaTreeViewModel()
            : base("Change System Area", "Change System Area")
        {

            // Sample tree for the designer only; at run time the tree is built by RefreshAsync.
            if (IsInDesignMode)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                ComponentCategoryTreeResponseViewModel registerCategory = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "ALL"
                }, NavigationContext);
                registerCategory.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                registerCategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "PROPULSION PLANTS"
                }, NavigationContext));
                registerCategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "ELECTRICAL POWER PLANTS"
                }, NavigationContext));
                registerCategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "CREW AND PASSENGER EQUIPMENT & FACILITIES"
                }, NavigationContext));
                registerCategory.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = "AUTOMATION, MONITORING & PROTECTION SYSTEMS"
                }, NavigationContext));

                CategoryComponent.Add(registerCategory);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">Dictionary holding the selected vessel, the popup origin and optional import settings</param>
        /// <returns>Task.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            
            _isInitialLoad = true;
            var token = GetCurrentCancellationToken();
            // "SelectedVessel" and "PopUpOrigin" are read with the indexer, so they must be
            // present or a KeyNotFoundException is thrown. The other two keys are optional. A
            // non-dictionary parameter leaves the fields from any earlier call.
            Dictionary<string, object> param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                _popupOrigin = System.Convert.ToString(param["PopUpOrigin"]);
                _hierarchyTemplateId = param.ContainsKey("HierarchyTemplateId") ? System.Convert.ToString(param["HierarchyTemplateId"]) : null;
                _vesselId = _selectedVessel.Identifier;
                _spareBulkImportAction = param.ContainsKey("SpareBulkImportAction") ? param["SpareBulkImportAction"] as Action<string> : null;

            }

            if (_popupOrigin == "AddSpares" || _popupOrigin == "BulkImport")
            {
                Title = "Select Component";
            }
            // The attribute lookup is awaited before any tree load, because GetChildComponents
            // forwards _useTreeWithComponentHierarchy in its request.
            AddIsBusy();
            await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);

            // The root carries only the vessel's display text and the component view flag; its
            // children come from GetChildComponents.
            ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = _selectedVessel?.DisplayText
            }, NavigationContext, new ComponentCategoryTreeParameters
            {
                IsComponentView = _isComponentView,
                IsFinalSystemAreaCheckRequired=false
            },
            false);

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }

            // CleanupItems runs on the old nodes before Clear, so nodes from a previous refresh
            // are released as well as removed.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(categoryComponent);
            // Because _isSelectSystemArea is false here, this assignment starts a child load for
            // the root without awaiting it. Because _isInitialLoad is true, the selection does not
            // count as a user change.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            string systemAreaId = null;
            string componentId = null;
            // A component id from the lookup takes precedence. Otherwise the system area id and
            // parent component id are sent together.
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
                // The hierarchy is fetched only when at least one id is present; otherwise
                // _componentHierarchyList keeps its earlier value.
                if (!string.IsNullOrWhiteSpace(componentId) || !string.IsNullOrWhiteSpace(systemAreaId))
                {
                    List<ComponentHierarchyResponse> areaPathList = new List<ComponentHierarchyResponse>();
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI
                                                .GetComponentHierarchy(new GetComponentHierarchyRequest
                                                {
                                                    VesselId = _vesselId,
                                                    ComponentId = componentId,
                                                    SystemAreaId = systemAreaId
                                                }, token);

                    if (areaPathList != null)
                    {
                        _componentHierarchyList = new List<ComponentHierarchyResponseViewModel>(areaPathList.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                    }
                }

                // Walks the selection along the fetched path. The flag is cleared again afterwards
                // in case the walk returned without reaching a match.
                await SetSelectedCategoryComponentTree();
                _isSelectSystemArea = false;
            }
            finally
            {
                // The busy count from AddIsBusy above is released even when the hierarchy request
                // throws.
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Created only after the tree is set up and only when a vessel id is known. Picks
                // in the lookup reach OnComponentNameChanged.
                ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, _vesselId, null, OnComponentNameChanged)
                {
                    EnableSearchByTypeDropdown = false
                };
            }
        }
        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()

        {
            // Both getters create their command on demand, so these checks always pass.
            if(SelectCommand!=null)
                SelectCommand.RaiseCanExecuteChanged();
            if (LocateComponentCommand != null)
                LocateComponentCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        private void Select()
        {
            // The two origins are checked separately, and each branch closes the popup after
            // navigating. CanSelect has already ensured a selected node with a component id.
            if(_popupOrigin == "BulkImport")
            {
                Dictionary<string, object> importParam = new Dictionary<string, object>
                {
                    { "VesselId", _vesselId },
                    { "VesselName", _selectedVessel.DisplayText },
                    { "SystemAreaKey", _componentHierarchyList },
                    { "SparesList", null },
                    { "ComponentId", SelectedCategoryComponent.ComponentId },
                    { "SpareBulkImportAction", _spareBulkImportAction }
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateBulkImport(NavigationContext, importParam);
                CloseAfterSave();
            }
            if(_popupOrigin == "AddSpares")
            { 
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, _selectedVessel, null, SelectedCategoryComponent.ComponentId,_componentHierarchyList);
                CloseAfterSave();
            }
        }
        private bool CanSelect()
        {
            // All three conditions must hold. For example, the root node built in RefreshAsync has
            // no component id set, so it cannot be selected.
            return SelectedCategoryComponent != null && _isSelectionChanged && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId);
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        private void Cancel()
        {
            if (CanClose())
            {
                Close();
            }
        }

        private async Task GetChildComponents()
        {
            // With no selection nothing is loaded and commands are not re-raised.
            if (SelectedCategoryComponent != null)
            {
                var token = GetCurrentCancellationToken();
                // ShowMasterTree and RefreshTree are always false here. The template id and tree
                // mode come from RefreshAsync and the vessel attribute.
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId= _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy

                };

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token);
                    // Re-raised after the load so Select and Locate reflect the node whose
                    // children just arrived.
                    this.RaiseCommandChanges();
                }
            }

        }

        private async Task SetSelectedCategoryComponentTree()
        {
            // This flag stops the SelectedCategoryComponent setter from starting its own child
            // load while this method sets the selection. It is cleared when this method ends.
            _isSelectSystemArea = true;
            AddIsBusy();
            // Each call moves the selection down one level along _componentHierarchyList. Without
            // a path it only resets the flags.
            if (_componentHierarchyList != null && _componentHierarchyList.Any())
            {
                ComponentCategoryTreeResponseViewModel selectedCategoryComponent = null;
                if (SelectedCategoryComponent != null)
                {
                    // The first choice is a child of the current node that is the target component
                    // itself.
                    selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.Where(x => x.ComponentId == _componentId)?.FirstOrDefault();
                }

                if (selectedCategoryComponent==null)
                {
                    if (_isInitialLoad)
                    {
                        // In the first pass the root collection is searched for a node whose
                        // CategoryId equals any trimmed PgrId on the path.
                        selectedCategoryComponent = CategoryComponent.FirstOrDefault(x => _componentHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId.Trim()).ToList().Contains(x.CategoryId));
                        _isInitialLoad = false;
                    }
                    else
                    {
                        // In later passes the current node's children are searched for one whose
                        // ComponentId is a trimmed ParentId on the path or whose CategoryId is a
                        // trimmed PgrId. The first match in child order wins.
                        selectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _componentHierarchyList.Where(a => !string.IsNullOrWhiteSpace(a.ParentId)).Select(b => b.ParentId.Trim()).ToList().Contains(x.ComponentId)
                                                                        || _componentHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId.Trim()).ToList().Contains(x.CategoryId))?.FirstOrDefault();
                    }
                }

                if(selectedCategoryComponent!=null)
                {
                    // The target is reached. _componentId is cleared and its children are loaded,
                    // and no further pass is scheduled, so the recursion ends here.
                    if (selectedCategoryComponent.ComponentId == _componentId)
                    {
                        _componentId = null;
                        SelectedCategoryComponent = selectedCategoryComponent;
                        SelectedCategoryComponent.IsSelected = true;
                        await GetChildComponents();
                    }
                    else
                    {
                        SelectedCategoryComponent = selectedCategoryComponent;
                        SelectedCategoryComponent.IsSelected = true;
                        // An intermediate node registers a handler that removes itself and runs
                        // the next pass once this node's children arrive. Each pass therefore goes
                        // one level deeper until the target or no match is found.
                        SelectedCategoryComponent.OnChildCategoryComponentLoaded += async () =>
                        {
                            selectedCategoryComponent.OnChildCategoryComponentLoaded = null;
                            await SetSelectedCategoryComponentTree();
                        };
                        await GetChildComponents();
                    }

                    // Cleared so that later user selections load children through the setter
                    // again.
                    _isSelectSystemArea = false;
                }
                
            }
            // Reset on every exit path of the method, including when no node matched.
            _isInitialLoad = false;
            _isSelectSystemArea = false;
            RemoveIsBusy();
        }

        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from one vessel attribute. A cancelled request or a
        /// missing vessel id leaves the list null, which gives false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, System.Threading.CancellationToken token)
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
                RemoveIsBusy();
            }

            // The attribute is matched by the lookup code that EnumsHelper gives for the enum
            // value. The flag becomes true only when that attribute exists and its ValueBit is
            // true; if ValueBit is null, the flag is false.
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
        /// Stores the picked component as the target, or clears it when the lookup is emptied.
        /// Re-raises commands so Locate and Select update.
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

        private bool CanLocateComponent()
        {
            // Checks the lookup's own selection rather than _componentId.
            return ComponentNameLookup != null && ComponentNameLookup.SelectedItem != null && ComponentNameLookup.SelectedItem.Entity != null;
        }

        private void LocateComponent()
        {
            // Fire-and-forget, so the command returns before the walk ends.
            var _ = LocateComponentAsync();
        }

        private async Task LocateComponentAsync()
        {
            // The path must be fetched first because the traversal reads _componentHierarchy.
            await GetSelectedComponentPathList();

            await TraverseThroughComponentAreaList();
        }

        private async Task GetSelectedComponentPathList()
        {
            // With no target id this returns at once and leaves _componentHierarchy as it was.
            if (_componentId == null)
            {
                return;
            }
            AddIsBusy();
            // A fresh cancellation token is created for this request after the current one is
            // released.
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
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Sorted by Index, highest first. For example, entries with Index 3, 1, 2 are
                // walked as 3, 2, 1.
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
            else
            {
                _componentHierarchy = null;
            }
        }

        /// <summary>
        /// Walks from the root along _componentHierarchy. For each entry it loads the current
        /// node's children and then steps into the child that matches the entry. If no child
        /// matches, the node stays put and the next entry reloads the same node's children.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any())
            {
                return;
            }
            // The backing field is written directly so that the setter neither starts its own
            // child load nor marks a change during the walk.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            foreach (var item in _componentHierarchy)
            {
                // GetChildComponents reads SelectedCategoryComponent, which returns this backing
                // field, so it loads the children of the node reached so far.
                await GetChildComponents();
                if (item == null)
                {
                    // A null entry ends the whole walk without updating the selection or the
                    // commands.
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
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
                    // PgrId is tried before ParentId.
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
                // One notification is raised for the final node instead of one per step. Marking
                // the change lets Select become available.
                this.RaisePropertyChanged(() => SelectedCategoryComponent);
                _isSelectionChanged = true;
            }

            RaiseCommandChanges();
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (SelectedCategoryComponent != null)
            {
                // The handler from SetSelectedCategoryComponentTree is detached first so it cannot
                // start another pass during cleanup.
                SelectedCategoryComponent.OnChildCategoryComponentLoaded = null;
                SelectedCategoryComponent.Cleanup();
                // This goes through the setter, which runs GetChildComponents. That call returns
                // at once because the selection is now null.
                SelectedCategoryComponent = null;
            }
            if (_componentNameLookup != null)
            {
                _componentNameLookup.Cleanup();
                _componentNameLookup = null;
            }
            if (_locateComponentCommand != null)
            {
                // Only this command is dropped here; the other commands are not touched.
                _locateComponentCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Drives a vessel's system-area/component tree and lets the user jump to a component picked in a
 * lookup. RefreshView runs the setup steps in a fixed order: read the vessel's attributes, copy
 * the tree-mode flag into the shared search request, build the lookup, then create a root node
 * named after the vessel and select it. Selecting a node loads its children through the request
 * and then notifies OnSelectedComponentSystemArea. Locating a component fetches that component's
 * hierarchy path and walks down from the root, loading each level's children before matching the
 * next entry. The path ends by scrolling the tree view captured through the attached property.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Input;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;

namespace EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer
{
    public partial class ComponentSystemAreaHierarchyViewModel : BaseViewModel
    {
        /// <summary>
        /// Keeps the request for later steps and copies the vessel id and name from it; the tree's
        /// root node is labelled with this name.
        /// </summary>
        public ComponentSystemAreaHierarchyViewModel(INavigationContext navigationContext, SystemAreaTreeSearchRequest request) : base(navigationContext)
        {
            _systemAreaTreeSearchRequest = request;
            _vesselId = _systemAreaTreeSearchRequest.VesselId;
            _vesselName = _systemAreaTreeSearchRequest.VesselName;
        }

        /// <summary>
        /// Designer-only constructor: when in design mode it fills CategoryComponent with a fixed
        /// sample tree (an "ALL" root with nine child categories) so the view has something to
        /// render.
        /// </summary>
        public ComponentSystemAreaHierarchyViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                {
                    var _vessel = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "ALL" }, navigationContext);
                    {
                        _vessel.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>
                                {
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "PROPULSION PLANTS" }, navigationContext),
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "ELECTRICAL POWER PLANTS" }, navigationContext),
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "CARGO HANDLING EQUIPMENT" }, navigationContext),
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "HULL, DECK, ACCOMMODATION & STRUCTURES" }, navigationContext),
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "OPERATIONS PLANTS & MACHINERY" }, navigationContext),
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "HANDLING & NAVIGATION" }, navigationContext),
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "VESSEL SAFETY & MARPOL" }, navigationContext),
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "CREW AND PASSENGER EQUIPMENT & FACILITIES" }, navigationContext),
                                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "AUTOMATION, MONITORING & PROTECTION SYSTEMS" }, navigationContext)
                                };
                        this.CategoryComponent.Add(_vessel);
                    }
                }
            }
        }

        /// <summary>
        /// Called with SelectedCategoryComponent after a selected node's children are loaded and
        /// after a locate finishes. It is skipped when no handler is set.
        /// </summary>
        public Action<ComponentCategoryTreeResponseViewModel> OnSelectedComponentSystemArea;

        #region Properties

        private string _vesselId;
        private string _vesselName;
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Shared with every node refresh; it carries the tree-mode flag set during RefreshView and
        /// the options read when building the lookup and root node.
        /// </summary>
        private SystemAreaTreeSearchRequest _systemAreaTreeSearchRequest;
        private string _selectedComponentId;
        /// <summary>
        /// Read from the vessel attribute BitPmUseTreeWithComponentHierarchy; false when the
        /// attribute is absent, has no value, or no vessel id is set.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent;
            set => Set(() => CategoryComponent, ref _categoryComponent, value);
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // Set returns true only when the value actually changes, so reselecting the
                    // same node starts no refresh. The task is not awaited, so the setter returns
                    // before the children load and before the callback runs.
                    Task task = OnSelectedCategoryComponentChangedAsync();
                }
            }
        }

        private SpecialisedObservableCollection<MenuItem> _contextOperations;

        public SpecialisedObservableCollection<MenuItem> ContextOperations
        {
            get => _contextOperations;
            set => Set(() => ContextOperations, ref _contextOperations, value);
        }

        private ComponentLookupControlViewModel _componentLookup;
        public ComponentLookupControlViewModel ComponentLookup
        {
            get => _componentLookup;
            set => Set(() => ComponentLookup, ref _componentLookup, value);
        }

        private bool _showComponentLookup;
        /// <summary>
        /// Only GetVesselSpecificAttributes writes this, and it raises the change notification
        /// itself.
        /// </summary>
        public bool ShowComponentLookup => _showComponentLookup;

        private string _componentLookupDisplayText;
        /// <summary>
        /// Holds either "code - name" or just the name of the component chosen in the lookup. It is
        /// null after the selection is cleared.
        /// </summary>
        public string ComponentLookupDisplayText => _componentLookupDisplayText;

        /// <summary>
        /// Attached property whose change callback records the tree control it is set on.
        /// ScrollToSelectedTreeNode needs that control.
        /// </summary>
        public static readonly DependencyProperty RadTreeViewProperty =
            DependencyProperty.RegisterAttached("TreeView",
            typeof(RadTreeView),
            typeof(ComponentSystemAreaHierarchyViewModel),
            new FrameworkPropertyMetadata(OnRadTreeViewChanged));

        /// <summary>
        /// Static, so every instance of this view model scrolls whichever tree the attached
        /// property was set on most recently.
        /// </summary>
        private static RadTreeView treeView = null;

        /// <summary>
        /// Keeps the tree the attached property was set on.
        /// </summary>
        public static void OnRadTreeViewChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            treeView = obj as RadTreeView;
        }

        public static RadTreeView GetTreeView(DependencyObject element)
        {
            return (RadTreeView)element.GetValue(RadTreeViewProperty);
        }

        #endregion Properties


        #region Commands

        private RelayCommand _locateComponentCommand;
        /// <summary>
        /// Locate and Clear are created on first use and share the same CanExecute rule: a lookup
        /// exists and has a selected item.
        /// </summary>
        public RelayCommand LocateComponentCommand => _locateComponentCommand ?? (_locateComponentCommand = new RelayCommand(LocateComponent, CanLocateComponent));

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));

        #endregion Commands

        #region Public Methods

        /// <summary>
        /// The order matters. The tree-mode flag must be in the request before the root node loads,
        /// and the lookup reads SearchByComponentCode from the same request. The last step selects
        /// the root, which starts the first child load.
        /// </summary>
        public async Task RefreshView()
        {
            await GetVesselSpecificAttributes();
            await CheckNewSystemAreaComponentTreeApplicable();
            InitailiseComponentLookup();
            SetComponentSystemAreaTree();
        }

        #endregion Public Methods

        #region Private Methods

        private void RaiseCommandChanges()
        {
            // Only commands already created are notified, so calling this does not create them.
            if (_locateComponentCommand != null) this.LocateComponentCommand.RaiseCanExecuteChanged();
            if (_clearCommand != null) this.ClearCommand.RaiseCanExecuteChanged();
        }

        private async Task GetVesselSpecificAttributes()
        {
            AddIsBusy();
            var token = new CancellationToken();

            // Both attributes are requested in one call. Only the show-lookup value is used
            // further down in this method.
            var vlkIds = new List<string>
            {
                //BitSdtCopyAlternativeNumberToComponentCode
                EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BitSdtCopyAlternativeNumberToComponentCode),
                //BitShowComponentLookup
                EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BitShowComponentLookup)
            };

            List<VesselAttributeSpecificValue> vesselSpecificAttributes = null;
            try
            {
                vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest()
                { VesselId = _vesselId, VlkIds = vlkIds }, token);
            }
            catch (OperationCanceledException)
            {
                // processing cancelled
            }
            finally
            {
                // Pairs with AddIsBusy so the busy state is released whether the call succeeds, is
                // cancelled, or throws.
                RemoveIsBusy();
            }

            //Copy Alternative Number as key for Component.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                bool copyAlternativeNumberToComponentCode = false;
                var copyAlternativeNumberToComponentCodeAttribute =
                    vesselSpecificAttributes.FirstOrDefault(x => x.VlkId ==
                    EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BitSdtCopyAlternativeNumberToComponentCode));
                if (copyAlternativeNumberToComponentCodeAttribute != null)
                {
                    // A stored bit value wins; otherwise the global text is parsed. bool.TryParse
                    // accepts "true"/"True" but not "1", and a failed parse leaves the flag false.
                    if (copyAlternativeNumberToComponentCodeAttribute.BitValue.HasValue)
                        copyAlternativeNumberToComponentCode = copyAlternativeNumberToComponentCodeAttribute.BitValue.Value;
                    else
                        bool.TryParse(copyAlternativeNumberToComponentCodeAttribute.GlobalValue, out copyAlternativeNumberToComponentCode);
                }

                // Show ComponentLookup
                bool showComponentLookup = false;
                var showComponentLookupAttribute =
                    vesselSpecificAttributes.FirstOrDefault(x => x.VlkId ==
                    EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BitShowComponentLookup));
                if (showComponentLookupAttribute != null)
                {
                    // Same rule as above: a global value of "False", "1" or an empty string all
                    // leave the lookup hidden.
                    if (showComponentLookupAttribute.BitValue.HasValue)
                        showComponentLookup = showComponentLookupAttribute.BitValue.Value;
                    else
                        bool.TryParse(showComponentLookupAttribute.GlobalValue, out showComponentLookup);
                }
                _showComponentLookup = showComponentLookup;
                RaisePropertyChanged(() => ShowComponentLookup);

            }

        }

        private async Task CheckNewSystemAreaComponentTreeApplicable()
        {
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;
            var token = new CancellationToken();

            AddIsBusy();
            try
            {
                // Without a vessel id no request is made, so the flag below ends up false.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    { VesselId = _vesselId, AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.BitPmUseTreeWithComponentHierarchy } }, token);
                }
            }
            catch (OperationCanceledException)
            {
                // processing cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // Any is checked first and FirstOrDefault then takes the first matching attribute. A
            // match without ValueBit still counts as false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BitPmUseTreeWithComponentHierarchy)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.BitPmUseTreeWithComponentHierarchy));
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

            // Stored on the request because RefreshComponentTree passes this request to every node
            // refresh.
            if (_systemAreaTreeSearchRequest != null) _systemAreaTreeSearchRequest.UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy;

        }

        private void InitailiseComponentLookup()
        {
            // The lookup reports picks through ComponentLookup_SelectedItemChanged. It is scoped
            // to the current vessel id, and its search mode comes from the request, so the request
            // must not be null here.
            ComponentLookup = new ComponentLookupControlViewModel(
                                NavigationContext, _vesselId, new ComponentDetail(), (selectedComponent) => ComponentLookup_SelectedItemChanged(selectedComponent))
            { EnableSearchByTypeDropdown = false, SearchByComponentCode = _systemAreaTreeSearchRequest.SearchByComponentCode };
        }

        private void ComponentLookup_SelectedItemChanged(BaseScrollItem<ComponentDetail> selectedComponent)
        {
            // A real pick stores its id and display text and starts a locate right away. For
            // example, code "C1" and name "Pump" give "C1 - Pump", while an empty code shows just
            // "Pump".
            if (selectedComponent != null && selectedComponent.Entity != null)
            {
                _selectedComponentId = selectedComponent.Entity.ComponentId;
                if (!string.IsNullOrWhiteSpace(selectedComponent.Entity.ComponentCode))
                {
                    _componentLookupDisplayText = string.Format("{0} - {1}", selectedComponent.Entity.ComponentCode, selectedComponent.Entity.ComponentName);

                }
                else
                {
                    _componentLookupDisplayText = selectedComponent.Entity.ComponentName;
                }
                LocateComponent();
            }
            else
            {
                // A cleared selection drops the id and text but leaves the tree where it is.
                _selectedComponentId = null;
                _componentLookupDisplayText = null;
            }
            RaisePropertyChanged(() => ComponentLookupDisplayText);
            // Locate and Clear depend on the lookup selection, so their enabled state is
            // re-evaluated here.
            RaiseCommandChanges();
        }

        private void SetComponentSystemAreaTree()
        {
            // Both flags come from IsMasterSystemAreaTreeSelected, so the master-tree choice
            // decides whether the root behaves as a component view with the final system-area
            // check.
            var _vessel = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = _vesselName }, NavigationContext,
                                                        new ComponentCategoryTreeParameters() { IsComponentView = _systemAreaTreeSearchRequest.IsMasterSystemAreaTreeSelected, IsFinalSystemAreaCheckRequired = _systemAreaTreeSearchRequest.IsMasterSystemAreaTreeSelected }, false);
            if (CategoryComponent == null) CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            // Old nodes are cleaned up before being removed so they release their own resources.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            this.CategoryComponent.Add(_vessel);
            // Assigning through the property, not the field, starts the root's child load and the
            // selection callback.
            this.SelectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
        }

        /// <summary>
        /// Action when Category Component is Changed
        /// </summary>
        private async Task OnSelectedCategoryComponentChangedAsync()
        {
            // Children are loaded before listeners are told, so a handler sees the node already
            // filled.
            await RefreshComponentTree();

            RaiseOnSelectedComponentSystemArea();
        }

        private void RaiseOnSelectedComponentSystemArea()
        {
            if (OnSelectedComponentSystemArea != null)
            {
                OnSelectedComponentSystemArea(SelectedCategoryComponent);
            }
        }

        private bool CanLocateComponent()
        {
            return ComponentLookup != null && ComponentLookup.SelectedItem != null;
        }

        private void LocateComponent()
        {
            // Fire-and-forget; it uses the id stored by the lookup callback, so the command
            // locates the last component picked there.
            Task task = LocateComponentAsync(_selectedComponentId);
        }

        /// <summary>
        /// The steps run in order: fetch the path, walk the tree along it, then notify listeners
        /// with the node reached.
        /// </summary>
        public async Task LocateComponentAsync(string componentId)
        {
            await GetSelectedComponentHierarchy(componentId);
            await TraverseThroughComponentAreaList();
            RaiseOnSelectedComponentSystemArea();
        }

        private async Task GetSelectedComponentHierarchy(string componentId)
        {
            // Check if input is empty
            if (string.IsNullOrWhiteSpace(componentId))
            {
                return;
            }

            AddIsBusy();

            var token = new CancellationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                // The componentId check repeats the guard above; a blank vessel id skips the call
                // and leaves the list empty.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(componentId))
                {
                    var request = new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = componentId,
                        SystemAreaId = null
                    };
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // processing cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-empty result replaces the stored path.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Sort by hierarchy index descending.(Bottom to top)
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }

        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any()) return;

            // The field is written directly, not the property, so stepping down the tree does not
            // start a refresh and callback at every level.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            foreach (ComponentHierarchyResponse item in _componentHierarchy)
            {
                // The current node's children are loaded before matching, since a match can only
                // be found among loaded children.
                await RefreshComponentTree();

                #region Check LinkId and Select item
                if (item == null)
                {
                    // A null entry ends the walk early, with no notification and no scroll.
                    return;
                }

                // Find Top Category from System Area
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) &&
                        string.IsNullOrWhiteSpace(item.PgrId) &&
                        _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                // Find Component
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    // No matching child leaves the current node unchanged, so the next entry is
                    // matched against the same level's children.
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                // Find Category first from PgrLinkId else from ParentLinkId
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    // The category id is tried first. Only if no child has that category does the
                    // parent component id get a chance.
                    if (!string.IsNullOrWhiteSpace(item.PgrId) &&
                        _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) &&
                        _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }

                #endregion Check LinkId and Select item
            }

            // Listeners are notified once for the final node. Its children are then loaded so the
            // located level is filled, and the tree scrolls to it.
            if (_selectedCategoryComponent != null)
            {
                RaisePropertyChanged(() => SelectedCategoryComponent);
                await RefreshComponentTree();
                ScrollToSelectedTreeNode();
            }
        }


        /// <summary>
        /// Loads the current node's children using the shared request. With no node selected it
        /// only toggles the busy state.
        /// </summary>
        public async Task RefreshComponentTree()
        {
            AddIsBusy();

            try
            {
                if (_selectedCategoryComponent != null)
                    await _selectedCategoryComponent.RefreshPMSComponentSystemAreaTree(_systemAreaTreeSearchRequest, new CancellationToken());
            }
            catch (OperationCanceledException)
            {
                // processing cancelled
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void ScrollToSelectedTreeNode()
        {
            // Searches the tree's item containers, including nested ones, for the selected node.
            // If no container is found, no scroll happens.
            var _selecteditem = treeView.ContainerFromItemRecursive(_selectedCategoryComponent);

            if (_selecteditem != null) _selecteditem.BringIntoView();
        }

        private bool CanClear()
        {
            return ComponentLookup != null && ComponentLookup.SelectedItem != null;
        }

        private void Clear()
        {
            // The selection is cleared only when one exists.
            if (ComponentLookup != null && ComponentLookup.SelectedItem != null) ComponentLookup.SelectedItem = null;
        }

        #endregion Private Methods

        #region Cleanup

        /// <summary>
        /// Each owned object is cleaned up and its reference dropped before the base cleanup runs.
        /// This includes the request handed to the constructor, which is treated as owned here.
        /// </summary>
        public override void Cleanup()
        {

            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            if (_contextOperations != null)
            {
                _contextOperations.Cleanup();
                _contextOperations = null;
            }

            if (_componentLookup != null)
            {
                _componentLookup.Cleanup();
                _componentLookup = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_systemAreaTreeSearchRequest != null)
            {
                _systemAreaTreeSearchRequest.Cleanup();
                _systemAreaTreeSearchRequest = null;
            }

            // Dropping the commands means a later access creates fresh instances.
            _locateComponentCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup

        /// <summary>
        /// Setting this changes the id used by later attribute, lookup and hierarchy calls. It does
        /// not change the request's own VesselId or the vessel name.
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

        /// <summary>
        /// Replacing the request affects later refreshes and locates but leaves the vessel id and
        /// name copied in the constructor unchanged.
        /// </summary>
        public SystemAreaTreeSearchRequest SystemAreaTreeSearchRequest
        {
            get { return _systemAreaTreeSearchRequest; }
            set
            {
                _systemAreaTreeSearchRequest = value;
                RaisePropertyChanged(() => SystemAreaTreeSearchRequest);
            }
        }
    }
}

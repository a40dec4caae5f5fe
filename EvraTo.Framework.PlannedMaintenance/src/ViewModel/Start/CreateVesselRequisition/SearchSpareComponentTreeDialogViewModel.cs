/*
 * Shows a vessel's system-area and component tree in a dialog, lets the user choose a component
 * node, and passes that node back through a callback. RefreshAsync reads the navigation parameter,
 * builds one root node named after the vessel, loads its children, and walks down a supplied
 * hierarchy path if there is one. The component lookup stores a component id;
 * LocateComponentCommand turns that id into a path from the vessel service and expands the tree
 * level by level to reach it. A static attached property captures the RadTreeView so the node that
 * was reached can be scrolled into view. RefreshAsync has to run first, because it creates the
 * tree collection that every later step reads.
 */
#region NameSpaces

using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

#endregion NameSpaces

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// The order type set in RefreshAsync decides which service call loads child nodes; the located
    /// path is kept in _componentHierarchy.
    /// </summary>
    public class SearchSpareComponentTreeDialogViewModel : BaseNavigationViewModel
    {
        #region Public Properties

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only when the value really changes, so choosing the same node
                // again does not reload its children.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent,
                       value))
                {
                    OnSelectedCategoryComponentChanged();
                }
            }
        }
        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get
            {
                return _componentNameLookup;
            }
            set
            {
                Set(() => ComponentNameLookup, ref _componentNameLookup, value);
            }
        }

        /// <summary>
        /// When this attached property is set on a RadTreeView in XAML, OnRadTreeViewChanged stores
        /// that element in the static field, so the view model can reach the control without a
        /// reference from the view.
        /// </summary>
        public static readonly DependencyProperty RadTreeViewProperty = DependencyProperty.RegisterAttached("TreeView", typeof(RadTreeView), typeof(SearchSpareComponentTreeDialogViewModel), new FrameworkPropertyMetadata(OnRadTreeViewChanged));
        /// <summary>
        /// Static, so every instance of this dialog shares it; the element that last set the
        /// property wins, and Cleanup clears it for all instances.
        /// </summary>
        static RadTreeView treeView = null;
        public static void SetTreeView(DependencyObject element, RadTreeView value)
        {
            element.SetValue(RadTreeViewProperty, value);
        }
        public static RadTreeView GetTreeView(DependencyObject element)
        {
            return (RadTreeView)element.GetValue(RadTreeViewProperty);
        }
        public static void OnRadTreeViewChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Stores the element the property is set on, not the assigned value; on any element
            // that is not a RadTreeView the field becomes null.
            treeView = obj as RadTreeView;
        }

        #endregion Public Properties

        #region PrivateFields

        /// <summary>
        /// Comes from the navigation parameter and receives the Entity of the chosen node when
        /// Select runs.
        /// </summary>
        private Action<ComponentCategoryTreeResponse> OnSelectedComponent;
        /// <summary>
        /// Only SpareRequisition and ConsumableRequisition cause GetChildNodes to load anything.
        /// </summary>
        private PurchaseOrderType _purchaseOrderType = PurchaseOrderType.SpareRequisition;
        private string _vesselId;
        private string _vesselName;
        private string _hierarchyTemplateId;
        private bool _useTreeWithComponentHierarchy;
        private bool _isBelvitoCatalogueAvailable;
        /// <summary>
        /// A path sorted by descending Index; TraverseThroughComponentAreaList follows it one entry
        /// per tree level.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Set by the lookup callback, and null when the lookup is cleared.
        /// </summary>
        private string _componentId;

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private ComponentLookupControlViewModel _componentNameLookup;
        private RelayCommand _selectCommand;
        private RelayCommand _locateComponentCommand;
        #endregion PrivateFields

        #region Constructors

        public SearchSpareComponentTreeDialogViewModel()
        : base("Hierarchy Explorer", "Hierarchy Explorer", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion Constructors
        #region Commands

        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first access; CanSelectComponent is checked again each time
                // RaiseCanExecuteChanged is called.
                return _selectCommand ?? (_selectCommand = new RelayCommand(SelectComponent, CanSelectComponent));
            }
        }
        public RelayCommand LocateComponentCommand
        {
            get
            {
                return _locateComponentCommand ?? (_locateComponentCommand = new RelayCommand(LocateComponent, CanLocateComponent));
            }
        }
        #endregion Commands

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            PMSNavigationParameter navigationParameter = parameter as PMSNavigationParameter;
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _vesselName = navigationParameter.VesselName;
                // OrderType must have a value; calling .Value on a null nullable throws
                // InvalidOperationException.
                _purchaseOrderType = navigationParameter.OrderType.Value;
                _hierarchyTemplateId = navigationParameter.HierarchyTemplateId;
                _useTreeWithComponentHierarchy = navigationParameter.UseTreeWithComponentHierarchy;
                _isBelvitoCatalogueAvailable = navigationParameter.IsBelvitoCatalogueAvailable;
                OnSelectedComponent = navigationParameter.OnSelectedComponentFromHierarchy;
                // If no hierarchy is supplied, an earlier _componentHierarchy stays in place and
                // SetSystemAreaTree still walks it.
                if (navigationParameter.SelectedTreeHierarchy != null && navigationParameter.SelectedTreeHierarchy.Any())
                {
                    // Example: entries with Index 1, 3 and 2 end up ordered 3, 2, 1.
                    _componentHierarchy = navigationParameter.SelectedTreeHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
                }
            }
            // With no vessel id, no lookup is built, so CanLocateComponent stays false until a
            // lookup exists.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, _vesselId, null, OnComponentNameChanged) { EnableSearchByTypeDropdown = false };
            }
            await SetSystemAreaTree();
        }

        /// <summary>
        /// Reading either property creates its command if needed, so both get their CanExecute
        /// state re-evaluated.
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
        }
        #endregion Public Methods

        #region Private Methods
        private async Task SetSystemAreaTree()
        {
            // The root node carries only the vessel name, so it stands for the vessel rather than
            // a component.
            ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = _vesselName }, NavigationContext, new ComponentCategoryTreeParameters() { IsComponentView = false, IsFinalSystemAreaCheckRequired = false }, false);
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }
            // Existing nodes are cleaned up before they are removed, so nodes left from an earlier
            // refresh are not simply dropped.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(categoryComponent);
            // This writes the backing field so the setter's fire-and-forget load does not start;
            // the view is notified by hand and the children are awaited on the next line.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            RaisePropertyChanged(() => SelectedCategoryComponent);

            await GetChildNodes().ConfigureAwait(true);

            // The tree is expanded to a component automatically only when a path has been
            // supplied.
            if (_componentHierarchy != null && _componentHierarchy.Any())
            {
                await LocateComponentAsync().ConfigureAwait(true);
            }
        }
        private void OnSelectedCategoryComponentChanged()
        {
            // Not awaited, so command state is refreshed before the children arrive.
            var task = GetChildNodes();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the children of the currently selected node into that node, using the vessel and
        /// tree options captured in RefreshAsync. It returns quietly when nothing is selected.
        /// </summary>
        private async Task GetChildNodes()
        {
            if (_selectedCategoryComponent == null)
            {
                return;
            }
            SystemAreaTreeSearchRequest systemAreaSearchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = _hierarchyTemplateId,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = _isBelvitoCatalogueAvailable,
            };
            AddIsBusy();
            // Each load releases the current token and takes another before calling the service. A
            // cancelled call ends in the empty catch, and the finally always matches AddIsBusy.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                if (_purchaseOrderType == PurchaseOrderType.SpareRequisition)
                {
                    await SelectedCategoryComponent.RefreshSparesRequisitionComponentSystemAreaTree(systemAreaSearchRequest, token).ConfigureAwait(true);
                }
                else if (_purchaseOrderType == PurchaseOrderType.ConsumableRequisition)
                {
                    await SelectedCategoryComponent.RefreshConsumablesRequisitionComponentSystemAreaTree(systemAreaSearchRequest, token).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The selected item's ComponentId is kept for GetSelectedComponentPathList; a null
        /// selection or entity clears it, and that later call then returns early.
        /// </summary>
        private void OnComponentNameChanged(BaseScrollItem<DataServices.Shared.Contracts.Purchasing.ComponentDetail> selectedComponent)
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
        private bool CanSelectComponent()
        {
            // Only a node with a non-blank ComponentId can be returned to the caller.
            return SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId);
        }
        private void SelectComponent()
        {
            if (OnSelectedComponent != null)
            {
                OnSelectedComponent(SelectedCategoryComponent.Entity);
            }
            // The dialog closes even when no callback was supplied.
            CloseAfterSave();
        }

        private bool CanLocateComponent()
        {
            // This depends on the lookup's own selected item, not on _componentId.
            return ComponentNameLookup != null && ComponentNameLookup.SelectedItem != null && ComponentNameLookup.SelectedItem.Entity != null;
        }

        private void LocateComponent()
        {
            // Fire-and-forget, because a RelayCommand action cannot be awaited.
            var task = LocateComponentAsync();
        }

        private async Task LocateComponentAsync()
        {
            // The path is fetched first, then followed, and the command state is refreshed only
            // after the walk ends.
            await GetSelectedComponentPathList().ConfigureAwait(true);
            await TraverseThroughComponentAreaList().ConfigureAwait(true);
            RaiseCommandChanges();
        }
        /// <summary>
        /// Asks the vessel service for the hierarchy path of _componentId, with no system area
        /// given. With a null id it returns early and leaves the previous path untouched.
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
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or null result, including one left empty by cancellation, clears the path,
            // so the traversal that follows does nothing.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
            else
            {
                _componentHierarchy = null;
            }
        }
        /// <summary>
        /// Starts at the root and, for each path entry, loads the current node's children and then
        /// moves into the matching child. Matching is tried in this order: TopSystemAreaId against
        /// SyaId (only when PgrId is blank), PtrId against ComponentId, PgrId against CategoryId,
        /// then ParentId against ComponentId. Example: for [A with TopSystemAreaId S1, B with PgrId
        /// G7], the walk loads the root's children and moves to S1, then loads S1's children and
        /// moves to G7. Finally it selects G7, loads its children and scrolls to it.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any())
            {
                return;
            }

            // The walk moves through the backing field, so the setter starts no extra loads; each
            // level is loaded by the awaited call inside the loop.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (ComponentHierarchyResponse item in _componentHierarchy)
            {
                await GetChildNodes().ConfigureAwait(true);
                if (item == null)
                {
                    // A null entry ends the walk before the selection notice and scroll, although
                    // the backing field may already point deeper in the tree.
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId)
                    && string.IsNullOrWhiteSpace(item.PgrId)
                    && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    // If no child matches PtrId, the node stays where it is; the PgrId and
                    // ParentId checks are not tried for this entry.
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
                if (SelectedCategoryComponent != null)
                {
                    // Marks the node as selected in the tree control.
                    SelectedCategoryComponent.IsSelected = true;
                }
                // Loads the target node's own children so it can show them once it is reached.
                await GetChildNodes().ConfigureAwait(true);
                ScrollToSelectedTreeNode();
            }
        }

        private void ScrollToSelectedTreeNode()
        {
            // ContainerFromItemRecursive finds the visual container of the node; if no tree view
            // was captured or no container is found, nothing scrolls.
            var item = treeView != null ? treeView.ContainerFromItemRecursive(SelectedCategoryComponent) : null;
            if (item != null)
            {
                item.BringIntoView();
            }
        }

        #endregion Private Methods

        #region IDisposable

        /// <summary>
        /// Only the selected node receives Cleanup; the collection is just dereferenced. Clearing
        /// the static tree view affects every instance. Nulled commands are recreated if they are
        /// read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }
            if (_categoryComponent != null)
            {
                _categoryComponent = null;
            }
            if (treeView != null)
            {
                treeView = null;
            }
            if (_componentNameLookup != null)
            {
                _componentNameLookup.Cleanup();
                _componentNameLookup = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy = null;
            }
            _selectCommand = null;
            _locateComponentCommand = null;
            base.Cleanup();
        }

        #endregion IDisposable
    }
}

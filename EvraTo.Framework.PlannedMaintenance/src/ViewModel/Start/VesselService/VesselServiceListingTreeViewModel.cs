/*
 * Lets the user pick a vessel service for an order line by browsing a vessel's system area and
 * component tree and listing the services under the selected node. RefreshAsync builds the service
 * list once from the OrderLineParameters and reads a vessel attribute that decides which tree
 * shape is requested. It then seeds the tree with a single root node named after the vessel.
 * Selecting a node loads its children and filters the service list by its ComponentId; on the
 * first load, when a ParentComponentId was given, the tree is walked down that component's
 * hierarchy path to preselect it. Choosing a service, or receiving a newly added one through the
 * messenger, hands it to the caller's callback and closes the view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselService
{
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Model.VesselDetails;

    public class VesselServiceListingTreeViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Private Members 

        /// <summary>
        /// Caller-supplied context (vessel, vessel name, callback, optional ParentComponentId);
        /// captured on every RefreshAsync call and later written to by NavigateCreateVesselService.
        /// </summary>
        private Common.Module.ViewModel.Data.OrderLineParameters _orderLineParameters;
        /// <summary>
        /// Taken from the parameters on first setup; RaiseSelectedServiceChanged invokes it only
        /// when it is set.
        /// </summary>
        public Action<Common.Module.ViewModel.PMSOrders.ServicesForOrderResponseViewModel> ServiceSelectionChanged;
        /// <summary>
        /// Path from the tree root to the target component, sorted by descending Index; stays null
        /// until a non-empty hierarchy is fetched.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Passed in every tree search request; it stays false unless the vessel attribute carries
        /// a true bit value.
        /// </summary>
        bool _useTreeWithComponentHierarchy = false;
        /// <summary>
        /// True until the drill-down walk reaches its end, so the walk runs only on child loads
        /// that happen before it completes.
        /// </summary>
        bool _locateComponent = true;
        bool _isSystemAreaTreeOpen = true;

        #endregion

        #region Generic Properties

        private VesselServiceScrollCollection _vesselServiceList;
        public VesselServiceScrollCollection VesselServiceList
        {
            get
            {
                return _vesselServiceList;
            }
            set
            {
                Set(() => VesselServiceList, ref _vesselServiceList, value);
            }
        }

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get => _categoryComponent; set => Set(() => CategoryComponent, ref _categoryComponent, value);
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set
            {
                // Set returns true only on an actual change, so reassigning the same node does not
                // reload its children or refilter the list.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedCategoryComponentChanged();
                }
            }
        }

        public bool IsSystemAreaTreeOpen
        {
            get => _isSystemAreaTreeOpen;
            set => Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
        }

        #endregion

        #region Commands
        private RelayCommand _selectServiceCommand;

        public RelayCommand SelectServiceCommand
        {
            get
            {
                // Commands are created lazily on first access, which is why RaiseCommandChanges
                // null-checks the backing fields.
                return _selectServiceCommand ?? (_selectServiceCommand = new RelayCommand(SelectService, CanSelectService));
            }
        }

        private RelayCommand _addNewServiceCommand;

        public RelayCommand AddNewServiceCommand
        {
            get
            {
                return _addNewServiceCommand ?? (_addNewServiceCommand = new RelayCommand(NavigateCreateVesselService, CanNavigateCreateVesselService));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Cleanup removes this same registration by instance and token; a service broadcast under
        /// that token is treated as the user's selection.
        /// </summary>
        public VesselServiceListingTreeViewModel() : base("Search Service", "Search Service", default)
        {
            // register to the update
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<ServicesForOrderResponseViewModel>(this, "NewServiceAdded", RaiseSelectedServiceChanged);
        }

        #endregion

        #region Generic Methods 

        /// <summary>
        /// Setup runs only while VesselServiceList is null and the parameter is an
        /// OrderLineParameters, so calling again keeps the existing list and tree.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            //set the Ovrational parameters for which creating the page, contract parameters will be sent
            _orderLineParameters = parameter as Common.Module.ViewModel.Data.OrderLineParameters;


            //create the page only once
            if (VesselServiceList == null && _orderLineParameters != null)
            {
                ServiceSelectionChanged = _orderLineParameters.ServiceSelectionChanged;

                VesselServiceList = new VesselServiceScrollCollection(NavigationContext, _orderLineParameters);
                // Selection in the list drives SelectServiceCommand's CanExecute.
                VesselServiceList.OnSelectionChanged = RaiseCommandChanges;
                // The collection can ask to close; OnRaiseCloseCalled closes only when it reports
                // true.
                VesselServiceList.RaiseCloseCalled += OnRaiseCloseCalled;

                // GetData returns once the root node is selected; the child load that the
                // SelectedCategoryComponent setter starts is not awaited, so the refresh below can
                // run while the tree is still loading.
                await GetData();

                //If component infortmation is  provided, fetch the records
                if (!string.IsNullOrWhiteSpace(_orderLineParameters.ParentComponentId))
                {
                    VesselServiceList.Refresh();
                }
            }
        }

        public override void RaiseCommandChanges()
        {


            if (_selectServiceCommand != null)
                _selectServiceCommand.RaiseCanExecuteChanged();
            if (_addNewServiceCommand != null)
                _addNewServiceCommand.RaiseCanExecuteChanged();
        }
        private void OnRaiseCloseCalled(bool canClose)
        {
            if (canClose)
                CloseAfterSave();
        }

        private async Task GetData()
        {

            // Drops the current token and creates a fresh one for the attribute request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            await CheckNewSysteamAreaComponentTreeApplicable(token);

        }

        /// <summary>
        /// The busy indicator covers only the request; the finally block clears it even when the
        /// request is cancelled.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(CancellationToken token)
        {
            List<Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                // Without a VesselId no request is made and the flag ends up false.
                if (!string.IsNullOrWhiteSpace(_orderLineParameters.VesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _orderLineParameters.VesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.IsSystemTreeViewComponentHierarchy }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Only an attribute whose lookup code matches IsSystemTreeViewComponentHierarchy
            // counts: a match with ValueBit true sets the flag, while a match with ValueBit null,
            // no match, or a cancelled request all give false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsSystemTreeViewComponentHierarchy)))
            {
                var specificAttribute = vesselSpecificAttribute?.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsSystemTreeViewComponentHierarchy));

                if (specificAttribute != null && specificAttribute.ValueBit != null)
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
            // Runs after the flag is final, because the child load triggered by selecting the root
            // reads it.
            SetSystemAreaTree();
        }

        private void SetSystemAreaTree()
        {
            // The root node carries only the vessel name; GetChildComponents later recognises it
            // by that name and clears the list rather than filtering it.
            var rootComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = _orderLineParameters.VesselName }, NavigationContext,
                new ComponentCategoryTreeParameters()
                {
                    IsComponentView = false,
                    IsFinalSystemAreaCheckRequired = false,
                }, false)
            { IsRootNode = true };


            if (CategoryComponent == null)
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);

            // Existing nodes get their Cleanup call before they are removed.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();

            CategoryComponent.Add(rootComponent);

            // Assigning through the property rather than the field fires
            // OnSelectedCategoryComponentChanged and so starts loading the root's children.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
        }

        private void OnSelectedCategoryComponentChanged()
        {
            // The task is discarded so the setter stays synchronous; the load finishes in the
            // background and raises command changes again when done.
            _ = GetChildComponents();

            RaiseCommandChanges();
        }

        private async Task GetChildComponents()
        {
            // Reached from Cleanup when the selection is set to null; only command state is
            // refreshed.
            if (_selectedCategoryComponent == null)
            {
                RaiseCommandChanges();
                return;
            }

            // Same request shape as in RefreshComponentTree; only UseTreeWithComponentHierarchy
            // varies, per vessel.
            SystemAreaTreeSearchRequest systemAreaSearchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _orderLineParameters.VesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = false,
            };

            if (systemAreaSearchRequest != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // Cancellation is swallowed, so the drill-down and list update below still run
                // with whatever children were loaded.
                try
                {
                    // call the search function, This can be run concurrently..
                    await Task.WhenAll(SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(systemAreaSearchRequest, token));
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

            }

            #region Raise the event to drill down

            // Component Drill Down
            if (!string.IsNullOrWhiteSpace(_orderLineParameters.ParentComponentId) && _locateComponent)
            {
                // Moves the selection field directly instead of the property, so the setter does
                // not re-enter this method at each level of the walk.
                await LocateComponentAsync();

            }
            #endregion


            // Any node other than the vessel root filters the list by its ComponentId; after a
            // drill-down the located node is selected here and the list shows its services. A node
            // whose name equals the vessel name is handled as the root.
            if (SelectedCategoryComponent != null && !SelectedCategoryComponent.Name.Equals(_orderLineParameters.VesselName))
            {
                // Set the Selecteda component for searching..
                if (SelectedCategoryComponent != null)
                {
                    VesselServiceList.SetComponent(SelectedCategoryComponent.ComponentId);
                }

                // Open the results
                VesselServiceList.Refresh();
            }
            //if vessel node clear the search record
            else if (VesselServiceList != null)
            {
                // Selecting the vessel root empties the list instead of searching the whole
                // vessel.
                VesselServiceList.Clear();
            }

            RaiseCommandChanges();
        }
        #endregion
        #region Drill Down Locate Component
        /// <summary>
        /// The path must be fetched before the walk starts, because the walk reads
        /// _componentHierarchy.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            await GetSelectedComponentPathList();

            await TraverseThroughComponentAreaList();
        }

        private async Task GetSelectedComponentPathList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // New token for the hierarchy request; cancellation leaves the local list empty.
            CancellationToken token = CreateCurrentCancelationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _orderLineParameters.VesselId, ComponentId = _orderLineParameters.ParentComponentId, SystemAreaId = null }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // An empty or cancelled result leaves _componentHierarchy as it was, so the walk uses
            // any earlier path or returns at once.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // The highest Index is visited first; for example, indexes 0, 1 and 2 are walked
                // in the order 2, 1, 0.
                _componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }

        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any())
            {
                return;
            }

            // The walk always restarts at the vessel root, whatever node was selected before.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            foreach (var item in _componentHierarchy)
            {
                // Loads the children of the current node before matching the step against them, so
                // each level is fetched just before it is searched.
                await RefreshComponentTree();
                // A null step ends the walk early and skips the final refresh, so _locateComponent
                // stays true and a later child load tries the drill-down again.
                if (item == null)
                {
                    // nothing to search the next component
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    // if the top system area id , set the value
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                    // The top system area step applies only when the step has no PgrId and a
                    // child's SyaId matches; otherwise the PtrId check and then the ParentId/PgrId
                    // checks are tried.
                    continue;
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    // A PtrId step with no matching child leaves the walk on the current node for
                    // the next step.
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                        // Proceed to the next level
                        continue;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    // The PgrId category match is tried before the ParentId component match.
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        // The ParentId branch moves to the child whose ComponentId is the step's
                        // ParentId, and this branch continues even when neither condition matched,
                        // so the walk stays on the current node for that step.
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                    continue;
                }
            }


            // The final refresh loads the located node's children. Clearing _locateComponent stops
            // further drill-downs, and the notification lets the view show the selection that was
            // set through the field.
            if (_selectedCategoryComponent != null)
            {
                await RefreshComponentTree();
                _locateComponent = false;
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }

        /// <summary>
        /// Always refreshes the node in SelectedCategoryComponent, which during the walk is the
        /// node the traversal has just moved to.
        /// </summary>
        private async Task RefreshComponentTree()
        {

            AddIsBusy();
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _orderLineParameters.VesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = null,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                GetBelvitoCategory = false,
            };
            try
            {
                // Takes the current token without replacing it, unlike GetData and
                // GetSelectedComponentPathList.
                await SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }


        #endregion End of Drill Down Locate Component

        #region Command Methods

        /// <summary>
        /// Needs both the list and a selected item; the list's OnSelectionChanged keeps this state
        /// current.
        /// </summary>
        private bool CanSelectService()
        {
            return VesselServiceList != null && VesselServiceList.SelectedItem != null;
        }

        private void SelectService()
        {
            RaiseSelectedServiceChanged(VesselServiceList.SelectedItem);
        }

        /// <summary>
        /// Shared by the command and the NewServiceAdded message, so a newly created service is
        /// returned the same way as one picked from the list.
        /// </summary>
        private void RaiseSelectedServiceChanged(ServicesForOrderResponseViewModel selectedItem)
        {
            if (ServiceSelectionChanged != null)
            {
                ServiceSelectionChanged(selectedItem);
            }

            // The view closes even when no callback was supplied.
            CloseAfterSave();
        }

        /// <summary>
        /// Nodes without a ComponentId, such as the vessel root, cannot get a new service.
        /// </summary>
        private bool CanNavigateCreateVesselService()
        {
            return SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId);
        }

        private void NavigateCreateVesselService()
        {
            // Sets the Search data from the Context itself..
            _orderLineParameters.ComponentId = SelectedCategoryComponent.ComponentId;
            // Writes into the same OrderLineParameters instance the caller passed in, then
            // navigates with it.
            _orderLineParameters.ComponentName = SelectedCategoryComponent.Name;

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewService(NavigationContext, _orderLineParameters);
        }

        #endregion End  of Command Methods

        #region Cleanup 
        public override void Cleanup()
        {
            // Must match the constructor's registration so the messenger stops calling into this
            // instance.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<ServicesForOrderResponseViewModel>(this, "NewServiceAdded", RaiseSelectedServiceChanged);

            if (VesselServiceList != null)
            {
                VesselServiceList.Cleanup();
                VesselServiceList = null;
            }

            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                // Setting null through the setter runs GetChildComponents, which returns early for
                // a null selection.
                SelectedCategoryComponent = null;
            }


            _selectServiceCommand = null;
            ServiceSelectionChanged = null;

            // Base cleanup runs last, after this view model's own collections are released.
            base.Cleanup();
        }


        #endregion Cleanup 
    }

}

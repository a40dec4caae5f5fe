/*
 * Shows a scrollable list of services that can be ordered for one vessel, filtered by component
 * and service name, with commands to pick a service for a requisition or to start creating a new
 * service. The order-line parameters passed to the constructor supply the vessel and any starting
 * component. Without them, no lookup, hierarchy explorer or messenger registration is set up, and
 * Refresh fetches nothing. A component can come from the lookup, from the hierarchy explorer popup
 * replying through the messenger, or, for certificate orders, from an asynchronous fetch by name.
 * Each component change updates private fields and re-evaluates the commands. Cleanup must run to
 * unregister from the messenger.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselService
{
    public class VesselServiceScrollCollection : BaseEntityCollection<ServicesForOrderResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Shared with the navigation targets: component, system area and inventory fields are
        /// written into this object just before it is handed on.
        /// </summary>
        private OrderLineParameters _ordelineParameters;
        /// <summary>
        /// Set by the host; it is invoked with true just before either navigation command leaves
        /// this list.
        /// </summary>
        public Action<bool> RaiseCloseCalled;
        /// <summary>
        /// Becomes true on the first search, which enables the add-new command even with no
        /// component chosen; nothing in this class sets it back to false.
        /// </summary>
        private bool _isSearched;
        private RelayCommand _searchVesselServiceCommand;
        private string _vesselId;
        private bool _initialLoad;
        private RelayCommand _addNewServiceCommand;

        private string _serviceName;

        public string ServiceName
        {
            get { return _serviceName; }
            set
            {
                // Set returns true only when the value actually changed, so the search command is
                // re-evaluated only on real edits.
                if (Set(() => ServiceName, ref _serviceName, value))
                {
                    SearchVesselServiceCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Component filter sent by Refresh. A non-blank value also enables searching and adding a
        /// new service.
        /// </summary>
        private string _componentId;
        private string _componentName;

        private ComponentLookupControlViewModel _componentNameLookup;
        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get { return _componentNameLookup; }
            set { Set(() => ComponentNameLookup, ref _componentNameLookup, value); }
        }

        private HierarchyExplorerParameter _parameter;
        private RelayCommand _selectCommand;
        private RelayCommand _hierarchyExplorerCommand;
        #endregion
        #region
        /// <summary>
        /// Each command is created on first access. Cleanup nulls the backing fields, so a later
        /// access would build a fresh command.
        /// </summary>
        public RelayCommand SearchVesselServiceCommand => _searchVesselServiceCommand ?? (_searchVesselServiceCommand = new RelayCommand(SearchVesselService, CanSearchVesselService));

        public RelayCommand AddNewServiceCommand => _addNewServiceCommand ?? (_addNewServiceCommand = new RelayCommand(NavigateCreateVesselService, CanNavigateCreateVesselService));
        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(NavigateCreateVesselServiceRequisition, CanCreateVesselServiceRequisition));
        public RelayCommand HierarchyExplorerCommand => _hierarchyExplorerCommand ?? (_hierarchyExplorerCommand = new RelayCommand(HierarchyExplorer));
        #endregion
        #region Constructor
        public VesselServiceScrollCollection(INavigationContext context, OrderLineParameters ordelineParameters) : base(context)
        {
            _ordelineParameters = ordelineParameters;
            if (_ordelineParameters != null)
            {
                _vesselId = _ordelineParameters.VesselId;
                _componentId = _ordelineParameters.ParentComponentId;
                // Starts with an empty component. Later picks in the lookup reach
                // SelectedComponentChanged.
                ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, _vesselId, new ComponentDetail() { }, SelectedComponentChanged);
                ComponentNameLookup.EnableSearchByTypeDropdown = false;
                InitialiseHierarchyExplorer();
                // Certificate orders look up a component by a fixed name. The task is not awaited,
                // so the selection and refresh happen after the constructor has returned.
                if (_ordelineParameters.IsFromCertificate && ComponentNameLookup != null)
                {
                    Task _initialTask = GetComponentByVesIdAndName();
                }
                // A supplied parent component is preselected and the list is loaded at once. Both
                // this branch and the certificate fetch can run.
                if (ComponentNameLookup != null && !string.IsNullOrWhiteSpace(_ordelineParameters.ParentComponentId))
                {
                    ComponentNameLookup.SelectedItem = new BaseScrollItem<ComponentDetail>(new ComponentDetail() { ComponentId = _ordelineParameters.ParentComponentId, ComponentName = _ordelineParameters.ComponentName });
                    this.Refresh();
                }

                // The token is this collection's ID plus the selection description. Cleanup must
                // unregister with the identical token, and the explorer parameter carries the same
                // ID so replies come back here.
                Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(Common.Model.HierarchySelection.ComponentSelection), RecieveObject);
            }
        }

        public VesselServiceScrollCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();
                this.Add(new ServicesForOrderResponseViewModel(new ServicesForOrderResponse() { ComponentName = "Main Engine", ServiceName = "Cleaning", ServiceUnit = "Service", Description = "Need to clean the Thermal part of the Engine" }, context));
            }
        }

        /// <summary>
        /// Opens the explorer at the currently selected component, or with no component when
        /// nothing is selected.
        /// </summary>
        private void HierarchyExplorer()
        {
            if (ComponentNameLookup != null && ComponentNameLookup.SelectedItem != null && ComponentNameLookup.SelectedItem.Entity != null)
            {
                _parameter.ComponentId = ComponentNameLookup.SelectedItem.Entity.ComponentId;
            }
            else
            {
                _parameter.ComponentId = null;
            }
            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, _parameter);
        }

        private void RecieveObject(object recievedObject)
        {
            // Messages of any other type are ignored, so only explorer mapping details change the
            // selection.
            if (recievedObject == null) return;
            if (recievedObject is HierarchyExplorerMappingDetailViewModel)
            {
                HierarchyExplorerMappingDetailViewModel data = recievedObject as HierarchyExplorerMappingDetailViewModel;
                ComponentNameLookup.SelectedItem = new BaseScrollItem<ComponentDetail>(new ComponentDetail()
                {
                    ComponentId = data.PtrId,
                    ComponentName = data.ComponentName,
                    IsCriticalComponent = data.IsCritical,
                    Maker = data.Maker,
                    Position = data.Position,
                }, NavigationContext);
            }
        }

        /// <summary>
        /// Cancels any earlier request and marks the list busy. A cancelled call is swallowed and
        /// leaves the result null, so nothing is selected. A found component becomes the selection
        /// and filter, and the list reloads.
        /// </summary>
        public async Task GetComponentByVesIdAndName()
        {
            ReleaseCurrentCancelationToken();
            ComponentDetail result = null;
            AddIsBusy();
            try
            {
                GetComponentByVesIdAndNameRequest request = new GetComponentByVesIdAndNameRequest
                {
                    VesselId = _ordelineParameters.VesselId,
                    ComponentName = "Class Survey",

                };
                result = await VMService.DataService.VesselServiceCoreAPI.GetComponentByVesIdAndName(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                ComponentNameLookup.SelectedItem = new BaseScrollItem<ComponentDetail>(result, NavigationContext);
                _componentId = result.ComponentId;
                _componentName = result.ComponentName;
                this.Refresh();
            }
        }

        private void SelectedComponentChanged(BaseScrollItem<ComponentDetail> selectedComponent)
        {
            // Any selection without a non-blank ComponentId, including a cleared lookup, clears
            // both the id and the name, which removes the component filter.
            if (selectedComponent != null && selectedComponent.Entity != null && !string.IsNullOrWhiteSpace(selectedComponent.Entity.ComponentId))
            {
                _componentId = selectedComponent.Entity.ComponentId;
                _componentName = selectedComponent.Entity.ComponentName;
            }
            else
            {
                _componentId = null;
                _componentName = null;
            }
            RaiseCommandChanges();
        }

        private void NavigateCreateVesselServiceRequisition()
        {
            CallRaiseCloseCalled();
            // A parent component takes priority over the row's own component. For example, parent
            // "P1" and row component "C7" give ComponentId "P1". The name, system area and
            // inventory id always come from the selected row.
            _ordelineParameters.ComponentId = string.IsNullOrWhiteSpace(_ordelineParameters.ParentComponentId) ? SelectedItem.ComponentId : _ordelineParameters.ParentComponentId;
            _ordelineParameters.ComponentName = SelectedItem.ComponentName;
            _ordelineParameters.SystemAreaId = SelectedItem.SystemAreaId;
            _ordelineParameters.VesselInventoryId = SelectedItem.VesInventoryId;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(_ordelineParameters);
        }
        private void CallRaiseCloseCalled()
        {
            if (RaiseCloseCalled != null)
            {
                RaiseCloseCalled(true);
            }
        }

        /// <summary>
        /// Needs both a selected row and order-line parameters, because the execute path writes
        /// into those parameters.
        /// </summary>
        private bool CanCreateVesselServiceRequisition()
        {
            return SelectedItem != null && _ordelineParameters != null;
        }

        private bool CanNavigateCreateVesselService()
        {
            // Example: with no component and no search yet, adding is disabled; after one search
            // it stays enabled.
            return _isSearched || !string.IsNullOrWhiteSpace(_componentId);
        }

        private void SearchVesselService()
        {
            // The flag is set before RaiseCommandChanges so the add-new command sees it as
            // enabled.
            _isSearched = true;
            this.Refresh();
            RaiseCommandChanges();
        }
        private void NavigateCreateVesselService()
        {
            CallRaiseCloseCalled();
            // The parameters' component is overwritten only when one is chosen; otherwise the
            // parameters keep the component they arrived with.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                _ordelineParameters.ComponentId = _componentId;
                _ordelineParameters.ComponentName = _componentName;
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewService(_ordelineParameters.NavigationContext, _ordelineParameters);
        }

        private bool CanSearchVesselService()
        {
            return !string.IsNullOrWhiteSpace(ServiceName) || !string.IsNullOrWhiteSpace(_componentId);
        }

        #endregion

        /// <summary>
        /// Uses this collection's ID so the explorer's reply reaches RecieveObject through the
        /// token registered in the constructor.
        /// </summary>
        private void InitialiseHierarchyExplorer()
        {
            _parameter = new HierarchyExplorerParameter(_vesselId, _ordelineParameters.VesselName, ID, Common.Model.HierarchySelection.ComponentSelection)
            {
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance)
            };
        }

        /// <summary>
        /// Changes only the filter id, not the name, and does not reload the list; a search or
        /// refresh is needed to apply it.
        /// </summary>
        public void SetComponent(string componentId)
        {
            _componentId = componentId;
            RaiseCommandChanges();
        }


        #region Common Methods
        /// <summary>
        /// The request combines the vessel with the current component and service name. A blank
        /// vessel or missing order-line parameters leave the result null.
        /// </summary>
        protected async override Task Refresh(CancellationToken token)
        {
            List<ServicesForOrderResponse> result = null;
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                ServicesForOrderRequest request = new ServicesForOrderRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    ServiceName = ServiceName
                };
                try
                {
                    if (_ordelineParameters != null)
                    {
                        result = await VMService.DataService.SSMarinePMSOrdersAPI.GetServicesForOrder(request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // A null or empty result adds no rows here.
            if (result != null && result.Any())
            {
                this.AddRange(result.Select(x => new ServicesForOrderResponseViewModel(x, NavigationContext)));
            }
            _initialLoad = true;
        }

        /// <summary>
        /// All three commands depend on component, search state or selection, so they are
        /// re-evaluated together before the base class's own updates.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            SelectCommand?.RaiseCanExecuteChanged();
            AddNewServiceCommand?.RaiseCanExecuteChanged();
            SearchVesselServiceCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public Action OnSelectionChanged;

        /// <summary>
        /// Forwards selection changes to the host's callback, if one is set.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            OnSelectionChanged?.Invoke();
        }

        public override void Cleanup()
        {
            // Must use the same token as the registration in the constructor, or the messenger
            // keeps a reference to this collection.
            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(Common.Model.HierarchySelection.ComponentSelection), RecieveObject);

            if (_selectCommand != null) { _selectCommand = null; }
            if (_addNewServiceCommand != null) { _addNewServiceCommand = null; }
            if (_searchVesselServiceCommand != null) { _searchVesselServiceCommand = null; }
            if (RaiseCloseCalled != null) { RaiseCloseCalled = null; }
            // The explorer parameter has its own Cleanup, which runs before the reference is
            // dropped.
            if (_parameter != null) { _parameter.Cleanup(); _parameter = null; }
            if (OnSelectionChanged != null) { OnSelectionChanged = null; }
            base.Cleanup();
        }

        #endregion

    }
}

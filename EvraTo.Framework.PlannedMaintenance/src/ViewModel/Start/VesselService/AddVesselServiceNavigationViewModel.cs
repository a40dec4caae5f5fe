/*
 * Drives an "Add New Service" screen that creates a vessel service for a component and then hands
 * the result back to the flow that opened it. RefreshAsync reads the incoming OrderLineParameters,
 * builds the component lookup and the service editor, and loads the component header and
 * system-area path when a component id is given. The component can be picked in the lookup or
 * returned from the hierarchy explorer through the messenger. The service editor's save result
 * then goes one of two ways: for a certificate flow it opens a new requisition, otherwise it
 * broadcasts the new service under the "NewServiceAdded" token. Either way the screen closes, and
 * Cleanup unregisters the messenger and detaches the editor events that RefreshAsync attached.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using NavigationContextDefault = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselService
{
    public class AddVesselServiceNavigationViewModel : BaseNavigationViewModel
    {
        #region Local Fields

        /// <summary>
        /// Parameters from the last RefreshAsync. SaveService reads VesselId from them, and the
        /// certificate branch of the save handler fills them in and passes them on to requisition
        /// creation.
        /// </summary>
        private OrderLineParameters _ordelineParameters;
        /// <summary>
        /// Stays null until InitialiseHierarchyExplorer finds a vessel id and name. While it is
        /// null the hierarchy explorer command does nothing.
        /// </summary>
        private HierarchyExplorerParameter _hierarchyParameter;
        private ComponentSearchResponseViewModel _componentDetails;
        private ComponentLookupControlViewModel _componentNameLookup;
        private VesselServiceRequestViewModel _serviceDetails;
        /// <summary>
        /// Display path built by GetSystemAreaPath from the component's system-area hierarchy,
        /// outermost area first and joined with " &gt; ".
        /// </summary>
        private string _systemAreaPath;
        private RelayCommand _cancelCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _hierarchyExplorerCommand;

        #endregion Local Fields

        #region Properties

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                this.Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get { return _componentNameLookup; }
            set
            {
                this.Set(() => ComponentNameLookup, ref _componentNameLookup, value);
            }
        }

        public VesselServiceRequestViewModel ServiceDetails
        {
            get { return _serviceDetails; }
            set
            {
                this.Set(() => ServiceDetails, ref _serviceDetails, value);
            }
        }

        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set
            {
                this.Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }

        #endregion Properties

        #region Commands

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // The command is enabled only while CanSaveService reports unsaved changes.
                // RaiseCommandChanges re-queries it whenever the service editor changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveService, CanSaveService));
            }
        }

        public RelayCommand HierarchyExplorerCommand
        {
            get
            {
                return _hierarchyExplorerCommand ?? (_hierarchyExplorerCommand = new RelayCommand(HierarchyExplorer));
            }
        }

        #endregion Commands

        #region Constructor

        public AddVesselServiceNavigationViewModel()
            : base("Add New Service", "Add New Service")
        {
            // Design-time sample data so the designer can render the layout without a data
            // service.
            if (IsInDesignMode)
            {
                INavigationContext context = NavigationContextDefault.DesignContext();
                ComponentDetails = new ComponentSearchResponseViewModel(new ComponentSearchResponse
                {
                    ComponentName = "Main Engine",
                    Model = "Model 1",
                    ComponentPosition = "Postion 1",
                    ComponentClassCode = "A1235",
                    MakerName = "Maker 1"
                }, context);
                ComponentNameLookup = new ComponentLookupControlViewModel(context, "", null, null);
                ComponentNameLookup.SelectedItem = new BaseScrollItem<ComponentDetail>(new ComponentDetail { ComponentName = "Main Engine" });
                ServiceDetails = new VesselServiceRequestViewModel(new VesselServiceRequest
                {
                    ServiceName = "Pipe cleaning",
                    ServiceDescription = "Clean the pipe throughly and rinse it with the anti- rusting powder."
                }, context);
                SystemAreaPath = "Main Propulsion and Man overs > Main Engine > Main unit cylinders > Cylinders";
            }

            // Messenger for hierarchy explorer
            Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.ComponentSelection), RecieveObject);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Does nothing unless the parameter is an OrderLineParameters. The lookup is rebuilt on
        /// every call, but the service editor is created only once, so its event handlers are
        /// attached only once.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            _ordelineParameters = parameter as OrderLineParameters;
            if (_ordelineParameters != null)
            {
                // SeletedComponentChanged is passed in as the lookup's selection callback, which
                // keeps ServiceDetails' component id and name in step with the lookup.
                ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, _ordelineParameters.VesselId, new ComponentDetail(), SeletedComponentChanged)
                {
                    EnableSearchByTypeDropdown = false
                };
                if (ServiceDetails == null)
                {
                    ServiceDetails = new VesselServiceRequestViewModel(NavigationContext);
                    ServiceDetails.PropertyChanged += ServiceDetails_PropertyChanged;
                    ServiceDetails.SaveExecuted += ServiceDetails_SaveExecuted;
                }
                // With a preselected component id, the header is loaded first and its id and name
                // are then pushed into the lookup. If the load returned nothing, the lookup stays
                // empty.
                if (ComponentNameLookup != null && !string.IsNullOrWhiteSpace(_ordelineParameters.ComponentId))
                {
                    await GetComponentDetails(_ordelineParameters.ComponentId);
                    if (ComponentDetails != null)
                    {
                        ComponentNameLookup.SelectedItem = new BaseScrollItem<ComponentDetail>(new ComponentDetail
                        {
                            ComponentId = ComponentDetails.ComponentId,
                            ComponentName = ComponentDetails.ComponentName
                        });
                    }
                }
                InitialiseHierarchyExplorer();             
            }
        }

        public override bool CanClose()
        {
            // The screen refuses to close while any load or save has the busy counter raised.
            return !IsBusy;
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void Cancel()
        {
            // Dirty flags are cleared on this view model and on the navigation context before
            // Close, so changes that are being abandoned are no longer marked unsaved.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            Close();
        }

        /// <summary>
        /// Any change in the service editor marks this screen dirty and re-evaluates SaveCommand,
        /// which is what enables saving.
        /// </summary>
        private void ServiceDetails_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Acts only when the event reports success (Data is true).
        /// </summary>
        private void ServiceDetails_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                if (_ordelineParameters.IsFromCertificate)
                {
                    if(_ordelineParameters != null && ComponentDetails != null)
                    {
                        // A parent component id, when present, takes precedence over the loaded
                        // component's id. The parameters are then reset for a new, non-edit
                        // requisition with no order number before navigating.
                        _ordelineParameters.ComponentId = string.IsNullOrWhiteSpace(_ordelineParameters.ParentComponentId) ? ComponentDetails.ComponentId : _ordelineParameters.ParentComponentId;
                        _ordelineParameters.ComponentName = ComponentDetails.ComponentName;
                        _ordelineParameters.SystemAreaId = ComponentDetails.SystemAreaId;
                        _ordelineParameters.VesselInventoryId = ServiceDetails.VesselInventoryId;
                        _ordelineParameters.OrderNumber = null;
                        _ordelineParameters.IsEditMode = false;
                        _ordelineParameters.IsNewService = true;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(_ordelineParameters);
                        CloseAfterSave();
                    }
                }
                else
                {
                    // Outside the certificate flow, the saved service is packed into an order-line
                    // response. Other listeners receive it through the "NewServiceAdded" messenger
                    // token instead of navigation.
                    var serviceDetails = new EvraTo.Framework.Common.Model.Marine.PMSOrders.ServicesForOrderResponse
                    {
                        VesInventoryId = ServiceDetails.VesselInventoryId,
                        ComponentId = ServiceDetails.ComponentId,
                        ServiceName = ServiceDetails.ServiceName,
                        Description = ServiceDetails.ServiceDescription,
                        ServiceUnit = ServiceDetails.ServiceUnit,
                        ComponentName = ServiceDetails.ComponentName
                    };
                    // Component header fields are copied only when a header was loaded; otherwise
                    // those fields stay unset.
                    if (ComponentDetails != null)
                    {
                        serviceDetails.Position = ComponentDetails.ComponentPosition;
                        serviceDetails.Maker = ComponentDetails.MakerName;
                        serviceDetails.Designer = ComponentDetails.Designer;
                        serviceDetails.ClassCode = ComponentDetails.ComponentClassCode;
                        serviceDetails.SerialNumber = ComponentDetails.SerialNo;
                        serviceDetails.SystemAreaId = ComponentDetails.SystemAreaId;
                    }
                    var sftoResponse = new ServicesForOrderResponseViewModel(serviceDetails, NavigationContext);
                    Messenger.Default.Send(sftoResponse, "NewServiceAdded");
                    CloseAfterSave();
                }
            }
        }

        private void SaveService()
        {
            // If validation fails, nothing is saved and the busy counter is simply released. The
            // unit is fixed to "serv" on every save. The returned task is not awaited, so
            // RemoveIsBusy runs as soon as Save hands back its task.
            AddIsBusy();          
            if (ServiceDetails.Validate())
            {
                ServiceDetails.VesselId = _ordelineParameters.VesselId;
                ServiceDetails.ServiceUnit = "serv";
                var task = ServiceDetails.Save();
            }
            RemoveIsBusy();
        }

        private bool CanSaveService()
        {
            // True when either this screen or the service editor has unsaved changes. It is false
            // while ServiceDetails is still null.
            return IsDirty || (ServiceDetails != null && ServiceDetails.IsDirty);
        }

        private void SeletedComponentChanged(BaseScrollItem<ComponentDetail> selectedComponent)
        {
            if (ServiceDetails != null)
            {
                // A selection without a usable component id is treated like clearing the
                // selection. That empties the editor's component fields and the loaded header.
                if (selectedComponent != null && selectedComponent.Entity != null && !string.IsNullOrWhiteSpace(selectedComponent.Entity.ComponentId))
                {
                    ServiceDetails.ComponentId = selectedComponent.Entity.ComponentId;
                    ServiceDetails.ComponentName = selectedComponent.Entity.ComponentName;
                    if (!string.IsNullOrWhiteSpace(ServiceDetails.ComponentId))
                    {
                        // The header load is started without awaiting, so ComponentDetails and
                        // SystemAreaPath update after this callback returns.
                        var task = GetComponentDetails(ServiceDetails.ComponentId);
                    }
                }
                else
                {
                    ServiceDetails.ComponentId = null;
                    ServiceDetails.ComponentName = null;
                    ComponentDetails = null;
                }
            }
        }
        /// <summary>
        /// Uses the screen's current cancellation token for both the header call and the area-path
        /// call. A cancelled header call leaves componentDetail null, so ComponentDetails and
        /// SystemAreaPath keep their previous values.
        /// </summary>
        async private Task GetComponentDetails(string componentId)
        {
            ComponentSearchResponse componentDetail = null;
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(componentId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                await GetSystemAreaPath(token, componentDetail);
            }
        }

        /// <summary>
        /// Starts from an empty list, so a missing SystemAreaId or a cancelled call produces an
        /// empty path rather than a null one.
        /// </summary>
        async private Task GetSystemAreaPath(CancellationToken cancelToken, ComponentSearchResponse component)
        {
            AddIsBusy();
            List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();
            try
            {
                if (component != null && !string.IsNullOrWhiteSpace(component.SystemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(component.SystemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Intentionally left blank
            }
            finally
            {
                RemoveIsBusy();
            }
            string _systemAreaPathAppending = "";
            if (areaPathList != null && areaPathList.Any())
            {
                int counter = 1;
                int hirerachialCount = areaPathList.Count;
                // Areas are ordered by descending Index, and every area except the last is
                // followed by " > ". For example, A (Index 0), B (Index 1) and C (Index 2) give a
                // count of 3: counters 1 and 2 append "C > " and "B > ", and counter 3 appends
                // "A", giving "C > B > A".
                foreach (var item in areaPathList.OrderByDescending(x => x.Index).ToList())
                {
                    if (counter < hirerachialCount)
                    {
                        _systemAreaPathAppending = _systemAreaPathAppending + item.SystemArea + " > ";
                    }
                    else
                    {
                        _systemAreaPathAppending = _systemAreaPathAppending + item.SystemArea;
                    }
                    counter++;
                }
            }
            SystemAreaPath = _systemAreaPathAppending;
        }

        #region Hierarchy Explorer

        private void InitialiseHierarchyExplorer()
        {
            // The explorer parameter is built only when both vessel id and vessel name are
            // present. Otherwise HierarchyExplorerCommand stays inactive.
            if (_ordelineParameters != null && !string.IsNullOrWhiteSpace(_ordelineParameters.VesselId) && !string.IsNullOrWhiteSpace(_ordelineParameters.VesselName))
            {
                _hierarchyParameter = new HierarchyExplorerParameter(_ordelineParameters.VesselId, _ordelineParameters.VesselName, ID, HierarchySelection.ComponentSelection)
                {
                    PopupOriginModule = VesselModules.PlannedMaintenance.GetKeyValue()
                };
            }
        }

        private void HierarchyExplorer()
        {
            if (_hierarchyParameter == null)
            {
                return;
            }
            // The explorer receives the component currently chosen in the lookup, or null when
            // nothing is chosen.
            if (ComponentNameLookup != null && ComponentNameLookup.SelectedItem != null && ComponentNameLookup.SelectedItem.Entity != null)
            {
                _hierarchyParameter.ComponentId = ComponentNameLookup.SelectedItem.Entity.ComponentId;
            }
            else
            {
                _hierarchyParameter.ComponentId = null;
            }
            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, _hierarchyParameter);
        }

        /// <summary>
        /// Receives the hierarchy explorer mapping details from the selected popup
        /// </summary>
        private void RecieveObject(object recievedObject)
        {
            if (recievedObject != null)
            {
                // Anything other than a HierarchyExplorerMappingDetailViewModel on this token is
                // ignored. The explorer's PtrId becomes the component id of the new lookup
                // selection.
                if (recievedObject is HierarchyExplorerMappingDetailViewModel)
                {
                    HierarchyExplorerMappingDetailViewModel explorerResponse = recievedObject as HierarchyExplorerMappingDetailViewModel;
                    ComponentNameLookup.SelectedItem = new BaseScrollItem<ComponentDetail>(new ComponentDetail()
                    {
                        ComponentId = explorerResponse.PtrId,
                        ComponentName = explorerResponse.ComponentName,
                        IsCriticalComponent = explorerResponse.IsCritical,
                        Maker = explorerResponse.Maker,
                        Position = explorerResponse.Position
                    }, NavigationContext);
                }
            }
        }

        #endregion Hierarchy explorer

        public override void Cleanup()
        {
            // Unregisters with the same token used in the constructor. Editor events are detached
            // before the editor is cleaned up and released.
            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.ComponentSelection), RecieveObject);
            if (ServiceDetails != null)
            {
                ServiceDetails.PropertyChanged -= ServiceDetails_PropertyChanged;
                ServiceDetails.SaveExecuted -= ServiceDetails_SaveExecuted;
                ServiceDetails.Cleanup();
                ServiceDetails = null;
            }
            if (ComponentNameLookup != null)
            {
                ComponentNameLookup.CleanupItems();
                ComponentNameLookup.Clear();
                ComponentNameLookup.Cleanup();
                ComponentNameLookup = null;
            }
            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }
            if (_ordelineParameters != null)
            {
                _ordelineParameters.Cleanup();
                _ordelineParameters = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_hierarchyParameter != null)
            {
                _hierarchyParameter.Cleanup();
                _hierarchyParameter = null;
            }
            _hierarchyExplorerCommand = null;

            base.Cleanup();
        }
        #endregion Methods
    }
}

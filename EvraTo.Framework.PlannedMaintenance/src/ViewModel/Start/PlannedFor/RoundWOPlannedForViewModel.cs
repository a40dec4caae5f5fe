/*
 * A view model for a "Planned For" screen on a round work order, where the due date can be moved
 * out by a limited number of days. RefreshAsync reads the navigation parameter and builds the note
 * text. It then loads the vessel's planned-for day limit, then the work order, component
 * hierarchy, component header and planned-for details in parallel, and finally the vessel header.
 * The planned-for response view model calls back through ExternalChanges so the Save command's
 * enabled state follows user edits. Save validates, marks the response for saving and posts its
 * entity. On success it sends a bool message keyed by the parent id, shows a confirmation and
 * closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PlannedFor
{
    public class RoundWOPlannedForViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _vesselId;
        private string _workOrderId;
        private string _componentId;
        private string _parentId;
        private string _jobId;
        private int _validDays;
        /// <summary>
        /// Upper day limit read from a vessel attribute; stays 0 until loaded, and is reset to 0
        /// when the stored text does not parse.
        /// </summary>
        private int _plannedForMaxLimit;
        private string _importantNote;
        private RoundWOPlannedForResponseViewModel _workOrderResponse;
        private RoundsReportWorkOrderViewModel _workOrderDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;

        private RelayCommand _saveCommand;
        private RelayCommand _viewOfficeJobDescriptionCommand;
        private RelayCommand _navigateComponentDetailCommand;
        #endregion

        #region Properties
        public string ImportantNote
        {
            get { return _importantNote; }
            set { Set(() => ImportantNote, ref _importantNote, value); }
        }
        public RoundWOPlannedForResponseViewModel WorkOrderResponse { get { return _workOrderResponse; } set { Set(() => WorkOrderResponse, ref _workOrderResponse, value); } }
        public RoundsReportWorkOrderViewModel WorkOrderDetails { get { return _workOrderDetails; } set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); } }
        public VesselHeaderDetailViewModel VesselHeaderDetail { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy { get { return _componentHierarchy; } set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); } }
        public ComponentSearchResponseViewModel ComponentDetails { get { return _componentDetails; } set { Set(() => ComponentDetails, ref _componentDetails, value); } }

        /// <summary>
        /// Created on first access; its enabled state comes from CanSave and is re-evaluated by
        /// RaiseCommandChanges.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }
        public RelayCommand ViewOfficeJobDescriptionCommand { get { return _viewOfficeJobDescriptionCommand ?? (_viewOfficeJobDescriptionCommand = new RelayCommand(ViewJobDescription)); } }
        public RelayCommand NavigateComponentDetailCommand { get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); } }
        #endregion

        #region Constructor
        public RoundWOPlannedForViewModel() : base("Planned For", "Planned For", null)
        {
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = NavigationContext.DesignContext();
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Loads all screen data for the given navigation parameter; cancellation is swallowed,
        /// other exceptions propagate after the busy mark is removed.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters must be read first, because the note text and every loader below depend
            // on the extracted ids and day count.
            ExtractParameters(parameter);
            SetImportantNote();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // The limit is awaited before the parallel loads because GetRoundsWO passes
                // _plannedForMaxLimit into the response view model; running them together could
                // hand it a stale value.
                await GetPlannedForMaxLimit(token);
                await Task.WhenAll(GetWorkOrderDetails(token),
                                   GetComponentHierarchy(token),
                                   GetComponentDetails(token),GetRoundsWO(token));
                // The header load takes no token and runs only after the parallel loads finish.
                await GetVesselHeaderDetail();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Both checks run when a response exists: the response's Validate is called before
        /// base.Validate, so its own validation state is updated even when the base check fails.
        /// With no response, only the base result counts.
        /// </summary>
        public override bool Validate()
        {
            bool valid = true;
            if (_workOrderResponse != null)
            {
                valid = _workOrderResponse.Validate();
            }

            return base.Validate() && valid;
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Job texts come from the loaded planned-for response and are null if it has not been
        /// loaded yet.
        /// </summary>
        private void ViewJobDescription()
        {
            PMSNavigationParameter navigateParameter = new PMSNavigationParameter()
            {
                JobDescription = _workOrderResponse?.JobDescription,
                JobGuidelineText = _workOrderResponse?.GuidelineText,
                JobId = _jobId,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewJobDescription(NavigationContext, navigateParameter);
        }

        /// <summary>
        /// After this returns, WorkOrderDetails is always non-null: missing ids or a cancelled call
        /// leave an empty view model in place of loaded data.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            RoundsReportWorkOrder workOrderDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    workOrderDetail = await VMService.DataService.VesselPMSService.GetRoundsWODetailForReport(_vesselId, _workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }


            if (workOrderDetail != null)
            {
                WorkOrderDetails = new RoundsReportWorkOrderViewModel(workOrderDetail, NavigationContext);
            }
            else
            {
                WorkOrderDetails = new RoundsReportWorkOrderViewModel(NavigationContext);
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            var componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                // Both the vessel and the component id are required; otherwise the empty list
                // leads to ComponentHierarchy being set to null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Reversed by Index, so entries with indices 0, 1, 2 end up in the order 2, 1, 0;
                // the property is assigned twice, raising two change notifications.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }

            // Unlike the other loaders, a missing or cancelled result leaves the previous
            // ComponentDetails untouched.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Any other parameter type leaves the ids from an earlier refresh in place.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter p)
            {
                _vesselId = p.VesselId;
                _parentId = p.ParentId;
                _workOrderId = p.WorkOrderId;
                _componentId = p.ComponentId;
                _jobId = p.JobId;
                _validDays = p.ValidDays;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes, with only its
            // vessel id updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            // A separate busy mark is kept while the header loads; it is removed even if
            // RefreshDetail throws.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetPlannedForMaxLimit(CancellationToken token)
        {
            // Only the planned-for day-limit attribute is requested, and the same key is used
            // below to pick it out of the result.
            List<string> vlkIds = new List<string>()
            {
                EnumsHelper.GetKeyValue(VesselSpecificAttributeType.WOPlanForDaysLimit)
            };
            try
            {
                var result = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest()
                {
                    VesselId = _vesselId,
                    VlkIds = vlkIds
                }, token);

                if (result != null && result.Any())
                {
                    var vesselAttributePlannedForMaxLimit = result.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.WOPlanForDaysLimit));
                    if (vesselAttributePlannedForMaxLimit != null)
                    {
                        // The vessel-specific value wins over the global one: vessel "30" with
                        // global "60" gives 30; a null vessel value with global "60" gives 60;
                        // text that does not parse gives 0.
                        int.TryParse(vesselAttributePlannedForMaxLimit.VesselSpecificValue ?? vesselAttributePlannedForMaxLimit.GlobalValue, out _plannedForMaxLimit);
                    }
                }
            }
            catch (OperationCanceledException) { }
        }

        private void SetImportantNote()
        {
            // Uses the day count from the navigation parameter, so it must run after
            // ExtractParameters.
            ImportantNote = $"The Planned for option allows the due date for Work Orders to be extended for a maximum of {_validDays} days."
                + "\nThis function can be used only once. If a further extension is required, the Reschedule WO option should be used.";
        }

        private async Task GetRoundsWO(CancellationToken token)
        {
            RoundWOPlannedForResponse workOrderResponse = null;

            try
            {
                // Details are fetched only when job, vessel and work order ids are all present;
                // otherwise an empty response view model is created below.
                if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workOrderId))
                {
                    workOrderResponse = await VMService.DataService.VesselPMSService.GetRoundWOPlannedForDetails(GetRequest(), token);
                }
            }
            catch (OperationCanceledException) { }

            if (workOrderResponse != null)
            {
                // Receives both the vessel limit and the navigation day count. ExternalChanges
                // lets edits inside the response re-evaluate SaveCommand through
                // RaiseCommandChanges.
                WorkOrderResponse = new RoundWOPlannedForResponseViewModel(workOrderResponse, NavigationContext, _plannedForMaxLimit, _validDays)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
            else
            {
                // The empty fallback is hooked up the same way, so the Save button still reacts to
                // its changes.
                WorkOrderResponse = new RoundWOPlannedForResponseViewModel(NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
        }

        private RoundWOPlannedForRequest GetRequest()
        {
            RoundWOPlannedForRequest request = new RoundWOPlannedForRequest()
            {
                JobId = _jobId,
                VesselId = _vesselId,
                WorkOrderId = _workOrderId
            };

            return request;
        }

        /// <summary>
        /// Save is enabled only while the navigation context exists and reports unsaved changes.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// When validation fails nothing is sent; the validation state left by Validate is all the
        /// user sees.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                // SetSave runs before SaveAsync reads the response's Entity, so the entity is
                // prepared before it is posted.
                SetSave();
                // The task is discarded, so Save returns before the request completes and the
                // result is handled inside SaveAsync.
                _ = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                // With no response or no entity, response stays null and the failure alert below
                // is shown; a cancelled call leads to the same alert.
                if (_workOrderResponse != null && (_workOrderResponse.Entity != null))
                {
                    response = await VMService.DataService.VesselPMSService.SaveRoundWOPlannedForDetails(_workOrderResponse.Entity, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The bool message goes only to recipients registered with _parentId as their token.
            // Closing happens only after the message and the alert have been issued.
            if (response != null && response.Result)
            {
                // update parent WO data.
                Messenger.Default.Send<bool>(true, _parentId);
                VMService.DialogService.AlertOnUI(MessageType.Information, "Work orders planned successfully.");
                base.CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to plan work orders.");
            }
        }

        private void SetSave()
        {
            if (_workOrderResponse != null)
            {
                // Delegates to the response view model, which owns the entity that SaveAsync
                // posts.
                _workOrderResponse.SetSave();
            }
        }

        private void NavigateComponentDetail()
        {
            // Navigation needs both the component and the vessel id; the vessel is passed as a
            // vessel-type menu item and this view model's ID as the caller.
            if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, _parentId, new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel }, null,
                    true);
            }
        }

        /// <summary>
        /// Child view models are cleaned up and released before the base cleanup. The backing
        /// fields are cleared directly, so no property-change notifications are raised. The command
        /// fields are set to null, so a later access to a command property would create a new
        /// instance.
        /// </summary>
        public override void Cleanup()
        {

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }
            if (_workOrderResponse != null)
            {
                _workOrderResponse.Cleanup();
                _workOrderResponse = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            _saveCommand = null;
            _viewOfficeJobDescriptionCommand = null;
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
    }
}

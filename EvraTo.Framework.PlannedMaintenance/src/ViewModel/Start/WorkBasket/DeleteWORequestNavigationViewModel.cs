 /*
  * Drives a screen for raising a new request to delete a work order, or for viewing one already
  * sent. RefreshAsync first copies ids from the navigation parameter into private fields. It then
  * loads the vessel header, the work order header (which in turn loads the component hierarchy)
  * and the component details in parallel, and in view mode also the saved request. In request mode
  * it then builds a blank open request for the work order. Either way it hooks the request's
  * PropertyChanged so the send command re-checks whether it can run as the user edits. Sending
  * validates, posts the request, and on success messages the parent, shows an alert and closes.
  */
 using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Text;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class DeleteWORequestNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Ids filled by ExtractParameters from the navigation parameter; a blank value makes the
        /// loads that need it skip their service call.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _workorderId;
        private string _requestId;
        private string _scheduleTaskId;
        /// <summary>
        /// Not part of the parameter: set only when the work order header loads, so
        /// NavigateComponentDetail does nothing before that.
        /// </summary>
        private string _systemAreaId;
        private string _parentId;
        #endregion

        #region Properties
        /// <summary>
        /// After a load this holds the hierarchy sorted by descending Index, or null when the
        /// service returned nothing, so bindings must allow null.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private WorkOrderHeaderDetailViewModel _headerDetails;
        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        /// <summary>
        /// True shows an existing request fetched by request id; false builds a new blank request
        /// after the loads.
        /// </summary>
        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Replaced on each refresh; the send command reads its IsDirty to decide whether it can
        /// run.
        /// </summary>
        private DeleteWorkOrderRequestViewModel _deleteWORequest;
        public DeleteWorkOrderRequestViewModel DeleteWORequest
        {
            get { return _deleteWORequest; }
            set { Set(() => DeleteWORequest, ref _deleteWORequest, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        private RelayCommand _sendRequestCommand;
        public RelayCommand SendRequestCommand
        {
            get
            {
                // Runs only while a request exists and is dirty; RaiseCommandChanges makes the UI
                // ask again after each request property change.
                return _sendRequestCommand ?? (_sendRequestCommand = new RelayCommand(SendDeleteRequest, CanSendDeleteRequest));
            }
        }
        #endregion

        #region Constructor
        public DeleteWORequestNavigationViewModel() : base("Delete WO", "Delete WO", null) { }
        #endregion

        #region Base Overrides
        public async override Task RefreshAsync(object parameter)
        {
            // Must come first: every loader below reads the id fields set here, and IsViewMode
            // chooses which loads run.
            ExtractParameters(parameter);

            AddIsBusy();
            // Any earlier token is released before a new one is made, so this refresh runs its
            // loads under its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Only view mode fetches the saved request, which assigns DeleteWORequest; the
                // vessel header load takes no token.
                if (IsViewMode)
                {
                    await Task.WhenAll(GetVesselHeaderDetail(), GetWorkOrderHeaderDetail(token), GetComponetDetails(token), GetDeleteRequestDetail(token));
                }
                else
                {
                    await Task.WhenAll(GetVesselHeaderDetail(), GetWorkOrderHeaderDetail(token), GetComponetDetails(token));
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Built after the loads finish, tied to the work order id through PwoId, and starting
            // with status Open.
            if (!IsViewMode)
            {
                DeleteWORequest = new DeleteWorkOrderRequestViewModel(NavigationContext, false);
                DeleteWORequest.IsRequestMode = true;
                DeleteWORequest.PwoId = _workorderId;
                DeleteWORequest.StatusId = EnumsHelper.GetKeyValue(PMSRequestStatus.Open);
            }

            // In view mode this stays null if the saved request did not load; then no handler is
            // attached and sending stays disabled.
            if (DeleteWORequest != null)
            {
                DeleteWORequest.PropertyChanged += DeleteWORequest_PropertyChanged;
                DeleteWORequest.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Also called from every property change of the request, so the send button follows
        /// IsDirty as the user types.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SendRequestCommand != null)
            {
                SendRequestCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// False when no request exists; otherwise the request's own checks and then the base
        /// checks must all pass, stopping at the first failure.
        /// </summary>
        public override bool Validate()
        {
            return DeleteWORequest != null && DeleteWORequest.Validate() && base.Validate();
        }

        /// <summary>
        /// Keeps the screen open while IsBusy is true, for example during a load or while the send
        /// call runs.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Needs the work order, request and vessel ids; if any is blank or the call is cancelled,
        /// data stays null and DeleteWORequest is left as it was.
        /// </summary>
        private async Task GetDeleteRequestDetail(System.Threading.CancellationToken token)
        {
            DeleteWorkOrderRequest data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workorderId) && !string.IsNullOrWhiteSpace(_requestId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    GetDeleteWorkOrderRequestDetailsRequest request = new GetDeleteWorkOrderRequestDetailsRequest()
                    {
                        RequestId = _requestId,
                        WorkOrderId = _workorderId,
                        VesselId = _vesselId
                    };
                    data = await VMService.DataService.VesselServiceCoreAPI.GetDeleteWorkOrderRequestDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }

            if (data != null)
            {
                DeleteWORequest = new DeleteWorkOrderRequestViewModel(data, NavigationContext, false);
                DeleteWORequest.IsRequestMode = true;
            }
        }

        private bool CanSendDeleteRequest()
        {
            return DeleteWORequest != null && DeleteWORequest.IsDirty;
        }

        private void SendDeleteRequest()
        {
            // The request must carry a work order id and pass Validate; the vessel id is copied
            // onto it only after these checks pass.
            if (DeleteWORequest != null && !string.IsNullOrWhiteSpace(DeleteWORequest.PwoId) && Validate())
            {
                DeleteWORequest.VesselId = _vesselId;
                // Not awaited, so the command returns at once; the busy state, the result check
                // and closing all happen inside DeleteRequestAsync.
                var deleteTask = DeleteRequestAsync();
            }
        }

        /// <summary>
        /// Uses a fresh token as RefreshAsync does; a cancelled call, a null response or
        /// OperationSuccess false leaves the screen open with no message.
        /// </summary>
        private async Task DeleteRequestAsync()
        {
            UpdateResponse<bool> response = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveDeleteWorkOrderRequest(DeleteWORequest.Entity, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.OperationSuccess)
            {
                // Recipients registered on the default Messenger with the _parentId token receive
                // true.
                Messenger.Default.Send(true, _parentId);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Delete request sent successfully.");
                base.CloseAfterSave();
            }
        }

        private void DeleteWORequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Needs the system area id from the work order header plus the component and vessel ids;
        /// the vessel is passed wrapped as a vessel menu item.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!string.IsNullOrWhiteSpace(_systemAreaId) && !string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, null, new UserMenuItem()
                {
                    Identifier = _vesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                }, null, true, false);
            }
        }

        /// <summary>
        /// A blank component id skips the call; if nothing loads, ComponentDetails keeps its
        /// earlier value.
        /// </summary>
        private async Task GetComponetDetails(System.Threading.CancellationToken token)
        {
            var data = default(ComponentSearchResponse);
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }

            if (data != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(data, NavigationContext, false);
            }
        }

        /// <summary>
        /// A schedule task id selects the planned work order header call; without one the id is
        /// looked up as unplanned work through another service. On success it stores the system
        /// area id and then awaits the hierarchy load, so the hierarchy waits for this header
        /// instead of running beside it.
        /// </summary>
        private async Task GetWorkOrderHeaderDetail(System.Threading.CancellationToken token)
        {
            var workOrderHeaderDetail = default(WorkOrderHeaderDetail);
            try
            {
                if (!string.IsNullOrWhiteSpace(_workorderId))
                {
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                    {
                        workOrderHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workorderId, token);
                    }
                    else
                    {
                        workOrderHeaderDetail = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workorderId, token);

                    }
                }
            }
            catch (OperationCanceledException) { }

            if (workOrderHeaderDetail != null)
            {
                HeaderDetails = new WorkOrderHeaderDetailViewModel(workOrderHeaderDetail, NavigationContext, _vesselId);
                _systemAreaId = workOrderHeaderDetail.SystemAreaId;
                await GetSystemAreaPath(workOrderHeaderDetail.SystemAreaId, token);
            }
        }

        /// <summary>
        /// With both vessel and component ids the hierarchy is requested by component. Otherwise it
        /// is requested by the system area id passed in, with the component left null.
        /// </summary>
        private async Task GetSystemAreaPath(string componentCategoryId, System.Threading.CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, cancelToken);
                }
                else
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = null,
                        SystemAreaId = componentCategoryId
                    }, cancelToken);
                }

            }
            catch (OperationCanceledException) { }

            // An empty or null result clears the hierarchy. Example: entries with Index 0, 1 and 2
            // end up ordered 2, 1, 0.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Reuses the existing header view model across refreshes and only updates its vessel id
        /// before refreshing it.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// A parameter of another type changes nothing, so the ids and IsViewMode from the previous
        /// call stay in force.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter pmsNavigationParameter)
            {
                _workorderId = pmsNavigationParameter.WorkOrderId;
                _scheduleTaskId = pmsNavigationParameter.ScheduleTaskId;
                _componentId = pmsNavigationParameter.ComponentId;
                _vesselId = pmsNavigationParameter.VesselId;
                _parentId = pmsNavigationParameter.ParentId;
                _requestId = pmsNavigationParameter.RequestId;
                IsViewMode = pmsNavigationParameter.IsInViewMode;
            }
            // The title is only ever switched to "View Request" here; a later call that is not in
            // view mode does not set it back.
            if (IsViewMode)
            {
                base.Title = "View Request";
            }
        }

        /// <summary>
        /// Each child view model is cleaned before its reference is dropped, hierarchy items one by
        /// one before the list is cleared, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.ForEach(x => x.Cleanup());
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }
            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }
            if (HeaderDetails != null)
            {
                HeaderDetails.Cleanup();
                HeaderDetails = null;
            }
            if (DeleteWORequest != null)
            {
                DeleteWORequest.Cleanup();
                DeleteWORequest = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

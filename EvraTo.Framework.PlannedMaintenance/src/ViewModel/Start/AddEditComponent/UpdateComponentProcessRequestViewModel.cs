/*
 * Loads a component edit request for review, along with the vessel header, the component hierarchy
 * and the component header details, and lets the reviewer approve or reject it. RefreshAsync first
 * copies the navigation parameter and the current user into private fields, then starts four loads
 * concurrently and holds the busy indicator until all of them finish. The loaded request view
 * models report property changes back here so that the Save command's availability is
 * re-evaluated. Saving copies the edited entity into the process request, derives the overall
 * status from three per-field statuses, sends it, and on success runs the caller's close action
 * and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.Navigation;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using System.Threading;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class UpdateComponentProcessRequestViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the navigation parameter's SaveAction and invoked only after a successful
        /// save, just before CloseAfterSave.
        /// </summary>
        System.Action _closeAction;

        /// <summary>
        /// These three ids are set by ExtractParameters; when one is null or whitespace, the loads
        /// that depend on it are skipped.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _vprId;
        /// <summary>
        /// Used to stamp the closing user on open requests; it stays null if the module service has
        /// no vessel user detail.
        /// </summary>
        private VesselUserMain _currentUser;

        #region properties..

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                base.Set<VesselHeaderDetailViewModel>(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Ordered by Index descending, or null when the service returned nothing or the load was
        /// cancelled.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                base.Set<List<ComponentHierarchyResponseViewModel>>(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                base.Set<ComponentSearchResponseViewModel>(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        private EditComponentRequestViewModel _requestDetail;
        public EditComponentRequestViewModel RequestDetail
        {
            get
            {
                return _requestDetail;
            }
            set
            {
                base.Set<EditComponentRequestViewModel>(() => RequestDetail, ref _requestDetail, value);
            }
        }

        /// <summary>
        /// Wraps the whole request; its Entity is what SendRequestAsync sends.
        /// </summary>
        private PMSComponentRequestViewModel _processRequestDetail;
        public PMSComponentRequestViewModel ProcessRequestDetail
        {
            get
            {
                return _processRequestDetail;
            }
            set
            {
                base.Set<PMSComponentRequestViewModel>(() => ProcessRequestDetail, ref _processRequestDetail, value);
            }
        }

        /// <summary>
        /// Passed to EditComponentRequestViewModel only when it is constructed, so changing it
        /// later does not affect an existing RequestDetail.
        /// </summary>
        private bool _isInHistoryMode;
        public bool IsInHistoryMode
        {
            get
            {
                return _isInHistoryMode;
            }
            set
            {
                base.Set<bool>(() => IsInHistoryMode, ref _isInHistoryMode, value);
            }
        }
        #endregion

        #region commands...
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; CanSave is re-queried through RaiseCommandChanges.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        public UpdateComponentProcessRequestViewModel()
            : base("Review Request", "Review Request")
        {

        }

        public override async Task RefreshAsync(object parameter)
        {
            // The parameters and the user must be read before the tasks start, because each task
            // reads these fields synchronously before its first await.
            ExtractParameters(parameter);
            GetCurrentUserDetails();
            ReleaseCurrentCancelationToken();
            // The earlier token is released and a new one is created; three of the loads share it,
            // but the vessel header load does not take it.
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            var task1 = GetComponentHierarchy(token);
            var task2 = GetComponentDetails(token);
            var task3 = GetVesselHeaderDetail();
            var task4 = GetEditRequestDetail(token);
            try
            {
                // Cancellation is swallowed here and inside each load; the finally keeps AddIsBusy
                // and RemoveIsBusy balanced even when a load throws.
                await Task.WhenAll(task1, task2, task3, task4);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy(); 
            }
        }

        public override void RaiseCommandChanges()
        {
            // The command may not have been created yet if nothing has bound to it.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the fields as they were on the previous refresh.
            var param = parameter as PMSNavigationParameter;
            if (param != null)
            {
                _vesselId = param.VesselId;
                _componentId = param.ComponentId;
                _vprId = param.RequestId;
                _closeAction = param.SaveAction;
                IsInHistoryMode = param.IsInViewMode;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is reused across refreshes, and only its VesselId is updated.
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);

            VesselHeaderDetail.VesselId = _vesselId;

            // This load keeps its own busy count in addition to the one held by RefreshAsync.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts empty, so a cancelled call or missing ids lead to the else branch and a null
            // ComponentHierarchy.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                this.ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));

                // Example: items returned with Index 0, 1 and 2 are shown in the order 2, 1, 0.
                this.ComponentHierarchy = this.ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                this.ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            // When there is no component id, or the call is cancelled or returns null,
            // ComponentDetails keeps its earlier value rather than being cleared.
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            { }

            if (componentDetail != null)
            {
                this.ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, this.NavigationContext);
            }
        }

        private void GetCurrentUserDetails()
        {
            if (this.VMService != null && this.VMService.ModuleService != null && this.VMService.ModuleService.VesselUserDetail != null)
            {
                this._currentUser = this.VMService.ModuleService.VesselUserDetail;
            }
        }

        /// <summary>
        /// Attached to both request view models, so any property change on either one re-queries
        /// CanSave.
        /// </summary>
        private void RaisePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #region Request detail methods..

        /// <summary>
        /// Does nothing without a request id; otherwise it fetches the request and builds both
        /// wrapper view models from it.
        /// </summary>
        private async Task GetEditRequestDetail(CancellationToken token)
        {
            if (!String.IsNullOrWhiteSpace(_vprId))
            {
                var request = GetPendingComponentRequest();

                PMSComponentRequest processRequest = null;
                try
                {
                    processRequest = await this.VMService.DataService.VesselServiceCoreAPI.GetEditComponentRequest(request, token);
                }
                catch (OperationCanceledException)
                { }

                if (processRequest != null)
                {
                    ProcessRequestDetail = new PMSComponentRequestViewModel(processRequest, NavigationContext, false);
                    if (ProcessRequestDetail.EditRequest != null)
                    {
                        // Built from the EditRequest inside the process request, so RequestDetail
                        // and ProcessRequestDetail describe the same request.
                        RequestDetail = new EditComponentRequestViewModel(ProcessRequestDetail.EditRequest, this.NavigationContext, _isInHistoryMode, false);
                        RequestDetail.PropertyChanged += RaisePropertyChanged;
                        RequestDetail.SetStartMarkDirty();
                    }

                    // Only open requests get the closing fields pre-filled, with the current user
                    // and the local time.
                    if (!String.IsNullOrWhiteSpace(ProcessRequestDetail.Status) && ProcessRequestDetail.Status == EnumsHelper.GetKeyValue(PMSRequestStatus.Open))
                    {
                        ProcessRequestDetail.ClosedBy = _currentUser.UsrId;
                        ProcessRequestDetail.ClosedByName = _currentUser.UserDisplayName;
                        ProcessRequestDetail.ClosedRole = _currentUser.RoleName;
                        ProcessRequestDetail.ClosedOn = DateTime.Now;
                    }
                    // The closing fields are stamped before this handler is attached, so those
                    // assignments do not trigger RaiseCommandChanges through it.
                    ProcessRequestDetail.PropertyChanged += RaisePropertyChanged;
                    ProcessRequestDetail.SetStartMarkDirty();
                }
            }
        }
               
        /// <summary>
        /// Builds the lookup key for GetEditComponentRequest from the request id and the vessel id.
        /// </summary>
        private PendingComponentRequest GetPendingComponentRequest()
        {
            var request = new PendingComponentRequest()
            {
                VprId = _vprId,
                VesselId = _vesselId
            };
            return request;
        }
        #endregion

        #region Save methods

        private bool CanSave()
        {
            // All three conditions must hold. Because the check short-circuits, the security key
            // is looked up only when the context exists and is dirty.
            return NavigationContext != null && NavigationContext.IsDirty && this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46634768-EA1B-4670-8B6F-1DB81F8FBC8C").Permission; 
        }

        private void Save()
        {
            // The process request is validated first. Both wrappers must exist and pass validation
            // before anything is changed or sent.
            if (_processRequestDetail != null && _processRequestDetail.Validate() 
                && RequestDetail != null && RequestDetail.Validate())
            {
                // Must run before sending, so that the entity carries the updated edit request and
                // the derived status.
                SetSave();
                // The send is not awaited, so Save returns at once and the result is handled
                // inside SendRequestAsync.
                var task1 = SendRequestAsync();
            }
        }

        private async Task SendRequestAsync()
        {
            if (_processRequestDetail != null && RequestDetail != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // A new token replaces the one used by RefreshAsync.
                CancellationToken token = CreateCurrentCancelationToken();
                // Stays null on cancellation or when the entity is null, and either case shows the
                // failure alert.
                UpdateResponse<bool> result = null;

                PMSComponentRequest _request = this._processRequestDetail.Entity;
                try
                {
                    if (_request != null)
                    {
                        result = await this.VMService.DataService.VesselServiceCoreAPI.SaveEditComponentRequest(_request, token);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // Only a non-null result with OperationSuccess set runs the success alert, the
                // close action and CloseAfterSave, in that order.
                if (result != null && result.OperationSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Component edit request sent successfully.");
                    this.RaiseCloseAction();
                    this.CloseAfterSave();
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Component edit request failed.");
                }
            }
        }

        private void RaiseCloseAction()
        {
            if (_closeAction != null)
            {
                _closeAction();
            }
        }

        private void SetSave()
        {
            // Nothing changes unless both the process request and the edit request are loaded.
            if (_processRequestDetail != null)
            {
                if (_requestDetail != null)
                {
                    _requestDetail.SetSave();
                    // Copies the edited entity back into the process request after its own
                    // SetSave.
                    _processRequestDetail.EditRequest = _requestDetail.Entity;

                    // A single approved field change approves the whole request. Example: name
                    // Rejected, active Approved and critical empty gives Approved; all three
                    // rejected or empty gives Rejected.
                    if ((!String.IsNullOrWhiteSpace(_requestDetail.ComponentNameChangedStatus)
                            && _requestDetail.ComponentNameChangedStatus == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved))
                            || (!String.IsNullOrWhiteSpace(_requestDetail.IsActiveChangedStatus)
                            && _requestDetail.IsActiveChangedStatus == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved))
                            || (!String.IsNullOrWhiteSpace(_requestDetail.IsCriticalChangedStatus)
                            && _requestDetail.IsCriticalChangedStatus == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved)))
                    {
                        _processRequestDetail.Status = EnumsHelper.GetKeyValue(PMSRequestStatus.Approved);
                    }
                    else
                    {
                        _processRequestDetail.Status = EnumsHelper.GetKeyValue(PMSRequestStatus.Rejected);
                    }
                }
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Each child view model is cleaned up and then released before base.Cleanup runs.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                // The hierarchy items are not cleaned up one by one; the list is only cleared.
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_requestDetail != null)
            {
                _requestDetail.Cleanup();
                _requestDetail = null;
            }

            if (_processRequestDetail != null)
            {
                _processRequestDetail.Cleanup();
                _processRequestDetail = null;
            }

            base.Cleanup();
        }
    }
}

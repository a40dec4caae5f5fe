/*
 * Drives a dialog that completes a job request, or a job, by saving a closure remark with a
 * completed status. RefreshAsync first copies ids and a save callback from the navigation
 * parameter into fields, then loads the vessel header, component, work order, linked job and
 * system area path concurrently; each loader skips its work when its id is blank and ignores
 * cancellation. The Complete command is enabled only while Remark holds non-whitespace text.
 * Saving sends one checklist request, and only a reported success leads to the alert, the caller's
 * callback and closing the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class ReviewRequestCompleteDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the navigation parameter; it runs after a successful save and before
        /// the dialog closes, and Cleanup drops it.
        /// </summary>
        private Action onSaveAction;

        #region Field

        /// <summary>
        /// Decides what is saved: when non-blank it becomes the saved id with the job-request type,
        /// and the header stays visible; when blank the job id is saved with no type and HideHeader
        /// is true.
        /// </summary>
        private string _requestId;

        private string _vesselId;

        private string _componentId;

        private string _workOrderId;

        private string _jobId;

        private string _selectedSystemAreaId;

        private string _linkJobId;

        #endregion

        #region Property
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

        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }

        private string _remark;
        public string Remark
        {
            get { return _remark; }
            // Set returns true only when the value actually changes, so the Complete button's
            // enabled state is re-checked only on real edits.
            set { if (Set(() => Remark, ref _remark, value)) { RaiseCommandChanges(); } }
        }

        private GenericSearchJobResponseViewModel _linkJob;
        public GenericSearchJobResponseViewModel LinkJob
        {
            get { return _linkJob; }
            set { Set(() => LinkJob, ref _linkJob, value); }
        }

        private bool _hideHeader;
        public bool HideHeader
        {
            get { return _hideHeader; }
            set { Set(() => HideHeader, ref _hideHeader, value); }
        }
        #endregion

        private RelayCommand _completeCommand;
        public RelayCommand CompleteCommand
        {
            // Built lazily on first read; CanComplete is re-evaluated whenever RaiseCommandChanges
            // is called.
            get { return _completeCommand ?? (_completeCommand = new RelayCommand(Complete, CanComplete)); }
        }

        public ReviewRequestCompleteDialogViewModel() : base("Complete", "Complete", null)
        {

        }

        /// <summary>
        /// ExtractParameter must run before the loaders, since they all read the fields it sets.
        /// One token is shared by four loaders, while the vessel header loader takes no token.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameter(parameter);
            CancellationToken token = GetCurrentCancellationToken();
            await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                               GetComponentDetails(token),
                               GetWorkOrderHeaderDetails(token),
                               GetLinkJobDetails(token),
                               GetSystemAreaPath(token));
        }

        public override void RaiseCommandChanges()
        {
            // Checks the backing field so that a notification never creates the command just to
            // raise the event.
            if (_completeCommand != null)
                CompleteCommand.RaiseCanExecuteChanged();
        }

        private void ExtractParameter(object parameter)
        {
            // Any other parameter, or null, leaves the fields and callback from the previous
            // refresh in place, and the loaders then reuse those values.
            if (parameter != null && parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter param = (PMSNavigationParameter)parameter;
                _vesselId = param.VesselId;
                _requestId = param.RequestId;
                _componentId = param.ComponentId;
                _workOrderId = param.WorkOrderId;
                _jobId = param.JobId;
                _linkJobId = param.LinkedJobId;
                onSaveAction = param.SaveAction;
                _selectedSystemAreaId = param.PgrId;
                HideHeader = string.IsNullOrWhiteSpace(_requestId);
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The guard reads the field while the assignment uses the argument; RefreshAsync
            // passes the field, so both hold the same value. A header view model made once is
            // reused on later refreshes.
            if (_vesselId != null)
            {
                if (VesselHeaderDetail == null)
                {
                    VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
                }
                VesselHeaderDetail.VesselId = vesselId;
                AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                RemoveIsBusy();
            }
        }

        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                AddIsBusy();
                ComponentSearchResponse componentDetail = null;
                // A cancellation leaves componentDetail null, so any ComponentDetails already
                // shown is kept. Other exceptions still clear the busy flag in finally and then
                // fault the Task.WhenAll in RefreshAsync.
                try
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (componentDetail != null)
                {
                    ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                }
            }
        }

        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                AddIsBusy();
                WorkOrderHeaderDetail data = null;
                try
                {
                    // Like the component lookup, a cancelled call keeps the previous
                    // HeaderDetails; the vessel id is passed to the view model along with the
                    // data.
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (data != null)
                {
                    HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
                }
            }
        }

        /// <summary>
        /// Unlike the other loaders, this one sets no busy flag.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_selectedSystemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // A null or empty result keeps the previous list. Otherwise items are sorted by Index
            // from high to low, so indices 0, 1, 2 are shown as 2, 1, 0.
            if (areaPathList != null && areaPathList.Any())
            {
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
        }

        private async Task GetLinkJobDetails(CancellationToken cancelToken)
        {
            if (!String.IsNullOrWhiteSpace(_linkJobId))
            {
                AddIsBusy();
                GenericSearchJobResponse jobDetails = null;
                try
                {
                    jobDetails = await VMService.DataService.PMSLibraryService.GetGenericJobDetail(_linkJobId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // LinkJob is assigned only while it is still null, so a later refresh keeps the
                // first linked job loaded, even when the linked job id changes.
                if (jobDetails != null && LinkJob == null)
                {
                    LinkJob = new GenericSearchJobResponseViewModel(jobDetails, NavigationContext);
                }
            }
        }

        private async Task SaveCheckListAndVesselMappingAsync(string statusId)
        {
            // For example, with a blank request id and job id J1, RequestType is null and
            // RequestId is J1. With request id R1, RequestType is the job-request key and
            // RequestId is R1.
            PMSJobCheckListResponse response = new PMSJobCheckListResponse()
            {
                VesId = _vesselId,
                StatusId = statusId,
                ClosureRemarks = Remark,
                RequestType = !String.IsNullOrWhiteSpace(_requestId) ? EnumsHelper.GetKeyValue(PMSRequestType.JOBREQUEST) : null,
                RequestId = !String.IsNullOrWhiteSpace(_requestId) ? _requestId : _jobId
            };

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> saveResponse = null;
            try
            {
                AddIsBusy();
                if (response != null)
                {
                    // A token is fetched at save time rather than reusing the one from the last
                    // refresh.
                    var token = GetCurrentCancellationToken();
                    saveResponse = await VMService.DataService.VesselPMSService.SaveCheckListAndVesselMapping(response, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The information alert, the callback and the close run only on a reported success;
            // otherwise the dialog stays open with the remark kept.
            if (saveResponse == null || !saveResponse.OperationSuccess)
            {
                return;
            }

            // The alert is shown first, then the callback runs so the caller can update its own
            // data, and only then does the dialog close.
            VMService.DialogService.AlertOnUI(MessageType.Information, "The job request has been completed.");

            if (onSaveAction != null)
                onSaveAction();

            CloseAfterSave();
        }

        private bool CanComplete()
        {
            // Whitespace-only text counts as empty, so a remark of spaces keeps the Complete
            // button disabled.
            return !string.IsNullOrWhiteSpace(Remark);
        }

        private void Complete()
        {
            // The task is stored but not awaited, so the command returns at once and the save,
            // with its alert and close, finishes later.
            var task = SaveCheckListAndVesselMappingAsync(EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.COMPLETED));
        }

        /// <summary>
        /// Of the loaded view models, only the linked job and component are cleaned up before being
        /// released; the vessel and work order headers are just dropped. The system area list is
        /// cleared first, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if(_completeCommand != null)
            {
                _completeCommand = null;
            }

            if(onSaveAction != null)
            {
                onSaveAction = null;
            }

            if(_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }

            if(_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail = null;
            }

            if(_headerDetails != null)
            {
                _headerDetails = null;
            }

            if(_linkJob != null)
            {
                _linkJob.Cleanup();
                _linkJob = null;
            }

            if(_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            

            base.Cleanup();
        }
    }
}

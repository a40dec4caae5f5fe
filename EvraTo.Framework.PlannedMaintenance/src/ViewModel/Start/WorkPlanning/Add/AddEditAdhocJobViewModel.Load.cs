/*
 * Loads the data behind the add/edit ad-hoc job screen and builds the section view models that
 * depend on it. OnLoadAdHocJobAsync and GetWorkPlanningDetailForCopyAsync fetch a work planning
 * detail by vessel and work planning id, fall back to a blank ad-hoc job when nothing comes back,
 * then wire the resulting SharedObject to this view model's change, save and validation handlers.
 * GetWorkOrderDetails fills WorkOrderDetail, which OnLoadAdHocJobAsync reads to prefill a job
 * planned from a work order, so the prefill applies only if that call ran first. CreateViewsAsync
 * and CreateIssueAuthorityApprovalViewAsync each build their section once and refresh it from
 * whatever SharedObject holds at that moment.
 */
using CefSharp;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class AddEditAdhocJobViewModel : BaseNavigationViewModel
    {
        #region Private / Protected Methods

        private async Task CreateViewsAsync()
        {
            // The counter advances on every call, even when the section already exists, so
            // repeated calls raise the step number that later sections receive.
            _stepCounter++;
            // Creation and the refresh happen only the first time; later calls just bump the
            // counter.
            if (_awaitingClosureView == null)
            {
                AwaitingClosureView = new WorkPlanningAwaitingClosureViewModel(NavigationContext, _isInViewMode, _stepCounter, _userDetails)
                {
                    RaiseExternalChanges = RaiseCommandChanges,
                    CheckBookmarkSectionIsValid = SetClosureValidationIndication
                };

                // The closure user is attached only when authority details are available;
                // otherwise ClosureUserDetails stays unset.
                if (_userAuthorityDetail != null)
                {
                    AwaitingClosureView.ClosureUserDetails = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }

                await AwaitingClosureView.Refresh(SharedObject);
            }
        }
        private async Task CreateIssueAuthorityApprovalViewAsync()
        {
            _stepCounter++;
            if (_issueAuthorityApprovalView == null)
            {
                IssueAuthorityApprovalView = new WorkPlanningIssueAuthorityApprovalViewModel(NavigationContext, _isInViewMode, _stepCounter)
                {
                    RaiseExternalChanges = RaiseCommandChanges,
                };

                if (_userAuthorityDetail != null)
                {
                    IssueAuthorityApprovalView.IssueAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }

                await IssueAuthorityApprovalView.Refresh(SharedObject);
                // HasSimOps is read after the refresh so it reflects the loaded approval data; it
                // is only set when the section is first built.
                HasSimOps = IssueAuthorityApprovalView != null && IssueAuthorityApprovalView.HasSimops;
            }
        }     

        protected async Task OnLoadAdHocJobAsync()
        {
            AddIsBusy();
            // Each load replaces the current cancellation token and passes the new one to its
            // request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            WorkPlanningDetailResponse result = null;
            try
            {
                // With either id blank no request is made and result stays null, which leads to
                // the blank-job fallback below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    result = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetail(_vesselId, _workPlanningId, token);
                }
            }
            catch (OperationCanceledException ex)
            {
                // A cancelled request is only logged; result stays null and a blank job is built.
                // Other exceptions propagate after the finally block runs.
                System.Diagnostics.Debug.WriteLine($"OperationCanceledException : {ex.Message}");
            }
            finally
            {
                // Clearing busy in finally keeps the indicator from sticking when the request
                // throws.
                RemoveIsBusy();
            }
            #region Shared Object
            if (result != null)
            {
                SharedObject = new WorkPlanningDetailResponseViewModel(result, NavigationContext, false);
            }
            else
            {
                // Fallback for a new job: only the vessel id and the AdhocJob source type are set.
                SharedObject = new WorkPlanningDetailResponseViewModel(NavigationContext, false)
                {
                    VesselId = _vesselId,
                    SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob)
                };
            }

            if (SharedObject != null)
            {
                // The prefill needs both a work-order source and a loaded header; otherwise the
                // detail is used as returned.
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder) && _workOrderDetail != null)
                {
                    // An empty PpwId marks a job not yet saved, so it takes the work order's job
                    // name, source id and WorkOrder source type; a saved job keeps its stored
                    // values.
                    if (String.IsNullOrWhiteSpace(SharedObject.PpwId))
                    {
                        SharedObject.TaskName = _workOrderDetail.JobName;
                        SharedObject.SourceId = _sourceId;
                        SharedObject.SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder);
                    }
                }

                // Set after the prefill so a new job's header shows the work order's job name.
                WorkPlanningHeaderText = SharedObject.TaskName;
                SharedObject.RaiseExternalChanges = RaiseCommandChanges;
                SharedObject.PropertyChanged += OnSharedObjectPropertyChanged;
                SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                SharedObject.CheckBookmarkSectionIsValid = SetJobDetailsValidationIndication;
                // A missing risk factor counts as 0.
                _cowMaxRiskCount = SharedObject.RiskFactor ?? 0;
                _mlaIdRiskfactor = SharedObject.MlaIdRiskFactor;
                SharedObject.SetStartMarkDirty();
            }

#endregion            
        }

        /// <summary>
        /// Loads the header of the work order a job planned from a work order comes from, so the
        /// new job takes its task name and the links their JSA from it.
        /// </summary>
        private async Task GetWorkOrderDetails(System.Threading.CancellationToken token)
        {
            try
            {
                // Runs only for a work-order source with a source id; otherwise WorkOrderDetail is
                // left as it was.
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder) && !string.IsNullOrWhiteSpace(_sourceId))
                {
                    var data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_sourceId, token);
                    // A null response also leaves WorkOrderDetail unchanged.
                    if (data != null)
                        WorkOrderDetail = new WorkOrderHeaderDetailViewModel(data, NavigationContext, false) { VesselId = _vesselId };
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Same flow as OnLoadAdHocJobAsync, but it loads through the copy endpoint and does not
        /// apply the work-order prefill.
        /// </summary>
        private async Task GetWorkPlanningDetailForCopyAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            WorkPlanningDetailResponse result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    // Same guard as the normal load; blank ids skip the request and yield a blank
                    // ad-hoc job.
                    result = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetailForCopy(_vesselId, _workPlanningId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs even on failure so the busy state is always released.
                RemoveIsBusy();
            }

            if (result != null)
            {
                SharedObject = new WorkPlanningDetailResponseViewModel(result, NavigationContext, false);
            }
            else
            {
                SharedObject = new WorkPlanningDetailResponseViewModel(NavigationContext, false)
                {
                    VesselId = _vesselId,
                    SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob)
                };
            }

            if (SharedObject != null)
            {
                // No work-order prefill happens here, so the header is the copied task name as
                // returned.
                WorkPlanningHeaderText = SharedObject.TaskName;
                SharedObject.RaiseExternalChanges = RaiseCommandChanges;
                SharedObject.PropertyChanged += OnSharedObjectPropertyChanged;
                SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                SharedObject.CheckBookmarkSectionIsValid = SetJobDetailsValidationIndication;
                _cowMaxRiskCount = SharedObject.RiskFactor ?? 0;
                _mlaIdRiskfactor = SharedObject.MlaIdRiskFactor;
                SharedObject.SetStartMarkDirty();
            }
        }

        #endregion
    }
}

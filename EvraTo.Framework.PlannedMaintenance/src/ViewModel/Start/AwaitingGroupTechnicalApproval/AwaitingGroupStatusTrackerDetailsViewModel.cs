/*
 * Builds a step-by-step approval tracker for one pending maintenance job and fills it from the
 * job's request log. SetStatusTrackerValue starts a background load that first fetches the job's
 * possible scenarios and then its request log, both using the same request and cancellation token.
 * The scenario result decides which rows exist: three for a delete-work-order job, five otherwise.
 * The log then marks stages complete, in progress, closed or rejected. The log list, the scenario
 * result and the row collection are shared fields that each load replaces and Cleanup releases.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Its Refresh and Reset overrides are empty, so rows come only from SetStatusTrackerValue.
    /// </summary>
    public class AwaitingGroupStatusTrackerDetailsViewModel : BaseDetailsViewModel<PendingJobResponseViewModel>
    {
        #region Property
        /// <summary>
        /// Log entries from the last load whose response was not null; matched to rows by StatusId.
        /// </summary>
        private List<PMSJobRequestLogResponse> _trackerList;
        /// <summary>
        /// Copied from the selected job before loading; when true, the two library rows are left
        /// out.
        /// </summary>
        private bool _isDeleteWorkOrderJob;
        /// <summary>
        /// First scenario from the last non-empty scenario response; an empty or cancelled response
        /// leaves the earlier value in place.
        /// </summary>
        private PMSJobPossibleScenarioResponse _pmsJobPossibleScenario;
        /// <summary>
        /// Written directly by StatusTrackerListCleanUp, so clearing it raises no property change;
        /// the property setter is used when a new collection is assigned.
        /// </summary>
        private SpecialisedObservableCollection<Stats> _statusTrackerList;

        public SpecialisedObservableCollection<Stats> StatusTrackerList
        {
            get => _statusTrackerList;
            set => Set(() => StatusTrackerList, ref _statusTrackerList, value);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// IsVisible is fixed at construction from the caller's argument.
        /// </summary>
        public AwaitingGroupStatusTrackerDetailsViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            IsVisible = isVisible;
        }
        #endregion

        #region Protected/Private Method
        protected override async Task Refresh(PendingJobResponseViewModel entity, CancellationToken token)
        {
        }

        protected override void Reset()
        {
        }

        /// <summary>
        /// A null job is ignored. The load task is discarded, so this returns before any data
        /// arrives and the rows appear later.
        /// </summary>
        public void SetStatusTrackerValue(PendingJobResponseViewModel selectedJob)
        {
            if (selectedJob != null)
            {
                _isDeleteWorkOrderJob = selectedJob.IsDeleteWorkOrder;
                _ = GetStatusTracker(selectedJob);
            }
        }

        /// <summary>
        /// Always discards the old rows first, so an empty or null log leaves StatusTrackerList
        /// null rather than stale.
        /// </summary>
        private void InitialiseStatusTrackerList()
        {
            StatusTrackerListCleanUp();

            if (_trackerList == null || _trackerList.Count < 1)
                return;

            // The cleanup just set the field to null, so this always creates a new collection
            // through the setter, which notifies the view.
            StatusTrackerList ??= new(NavigationContext);
            AddAllStatuses();
        }

        private void StatusTrackerListCleanUp()
        {
            if (_statusTrackerList != null)
            {
                if (_statusTrackerList.Any())
                {
                    _statusTrackerList.ForEach(x => x.Cleanup());
                }
                _statusTrackerList.Cleanup();
                _statusTrackerList = null;
            }
        }

        /// <summary>
        /// Rows are added in workflow order, and each later step relies on that order: Job Details,
        /// Superintendent, Group, then the two library rows. Their Status numbers run from "1" to
        /// "3" or "5". If no scenario has loaded, nothing is added and SetStatusTrackerList then
        /// does nothing.
        /// </summary>
        private void AddAllStatuses()
        {
            if (StatusTrackerList is not null && _pmsJobPossibleScenario is not null)
            {
                #region Check JobDetail status
                int id = 1;
                StatusTrackerList.Add(CreateNewStats(id.ToString(),
                                                     TrackerStatus.NotStarted,
                                                     PMSRequestStatus.JobDetailsChange,
                                                     "Job Details",
                                                     _pmsJobPossibleScenario.JobDetailList));
                #endregion

                #region Check Awaiting Superintendent Approval Status
                id++;
                StatusTrackerList.Add(CreateNewStats(id.ToString(),
                                                     TrackerStatus.NotStarted,
                                                     PMSRequestStatus.SuperintendentApproval,
                                                     "Awaiting Superintendent Approval",
                                                     _pmsJobPossibleScenario.AwaitingApprovalList));
                #endregion

                #region Check Awaiting GroupTechnical Approval
                id++;
                StatusTrackerList.Add(CreateNewStats(id.ToString(),
                                                     TrackerStatus.NotStarted,
                                                     PMSRequestStatus.AwaitingGroupTechManagerApprove,
                                                     "Awaiting Group Approval",
                                                     _pmsJobPossibleScenario.AwaitingGroupApprovalList));
                #endregion

                #region Check Awaiting Library Status
                // Delete-work-order jobs stop at the group approval row, so the tracker has three
                // rows.
                if (!_isDeleteWorkOrderJob)
                {
                    //Add ShortList For Library Updates
                    id++;
                    StatusTrackerList.Add(CreateNewStats(id.ToString(),
                                                         TrackerStatus.NotStarted,
                                                         PMSRequestStatus.LibraryUpdates,
                                                         "ShortList For Library Updates",
                                                         _pmsJobPossibleScenario.LibraryUpdateList));

                    //Add Pending Library Updates
                    id++;
                    StatusTrackerList.Add(CreateNewStats(id.ToString(),
                                                         TrackerStatus.NotStarted,
                                                         PMSRequestStatus.Closure,
                                                         "Pending Library Updates",
                                                         _pmsJobPossibleScenario.ClosureList));
                }
                #endregion
            }
        }

        /// <summary>
        /// Walks the stages in row order, so a later stage can overwrite the InProgress mark that
        /// an earlier stage put on it. For example, with log entries for JobDetailsChange and
        /// SuperintendentApproval, row 1 and row 2 become Complete and row 3 becomes InProgress.
        /// Rejection handling runs last so that it overrides all of this.
        /// </summary>
        private void SetStatusTrackerList()
        {
            if (_trackerList != null && _trackerList.Any() && _statusTrackerList is not null && _statusTrackerList.Any())
            {
                #region Set Job Details Status
                if (_trackerList.Any(x => x.StatusId == PMSRequestStatus.JobDetailsChange.GetKeyValue()))
                {
                    // The last matching entry in response order supplies the person, role, date
                    // and comments shown on the row.
                    PMSJobRequestLogResponse state = _trackerList.Where(x => x.StatusId == PMSRequestStatus.JobDetailsChange.GetKeyValue()).LastOrDefault();
                    int index = GetIndexOf(PMSRequestStatus.JobDetailsChange);
                    Stats source = _statusTrackerList[index];
                    UpdateStatusTrackerItem(source, state, TrackerStatus.Complete);

                    Stats sourceNext = _statusTrackerList[index + 1];
                    // Only CurrentStatus changes here; the row's TrackerStatus stays NotStarted
                    // until the log has an entry for that stage.
                    sourceNext.CurrentStatus = TrackerStatus.InProgress;
                }
                #endregion

                #region Set Superintendent Approval Status
                if (_trackerList.Any(x => x.StatusId == PMSRequestStatus.SuperintendentApproval.GetKeyValue()))
                {
                    PMSJobRequestLogResponse state = _trackerList.Where(x => x.StatusId == PMSRequestStatus.SuperintendentApproval.GetKeyValue()).LastOrDefault();
                    int index = GetIndexOf(PMSRequestStatus.SuperintendentApproval);
                    Stats source = _statusTrackerList[index];
                    UpdateStatusTrackerItem(source, state, TrackerStatus.Complete);

                    Stats sourceNext = _statusTrackerList[index + 1];
                    sourceNext.CurrentStatus = TrackerStatus.InProgress;
                }
                #endregion

                #region Set AwaitingGroupTech Approval Status
                if (_trackerList.Any(x => x.StatusId == PMSRequestStatus.AwaitingGroupTechManagerApprove.GetKeyValue()))
                {
                    bool isClosed = false;
                    // When the log holds this status id, the rows still marked NotStarted are
                    // removed and the group row is closed instead of moving the flow on.
                    if (_trackerList.Any(x => x.StatusId == "SYST00000534"))
                    {
                        PMSJobRequestLogResponse statesData = _trackerList.Where(x => x.StatusId == "SYST00000534").LastOrDefault();
                        if (StatusTrackerList is not null && StatusTrackerList.Any(x => x.CurrentStatus == TrackerStatus.NotStarted))
                        {
                            StatusTrackerList.RemoveAll(x => x.CurrentStatus == TrackerStatus.NotStarted);
                        }
                        isClosed = true;
                    }

                    // The index is looked up after any removal above, so it refers to the
                    // shortened collection.
                    PMSJobRequestLogResponse state = _trackerList.Where(x => x.StatusId == PMSRequestStatus.AwaitingGroupTechManagerApprove.GetKeyValue()).LastOrDefault();
                    int index = GetIndexOf(PMSRequestStatus.AwaitingGroupTechManagerApprove);
                    Stats source = _statusTrackerList[index];
                    UpdateStatusTrackerItem(source, state, TrackerStatus.Complete);
                    if (isClosed)
                    {
                        source.TrackerStatus = TrackerStatus.Closed;
                    }
                    else if (index + 1 < _statusTrackerList.Count)
                    {
                        Stats sourceNext = _statusTrackerList[index + 1];
                        sourceNext.CurrentStatus = TrackerStatus.InProgress;
                    }
                }
                #endregion

                #region Set Awaiting Library Update Status
                if (_trackerList.Any(x => x.StatusId == PMSRequestStatus.LibraryUpdates.GetKeyValue()))
                {
                    PMSJobRequestLogResponse state = _trackerList.Where(x => x.StatusId == PMSRequestStatus.LibraryUpdates.GetKeyValue()).LastOrDefault();
                    int index = GetIndexOf(PMSRequestStatus.LibraryUpdates);
                    Stats source = _statusTrackerList[index];
                    UpdateStatusTrackerItem(source, state, TrackerStatus.Complete);

                    Stats sourceNext = _statusTrackerList[index + 1];
                    sourceNext.CurrentStatus = TrackerStatus.InProgress;
                }

                if (_trackerList.Any(x => x.StatusId == PMSRequestStatus.Closure.GetKeyValue()))
                {
                    PMSJobRequestLogResponse state = _trackerList.Where(x => x.StatusId == PMSRequestStatus.Closure.GetKeyValue()).LastOrDefault();
                    int index = GetIndexOf(PMSRequestStatus.Closure);
                    Stats source = _statusTrackerList[index];
                    UpdateStatusTrackerItem(source, state, TrackerStatus.Complete);
                    // Closure ends the flow. CurrentStatus stays Complete from the update above,
                    // while TrackerStatus is changed to Closed and no next row is advanced.
                    source.TrackerStatus = TrackerStatus.Closed;
                }

                // A request rejection and a library rejection each trim the tracker and mark its
                // new last row. If both appear, the library rejection runs second and its entry
                // overwrites the row's details.
                if (_trackerList.Any(x => x.StatusId == PMSRequestStatus.Reject.GetKeyValue()))
                {
                    GetStatusTrackerForChangeRejected();
                }

                if (_trackerList.Any(x => x.StatusId == PPMLibraryUpdateStatus.StatusRejected.GetKeyValue()))
                {
                    GetStatusTrackerForChangeLibraryRejected();
                }
                #endregion
            }
        }

        private void GetStatusTrackerForChangeLibraryRejected()
        {
            PMSJobRequestLogResponse state = _trackerList.Where(x => x.StatusId == PPMLibraryUpdateStatus.StatusRejected.GetKeyValue()).LastOrDefault();
            SetRejectedStatusInfo(state);
        }

        private void GetStatusTrackerForChangeRejected()
        {
            PMSJobRequestLogResponse state = _trackerList.Where(x => x.StatusId == PMSRequestStatus.Reject.GetKeyValue()).LastOrDefault();
            SetRejectedStatusInfo(state);
        }

        /// <summary>
        /// Rejection cuts the flow short. For example, with log entries for JobDetailsChange and
        /// Reject, row 1 is Complete and row 2 InProgress, and rows 3 to 5, still NotStarted, are
        /// removed. Row 2 is then the last row and gets the reject entry's details and a Rejected
        /// marker.
        /// </summary>
        private void SetRejectedStatusInfo(PMSJobRequestLogResponse state)
        {
            if (StatusTrackerList is not null && StatusTrackerList.Any(x => x.CurrentStatus == TrackerStatus.NotStarted))
            {
                StatusTrackerList.RemoveAll(x => x.CurrentStatus == TrackerStatus.NotStarted);
            }

            // The row's Description is replaced by the log's status text, unlike
            // UpdateStatusTrackerItem, which keeps the stage name. TrackerStatus becomes Rejected
            // and CurrentStatus becomes Complete.
            if (state != null && _statusTrackerList.Any())
            {
                // If every row was NotStarted, the list is now empty and no row is marked.
                int index = _statusTrackerList.Count() - 1;
                StatusTrackerList[index].Description = state.StatusDesc;
                StatusTrackerList[index].ShowFirstScenario = false;
                StatusTrackerList[index].ResponsiblePerson = state.UserName;
                StatusTrackerList[index].ResponsibleRole = state.RoleName;
                StatusTrackerList[index].StatusDate = state.UpdatedOn;
                StatusTrackerList[index].Comments = state.Comments;
                StatusTrackerList[index].TrackerStatus = TrackerStatus.Rejected;
                StatusTrackerList[index].CurrentStatus = TrackerStatus.Complete;
            }
        }

        /// <summary>
        /// Returns the position of the first row for the status. It returns 0 when the collection
        /// is null or has no such row, and callers then index from row 0.
        /// </summary>
        private int GetIndexOf(PMSRequestStatus status)
        {
            if (_statusTrackerList != null && _statusTrackerList.Any(t => t.PmsRequestStatus == status))
            {
                Stats item = _statusTrackerList.FirstOrDefault(t => t.PmsRequestStatus == status);
                return _statusTrackerList.IndexOf(item);
            }
            return 0;
        }

        /// <summary>
        /// Sets TrackerStatus and CurrentStatus to the same value and hides the first scenario
        /// view. If either argument is null the row is left unchanged.
        /// </summary>
        private void UpdateStatusTrackerItem(Stats source, PMSJobRequestLogResponse state, TrackerStatus status)
        {
            if (source != null && state != null)
            {
                source.ResponsiblePerson = state.UserName;
                source.ResponsibleRole = state.RoleName;
                source.StatusDate = state.UpdatedOn;
                source.Comments = state.Comments;
                source.ShowFirstScenario = false;
                source.TrackerStatus = status;
                source.CurrentStatus = status;
            }
        }

        /// <summary>
        /// New rows start with ShowFirstScenario true and the scenario's role list, which shows the
        /// roles expected for a stage until a log entry replaces them with who actually acted.
        /// </summary>
        private Stats CreateNewStats(string statusNo, TrackerStatus trackerStatus, PMSRequestStatus? pmsRequestStatus, string description, List<WorkFlowDetailResponse> roleList)
        {
            return new Stats(NavigationContext)
            {
                Status = statusNo,
                Description = description,
                TrackerStatus = trackerStatus,
                PmsRequestStatus = pmsRequestStatus,
                ShowFirstScenario = true,
                RolesList = roleList
            };
        }

        #region Data
        /// <summary>
        /// Scenarios must load first because AddAllStatuses, reached from the log load, builds rows
        /// from _pmsJobPossibleScenario. Both calls share one token, so cancelling stops the whole
        /// sequence.
        /// </summary>
        private async Task GetStatusTracker(PendingJobResponseViewModel selectedJob)
        {
            CancellationToken token = GetCurrentCancellationToken();
            await GetJobRequestPossibleScenarios(GetStatusTrackerRequest(selectedJob), token);
            // A second request object is built here with the same values as the first.
            await GetStatusTrackerAsync(GetStatusTrackerRequest(selectedJob), token);
        }

        private async Task GetStatusTrackerAsync(PMSJobCheckListRequest request, CancellationToken token)
        {
            // The busy marker is removed in finally, so every exit path balances AddIsBusy,
            // including a thrown service error, which still propagates.
            AddIsBusy();
            List<PMSJobRequestLogResponse> response = null;
            try
            {
                if (request != null)
                {
                    // A null request skips the call and leaves response null.
                    response = await VMService.DataService.VesselPMSService.GetJobRequestLogs(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or skipped call leaves response null, so the current rows stay as they
            // are. Any non-null response, even an empty one, rebuilds the tracker.
            if (response != null)
            {
                _trackerList = response;
                // Rows must exist before SetStatusTrackerList can mark them.
                InitialiseStatusTrackerList();
                SetStatusTrackerList();
            }
        }

        private async Task GetJobRequestPossibleScenarios(PMSJobCheckListRequest request, CancellationToken token)
        {
            AddIsBusy();
            List<PMSJobPossibleScenarioResponse> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselPMSService.GetJobRequestPossibleScenarios(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Only the first scenario in the response is used; the rest are ignored.
                _pmsJobPossibleScenario = response.FirstOrDefault();
            }
        }

        /// <summary>
        /// The request falls back to JobId when RequestId is null, empty or whitespace, so jobs
        /// with no separate request are still looked up.
        /// </summary>
        private PMSJobCheckListRequest GetStatusTrackerRequest(PendingJobResponseViewModel selectedJob)
        {
            return new PMSJobCheckListRequest
            {
                RequestId = string.IsNullOrWhiteSpace(selectedJob.RequestId) ? selectedJob.JobId : selectedJob.RequestId,
                RequestType = selectedJob.RequestType,
                VesselId = selectedJob.VesselId
            };
        } 
        #endregion
        #endregion

        #region Override function
        /// <summary>
        /// Releases the log list and every tracker row before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_trackerList != null)
            {
                _trackerList.Clear();
                _trackerList = null;
            }
            StatusTrackerListCleanUp();
            base.Cleanup();
        }
        #endregion
    }
}

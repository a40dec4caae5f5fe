/*
 * Loads pages of planned work-control jobs for one vessel, keeps the selected job in step with
 * each loaded page, and refreshes the enabled state of every command on this view model.
 * GetRequest stores the filter first; GetItems then sends it with the page number, page size and
 * job number, and wraps each returned row with callbacks back into this class. When a row is
 * selected, OnSelectedChanged fetches action rights for that single row and re-evaluates the
 * commands. GetViewDataAsync separately loads vessel-level flags and counts that the commands
 * read. Each AddIsBusy call is matched by a RemoveIsBusy in a finally block, so the busy state is
 * released even when a request fails or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        #region changes
        /// <summary>
        /// Runs when a range of items changes. It updates the tracker view, applies any pending job
        /// or work-order selection, falls back to the first item, and then raises command changes
        /// before the base handler runs.
        /// </summary>
        protected override void OnCollectionRangeChanged(System.Collections.Specialized.NotifyCollectionChangedAction action, List<WorkPlannedDetailResponseViewModel> items)
        {
            // With rows present the tracker is only enabled and its visibility is left as it was;
            // with no rows it is both hidden and disabled.
            if (WorkPlanningTrackerView != null)
            {
                if (Items != null && Items.Any())
                    WorkPlanningTrackerView.IsEnabled = true;
                else
                {
                    WorkPlanningTrackerView.IsVisible = false;
                    WorkPlanningTrackerView.IsEnabled = false;
                }
            }

            // _selectedJobId is a pending selection by PpwId. It is cleared once matched, so later
            // pages do not reselect it, and it stays set until a page containing that job arrives.
            if (!string.IsNullOrWhiteSpace(_selectedJobId) && Items.Any(x => x.PpwId == _selectedJobId))
            {
                SelectedJob = Items.FirstOrDefault(x => x.PpwId == _selectedJobId);
                _selectedJobId = null;

                if (SelectedJob != null && Items != null && Items.Any(x => x.PpwId == SelectedJob.PpwId))
                {
                    // The row's IsSelected flag is set only when it is false, so a row that is
                    // already selected does not fire its selection callback again.
                    if (!Items.FirstOrDefault(x => x.PpwId == SelectedJob.PpwId).IsSelected)
                        Items.FirstOrDefault(x => x.PpwId == SelectedJob.PpwId).IsSelected = true;
                }
            }

            // The pending work-order selection is checked after the job selection, so when both
            // match on the same page the work order becomes SelectedJob. Only rows with
            // IsWorkOrder set are matched against SourceId.
            if (!string.IsNullOrWhiteSpace(_workOrderId) && Items.Any(x => x.IsWorkOrder && x.SourceId == _workOrderId))
            {
                SelectedJob = Items.FirstOrDefault(x => x.IsWorkOrder && x.SourceId == _workOrderId);
                _workOrderId = null;

                if (SelectedJob != null && Items != null && Items.Any(x => x.SourceId == SelectedJob.SourceId))
                {
                    if (!Items.FirstOrDefault(x => x.SourceId == SelectedJob.SourceId).IsSelected)
                        Items.FirstOrDefault(x => x.SourceId == SelectedJob.SourceId).IsSelected = true;
                }
            }

            // Fallback when nothing pending matched: the first row is chosen, or null when the
            // list is empty.
            if (SelectedJob == null)
                SelectedJob = Items.FirstOrDefault();

            RaiseCommandChanges();
            base.OnCollectionRangeChanged(action, items);
        }

        /// <summary>
        /// Fetches one page using the stored _request. A missing request, an empty VesselId or a
        /// cancelled call leaves result null, and the method returns an empty scroll result.
        /// </summary>
        protected override async Task<ScrollResult<List<WorkPlannedDetailResponseViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, System.Threading.CancellationToken token)
        {
            AddIsBusy();

            PagedResponse<List<WorkPlannedDetailResponse>> result = null;
            try
            {
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId))
                {
                    // Both dates are cut to whole days in Unspecified kind so the range covers
                    // complete days. A start of any day at 14:30 becomes 00:00:00 that day, and an
                    // end of that day at 14:30 becomes 23:59:59.
                    _request.StartDate = _request.StartDate.HasValue ? DateTime.SpecifyKind(_request.StartDate.Value.Date, DateTimeKind.Unspecified) : default(DateTime?);
                    _request.EndDate = _request.EndDate.HasValue ? DateTime.SpecifyKind(_request.EndDate.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59), DateTimeKind.Unspecified) : default(DateTime?);

                    // Paging values come from the scroll request on each call, while the filters
                    // stay on the shared _request, so every page uses the same filter.
                    _request.PageNumber = request.PageNumber;
                    _request.PageSize = request.PageSize;
                    _request.JobNumber = JobNumber;

                    result = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlannedList(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null && result.Result.Any())
            {
                // _vesselId is updated only when a page returns rows. Later vessel-level calls in
                // GetViewData and the navigation parameters use this value.
                _vesselId = _request.VesselId;

                // Each row gets callbacks into this class: selection re-reads action rights, an
                // item update reloads the list, and the sort callback is wired to SortCOWList.
                var data = result.Result.Select(x => new WorkPlannedDetailResponseViewModel(x, NavigationContext, _vesselId)
                {
                    UserAuthorityDetail = _userAuthorityDetail,
                    OnSelected = new Action(OnSelectedChanged),
                    OnItemUpdate = new Action(RefreshList),
                    OnSelectedItemSortlist = SortCOWList
                }).ToList();

                return new ScrollResult<List<WorkPlannedDetailResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<WorkPlannedDetailResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// One cancellation token is shared by both steps. The control-of-work list is awaited
        /// fully before the vessel-level data is loaded.
        /// </summary>
        public async Task GetViewDataAsync()
        {
            var token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                await GetControlOfWorkList(token);
                await GetViewData(token);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Called when on an item is selected.
        /// </summary>
        private void OnSelectedChanged()
        {
            // The task is stored but not awaited, so this method can serve as the plain Action
            // callback that each row invokes on selection.
            Task t = OnSelectedChangedAsync();
        }

        private async Task OnSelectedChangedAsync()
        {
            // Command states are raised again after the rights arrive, and only then is the
            // external OnSelectionChange handler told.
            await GetCOWControlRightsAsync();
            RaiseCommandChanges();

            if (OnSelectionChange != null)
                OnSelectionChange();
        }

        private async Task GetCOWControlRightsAsync()
        {
            // Rights are cleared before the request, so commands evaluated while it is pending, or
            // after a cancelled or skipped call, see no rights instead of those of the previous
            // row.
            if (_availableActionRights != null)
                _availableActionRights = null;

            AddIsBusy();
            var token = GetCurrentCancellationToken();
            // The ppwId is taken only when exactly one row is selected. With zero or several
            // selected rows it is null, no request is made, and the rights stay null.
            var ppwId = Items != null && Items.Count(x => x.IsSelected) == 1 ? Items.FirstOrDefault(x => x.IsSelected).PpwId : null;
            try
            {
                if (!string.IsNullOrWhiteSpace(ppwId))
                    _availableActionRights = await VMService.DataService.SSWorkPlanningAPI.GetCOWControlRights(ppwId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Raised in finally so the commands reflect whatever the rights ended as, whether
                // loaded, cancelled or skipped.
                RaiseCommandChanges();
            }
        }

        #endregion

        #region Private Method(s)

        private async Task GetViewData(System.Threading.CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // These four lookups are independent and run concurrently. The
                // awaiting-area-authority count is requested only after all of them have finished.
                await Task.WhenAll(
                    GetWorkPlanningApprovalDetail(token),
                    CheckIfComponentCounterUpdated(token),
                    GetVesselConfigurationDetails(_vesselId, token),
                    CheckCrewCertificateRequiredForVessel(token)
                    );

                await GetCOWAwaitingAreaAuthorityApprovalCountAsync(token);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCOWPendingToInformDutyOfficerCountAsync(System.Threading.CancellationToken token)
        {
            // Both crew identifiers are null-propagated, so a missing user authority sends null
            // crew ids with the vessel id.
            var request = new COWPendingToInformDutyOfficerRequest
            {
                VesId = _vesselId,
                CrwId = _userAuthorityDetail?.CrwId,
                CrwIdTp = _userAuthorityDetail?.CrwTempId
            };

            AddIsBusy();

            try
            {
                // A cancelled call leaves PendingToInformDutyOfficerCount at its previous value.
                PendingToInformDutyOfficerCount = await VMService.DataService.VesselPMSService.GetCOWPendingToInformDutyOfficerCount(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCOWAwaitingAreaAuthorityApprovalCountAsync(System.Threading.CancellationToken token)
        {
            var request = new COWAwaitingAreaAuthorityApprovalRequest()
            {
                VesId = _vesselId
            };

            AddIsBusy();

            try
            {
                // A cancelled call leaves AwaitingAreaAuthorityApprovalCount at its previous
                // value.
                AwaitingAreaAuthorityApprovalCount = await VMService.DataService.VesselPMSService.GetCOWAwaitingAreaAuthorityApprovalCount(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CheckCrewCertificateRequiredForVessel(System.Threading.CancellationToken token)
        {
            // Reset first, so a cancelled call, a missing attribute or an unparsable value all
            // leave the flag false.
            _isCrewCertificateRequiredForControlOfWork = false;

            List<VesselAttributeSpecificValue> attributes = null;

            var vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
            {
                VesselId = _vesselId,
                VesselSpecificAttributes = new List<string>
                {
                    EnumsHelper.GetKeyValue(VesSpecificAttributeType.CrewCertificateRequiredForControlOfWork)
                }
            };

            try
            {
                attributes = await VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (attributes != null)
            {
                // The single requested attribute is looked up by the same key that was sent in the
                // request.
                var crewCertificateRequired = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesSpecificAttributeType.CrewCertificateRequiredForControlOfWork));
                if (crewCertificateRequired != null)
                {
                    // The typed bit value is used when present. Otherwise GlobalValue is parsed
                    // with bool.TryParse, which accepts "true" or "false" in any letter case and
                    // writes false when parsing fails.
                    if (crewCertificateRequired.BitValue.HasValue)
                        _isCrewCertificateRequiredForControlOfWork = crewCertificateRequired.BitValue.Value;
                    else
                        bool.TryParse(crewCertificateRequired.GlobalValue, out _isCrewCertificateRequiredForControlOfWork);
                }
            }
        }

        private async Task GetVesselConfigurationDetails(string vesId, System.Threading.CancellationToken cancellationToken)
        {
            VesselConfigurationDetails vesselConfiguration = null;
            AddIsBusy();

            try
            {
                // No request is made for an empty vessel id, so the flag below ends up false.
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // False whenever no configuration was obtained, whether the vessel id was empty or the
            // call was cancelled.
            _enableHseAndSafetyPrecautionsInSWO = vesselConfiguration != null && vesselConfiguration.EnableHseAndSafetyPrecautionsInSWO;
        }
        #endregion

        /// <summary>
        /// Must be called before pages are loaded; GetItems skips fetching while _request is null.
        /// </summary>
        public void GetRequest(WorkPlanningRequest request)
        {
            _request = request;
        }

        #region Methods
        #region Command Methods
        /// <summary>
        /// Only commands that have already been created are notified, so commands not yet built are
        /// skipped without error.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_updateJobStatusCommand != null) _updateJobStatusCommand.RaiseCanExecuteChanged();
            if (_startWorkPlanCommand != null) _startWorkPlanCommand.RaiseCanExecuteChanged();
            if (_stopWorkPlanCommand != null) _stopWorkPlanCommand.RaiseCanExecuteChanged();
            if (_completeWorkPlanCommand != null) _completeWorkPlanCommand.RaiseCanExecuteChanged();
            if (_viewJobCommand != null) _viewJobCommand.RaiseCanExecuteChanged();
            if (_copyJobCommand != null) _copyJobCommand.RaiseCanExecuteChanged();
            if (_viewWorkOrderCommand != null) _viewWorkOrderCommand.RaiseCanExecuteChanged();
            if (_approveCommand != null) _approveCommand.RaiseCanExecuteChanged();
            if (_searchCommand != null) _searchCommand.RaiseCanExecuteChanged();
            if (_clearCommand != null) _clearCommand.RaiseCanExecuteChanged();
            if (_changePerformingAuthorityCommand != null) _changePerformingAuthorityCommand.RaiseCanExecuteChanged();
            if (_addHseSafetyPrecautionsCommand != null) _addHseSafetyPrecautionsCommand.RaiseCanExecuteChanged();
            if (_toolboxTalkCommand != null) _toolboxTalkCommand.RaiseCanExecuteChanged();
            if (_exportToExcelCommand != null) _exportToExcelCommand.RaiseCanExecuteChanged();
            if (_updateCOWCommand != null) _updateCOWCommand.RaiseCanExecuteChanged();
            if (_updateReviewCommand != null) _updateReviewCommand.RaiseCanExecuteChanged();
            if (_areaAuthorityApproveCommand != null) _areaAuthorityApproveCommand.RaiseCanExecuteChanged();
            if (_officeApprovalCommand != null) _officeApprovalCommand.RaiseCanExecuteChanged();
            if (_printJobDetailReportCommand != null) _printJobDetailReportCommand.RaiseCanExecuteChanged();
            if (_closeCommand != null) _closeCommand.RaiseCanExecuteChanged();
            if (_navigateWorkOrderHistoryCommand != null) _navigateWorkOrderHistoryCommand.RaiseCanExecuteChanged();
            if (_manageAttachmentsCommand != null) _manageAttachmentsCommand.RaiseCanExecuteChanged();
            if (_cancelCommand != null) _cancelCommand.RaiseCanExecuteChanged();
            if (_unlinkRelatedJobsCommand != null) _unlinkRelatedJobsCommand.RaiseCanExecuteChanged();

            // The backing field is set directly and the change is then raised by hand, so bindings
            // re-read IsDetailsToggleEnabled.
            _isDetailsToggleEnabled = SelectedJob != null;
            RaisePropertyChanged(() => IsDetailsToggleEnabled);
        }

        #region UpdateJobStatus
        /// <summary>
        /// Pending jobs can be updated by anyone. Working and ToBeCompleted jobs need a user
        /// holding the PerformingAuthority attribute. PerformAuthorityStopped jobs need the user to
        /// be the recorded performer, matched by crew id or else by temporary crew id. Every other
        /// status, or no selected job, returns false.
        /// </summary>
        private bool CanUpdateJobStatus()
        {
            var canUpdateJob = false;

            if (SelectedJob != null)
            {
                if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Pending))
                    canUpdateJob = true;
                else if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Working) ||
                    SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ToBeCompleted))
                    canUpdateJob = _userAuthorityDetail != null && _userAuthorityDetail.UserAuthorityDetail != null && _userAuthorityDetail.UserAuthorityDetail.Any(x => x.AttributeId == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PerformingAuthority));
                else if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PerformAuthorityStopped))
                {
                    // The permanent crew id takes precedence: when it is set, the temporary id is
                    // not consulted even if the user matches it.
                    if (!string.IsNullOrWhiteSpace(SelectedJob.PerformingAuthorityCrwId))
                        canUpdateJob = _userAuthorityDetail != null && _userAuthorityDetail.CrwId == SelectedJob.PerformingAuthorityCrwId;
                    else if (!string.IsNullOrWhiteSpace(SelectedJob.PerformingAuthorityCrwIdTp))
                        canUpdateJob = _userAuthorityDetail != null && _userAuthorityDetail.CrwTempId == SelectedJob.PerformingAuthorityCrwIdTp;
                }
            }

            return canUpdateJob;
        }

        private void UpdateJobStatus()
        {
            // The dialog receives RefreshListing as its save callback, so the list reloads only
            // when the dialog reports true.
            var param = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                IsInViewMode = false,
                UserAuthorityDetail = _userAuthorityDetail,
                OnWorkPlanningJobSaved = new Action<bool>(RefreshListing)
            };

            // Without a selected job the dialog opens with only the vessel, parent and user
            // details.
            if (SelectedJob != null)
            {
                param.WorkPlanningId = SelectedJob.PpwId;
                param.StatusId = SelectedJob.StatusId;
                param.SourceId = SelectedJob.SourceId;
                param.SourceTypeId = SelectedJob.SourceTypeId;
                param.ScheduleTaskId = SelectedJob.PstId;
                param.JobId = SelectedJob.PjbId;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, param);
        }
        #endregion

        #region StartWorkPlanning
        #endregion

        #region StopWorkPlanning
        #endregion

        #region CompleteWorkPlanning
        #endregion

        #region ViewJob
        #endregion

        #region CopyJob
        #endregion

        #region ViewWorkOrder
        #endregion

        #region Approve
        /// <summary>
        /// Checks whether the user can update job
        /// </summary>
        /// <returns></returns>
        private bool CanUserUpdateJob()
        {
            // The approval check only applies when the current user is the job's performing
            // authority, matched by permanent or temporary crew id.
            if (SelectedJob != null && _userAuthorityDetail != null &&
                (
                    (!string.IsNullOrWhiteSpace(SelectedJob.PerformingAuthorityCrwId) && SelectedJob.PerformingAuthorityCrwId == _userAuthorityDetail.CrwId)
                    || (!string.IsNullOrWhiteSpace(SelectedJob.PerformingAuthorityCrwIdTp) && SelectedJob.PerformingAuthorityCrwIdTp == _userAuthorityDetail.CrwTempId)
                )
            )
            {
                var pendingStatuses = new List<string>
                {
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingApproval),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.NotCompleted),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.ApprovedForLater)
                };

                // For PendingApproval, NotCompleted or ApprovedForLater jobs the alert is shown
                // and false is returned. Every other case returns true without a prompt.
                if (pendingStatuses.Contains(SelectedJob.StatusId))
                {
                    VMService.DialogService.Alert("Since you are going to perform this job, it is recommended to assign other senior rank for Approval. Do you want to continue approving Job?");
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region SearchCOW
        #endregion

        #region Clear
        #endregion

        #region ChangePerformingAuthority
        #endregion

        #region AddHSESafetyPrecautions
        #endregion

        #region ToolboxTalk
        #endregion

        #region ExportToExcel
        #endregion

        #region UpdateCOW
        #endregion

        #region UpdateReview
        #endregion

        #region AreaAuthorityApprove
        #endregion

        #region OfficeApprovalCommand
        #endregion

        #region PrintJobDetailReportCommand
        #endregion

        #region PrintRAReportCommand
        #endregion

        #region CloseCommand
        /// <summary>
        /// Adapts the dialog's bool callback: false leaves the current list untouched.
        /// </summary>
        private void RefreshListing(bool refresh)
        {
            if (refresh)
                RefreshList();
        }
        #endregion

        #region NavigateWorkOrderHistory
        #endregion

        #region ManageAttachments
        #endregion

        #region Cancel
        #endregion

        #region UnlinkRelatedJobs
        #endregion
        #endregion

        #endregion
    }
}

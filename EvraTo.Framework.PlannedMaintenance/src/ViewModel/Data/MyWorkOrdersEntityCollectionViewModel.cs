/*
 * Lists the current user's planned work orders for one vessel and decides which edit, view, start,
 * stop and complete actions are open for the selected job, based on its status and the user's crew
 * authority. A refresh runs two loads in parallel: the job list, using the request stored through
 * GetRequest, and the user's authority detail, which is fetched once and kept until Cleanup.
 * Changing the selection broadcasts a selection message and re-evaluates the command states. Each
 * action opens a navigation dialog with parameters taken from the selected job. Dialogs that can
 * save get RefreshListing as a callback, so the list reloads afterwards. An optional tracker view
 * model is shown, enabled or hidden depending on whether the list has items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class MyWorkOrdersEntityCollectionViewModel : BaseEntityCollection<WorkPlannedDetailResponseViewModel>
    {
        /// <summary>
        /// Set only by GetRequest and read at the start of each list load; if it is null or has a
        /// blank VesselId, no fetch happens and the list stays empty after the reset.
        /// </summary>
        private WorkPlanningRequest _request;
        private string _vesselId;
        /// <summary>
        /// Null until the first successful fetch; every authority-based permission check reads it,
        /// and Cleanup clears it so the next refresh fetches it again.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        private WorkPlannedDetailResponseViewModel _selectedJob;
        private WorkPlanningTrackerViewModel _workPlanningTrackerView;
        private bool _isDetailsToggleEnabled;
        public WorkPlannedDetailResponseViewModel SelectedJob
        {
            get => _selectedJob;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same job
                // again sends no message and does not re-evaluate commands.
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    // The message always carries a job: with no selection, an empty view model
                    // built from the navigation context is sent instead. The ID falls back to an
                    // empty string when there is no context.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new SelectionMessage<WorkPlannedDetailResponseViewModel>(SelectedJob ?? new WorkPlannedDetailResponseViewModel(NavigationContext), NavigationContext != null ? NavigationContext.ID : "", null));
                    RaiseCommandChanges();
                }
            }
        }
        public WorkPlanningTrackerViewModel WorkPlanningTrackerView
        {
            get => _workPlanningTrackerView;
            set => Set(() => WorkPlanningTrackerView, ref _workPlanningTrackerView, value);
        }
        /// <summary>
        /// The backing field is updated in RaiseCommandChanges and is true exactly when a job is
        /// selected.
        /// </summary>
        public bool IsDetailsToggleEnabled => _isDetailsToggleEnabled;

        private RelayCommand _startWorkPlanCommand;
        /// <summary>
        /// Created lazily on first access; RaiseCommandChanges only notifies commands that already
        /// exist.
        /// </summary>
        public RelayCommand StartWorkPlanCommand => _startWorkPlanCommand ?? (_startWorkPlanCommand = new RelayCommand(StartWorkPlan, CanStartWorkPlan));

        private RelayCommand _completeWorkPlanCommand;
        public RelayCommand CompleteWorkPlanCommand => _completeWorkPlanCommand ?? (_completeWorkPlanCommand = new RelayCommand(CompleteWorkPlan, CanCompleteWorkPlan));

        private RelayCommand _stopWorkPlanCommand;
        public RelayCommand StopWorkPlanCommand => _stopWorkPlanCommand ?? (_stopWorkPlanCommand = new RelayCommand(StopWorkPlan, CanStopWorkPlan));
        private RelayCommand _viewJobCommand;
        public RelayCommand ViewJobCommand => _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob));
        /// <summary>
        /// The vessel id is used for the authority fetch and is copied onto every item view model
        /// and navigation parameter.
        /// </summary>
        public MyWorkOrdersEntityCollectionViewModel(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            _vesselId = vesselId;
        }

        /// <summary>
        /// Design-time constructor: with no vessel id, the authority fetch is skipped and the
        /// authority detail stays null.
        /// </summary>
        public MyWorkOrdersEntityCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The two loads run concurrently. On the first refresh the items can therefore be
                // built before the authority detail arrives, in which case their
                // UserAuthorityDetail is null. The finally block clears the busy flag even if
                // either load throws.
                await Task.WhenAll(
                    GetMyWorkPlannedList(token), 
                    GetWorkPlanningApprovalDetail(token));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The tracker is enabled whenever items exist and is both hidden and disabled when the
            // list is empty; making it visible again happens only after a load returns items.
            if(WorkPlanningTrackerView != null)
            {
                if (Items != null && Items.Any())
                {
                    WorkPlanningTrackerView.IsEnabled = true;
                }
                else
                {
                    WorkPlanningTrackerView.IsVisible = false;
                    WorkPlanningTrackerView.IsEnabled = false;
                }
            }
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Maps the selected job's status to the authority it requires. For example, an
        /// AwaitingApproval job with an Approval attribute gives true, and the same job without one
        /// gives false. Planned needs no authority, NCPosted depends only on IsVesselView, Closed
        /// needs duty officer rights, and a status matching no branch stays false.
        /// </summary>
        protected override bool CanEdit()
        {
            bool isAllowed = false;
            if (SelectedJob != null)
            {
                if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned))
                {
                    isAllowed = true;
                }
                else if(SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval))
                {
                    // Every authority branch null-checks the detail, so before it loads, editing
                    // is possible only for Planned jobs and for NCPosted jobs outside the vessel
                    // view.
                    isAllowed = _userAuthorityDetail != null
                        && _userAuthorityDetail.UserAuthorityDetail != null
                        && _userAuthorityDetail.UserAuthorityDetail.Any(x => x.AttributeId == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.Approval));
                }
                else if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Posted) ||
                    SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected) ||
                    SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.NCApproved) ||
                    SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted))
                {
                    isAllowed = _userAuthorityDetail != null
                        && _userAuthorityDetail.UserAuthorityDetail != null
                        && _userAuthorityDetail.UserAuthorityDetail.Any(x => x.AttributeId == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PerformingAuthority));
                }
                else if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingClose))
                {
                    isAllowed = _userAuthorityDetail != null
                        && _userAuthorityDetail.UserAuthorityDetail != null
                        && _userAuthorityDetail.UserAuthorityDetail.Any(x => 
                            x.AttributeId == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.Checking) ||
                            x.AttributeId == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.Verification));
                }
                else if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.NCHold))
                {
                    isAllowed = _userAuthorityDetail != null
                        && _userAuthorityDetail.UserAuthorityDetail != null
                        && _userAuthorityDetail.UserAuthorityDetail.Any(x =>
                            x.AttributeId == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.NCApproval));
                }
                else if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.NCPosted))
                {
                    isAllowed = !IsVesselView;
                }
                else if (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed))
                {
                    isAllowed = _userAuthorityDetail != null 
                        && _userAuthorityDetail.HasDutyOfficerRights;
                }
            }
            
            return isAllowed;
        }

        /// <summary>
        /// Reads the job fields from SelectedJob, and stops entirely when CanUserUpdateJob shows
        /// its alert.
        /// </summary>
        protected override void ExecuteEdit(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if(CanUserUpdateJob())
            {
                var parameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    IsInViewMode = false,
                    UserAuthorityDetail = _userAuthorityDetail,
                    OnWorkPlanningJobSaved = RefreshListing,
                };
                if (SelectedJob != null)
                {
                    parameter.WorkPlanningId = SelectedJob.PpwId;
                    parameter.StatusId = SelectedJob.StatusId;
                    parameter.SourceId = SelectedJob.SourceId;
                    parameter.SourceTypeId = SelectedJob.SourceTypeId;
                    parameter.ScheduleTaskId = SelectedJob.PstId;
                    parameter.JobId = SelectedJob.PjbId;
                    parameter.JobName = SelectedJob.TaskName;
                    parameter.HasSimOps = SelectedJob.HasSimOps;
                    parameter.ComponentId = SelectedJob.PtrId;
                }

                // Jobs sourced from a risk assessment open the plan dialog; every other source
                // type, including a null one when nothing is selected, opens the ad hoc job view.
                if (parameter.SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.RiskAssessment))
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, parameter);
                }
                else
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, parameter);
                }
            }
        }

        /// <summary>
        /// This determines whether the job can be updated based on the current user's authority and job's status.
        /// </summary>
        /// <returns></returns>
        private bool CanUserUpdateJob()
        {
            // The check applies only when the current user is the performing authority of the
            // selected job; for any other user, editing proceeds.
            if(SelectedJob != null && _userAuthorityDetail != null && 
                SelectedJob.PerformingAuthorityCrwId == _userAuthorityDetail.CrwId)
            {
                // if user is performing approval, checking or verification and selected job is pending for approval,
                // show the warning 
                var statusToVerify = new List<string>()
                {
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingClose),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.NCHold),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed)
                };

                // Example: the user's CrwId equals the job's PerformingAuthorityCrwId and the
                // status is PendingClose, so the alert is shown and false is returned, which skips
                // navigation. With status Planned, the method returns true.
                if (statusToVerify.Contains(SelectedJob.StatusId))
                {
                    VMService.DialogService.Alert("Since you are going to perform this job, it is recommended to assign other senior rank for Approval. Do you want to continue approving Job?");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Commands not yet created are skipped because their CanExecute is evaluated when the view
        /// first binds them.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_startWorkPlanCommand != null)
            {
                _startWorkPlanCommand.RaiseCanExecuteChanged();
            }

            if (_stopWorkPlanCommand != null)
            {
                _stopWorkPlanCommand.RaiseCanExecuteChanged();
            }

            if (_completeWorkPlanCommand != null)
            {
                _completeWorkPlanCommand.RaiseCanExecuteChanged();
            }

            if (_viewJobCommand != null)
            {
                _viewJobCommand.RaiseCanExecuteChanged();
            }
            // Kept in step with the selection here because every selection change calls this
            // method.
            _isDetailsToggleEnabled = SelectedJob != null;
            RaisePropertyChanged(() => IsDetailsToggleEnabled);
            base.RaiseCommandChanges();
        }

        private async Task GetMyWorkPlannedList(CancellationToken token)
        {
            // The selected id is captured before Reset clears the items, so the same job can be
            // reselected after the reload.
            var selectedJobId = SelectedJob?.PpwId;
            Reset();
            AddIsBusy();
            List<WorkPlannedDetailResponse> result = null;
            // The field is read once, so the null check and the service call see the same request.
            var request = _request;
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    result = await VMService.DataService
                       .SSWorkPlanningAPI.GetMyPlannedWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // On cancellation the list stays empty after the earlier Reset; any other
                // exception propagates once the busy flag is removed.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Each response is wrapped with the vessel id and whatever authority detail is
                // loaded at this moment.
                AddRange(result.Select(x => new WorkPlannedDetailResponseViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    UserAuthorityDetail = _userAuthorityDetail,
                }));
                
                // Example: if job "A" was selected and is still in the result, it is reselected;
                // if it is gone, the next check falls back to the first item.
                if (!string.IsNullOrWhiteSpace(selectedJobId))
                {
                    SelectedJob = Items.FirstOrDefault(x => x.PpwId == selectedJobId);
                }

                if(SelectedJob == null)
                {
                    SelectedJob = Items.FirstOrDefault();
                }

                if(WorkPlanningTrackerView != null)
                {
                    // The tracker is made visible only when the load returned at least one item.
                    WorkPlanningTrackerView.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Only stores the request without triggering a load, so it must be called before a refresh
        /// for the list to be filled.
        /// </summary>
        public void GetRequest(WorkPlanningRequest request)
        {
            _request = request;
        }

        private async Task GetWorkPlanningApprovalDetail(CancellationToken token)
        {
            // Once loaded, the authority detail is reused by later refreshes until Cleanup clears
            // it.
            if(_userAuthorityDetail != null)
            {
                return;
            }
            AddIsBusy();
            try
            {
                // With a blank vessel id the detail stays null, and the next refresh tries again.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _userAuthorityDetail = await VMService.DataService
                        .SSWorkPlanningAPI.GetWorkPlanningCurrentUserDetails(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Idempotent: the tracker is created once, with this view's context and vessel id, and the
        /// collection-change and load logic above affects it only after this call.
        /// </summary>
        public void InitialiseWorkPlanningTrackerView()
        {
            if(WorkPlanningTrackerView == null)
            {
                WorkPlanningTrackerView = new WorkPlanningTrackerViewModel(NavigationContext, _vesselId, true);
            }
        }

        private bool CanViewJob()
        {
            return SelectedJob != null;
        }
        /// <summary>
        /// Opens the same views as editing, but in view mode and without a save callback, so
        /// nothing triggers a reload afterwards.
        /// </summary>
        private void ViewJob()
        {
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                IsInViewMode = true,
                UserAuthorityDetail = _userAuthorityDetail,
            };
            if (SelectedJob != null)
            {
                parameter.WorkPlanningId = SelectedJob.PpwId;
                parameter.StatusId = SelectedJob.StatusId;
                parameter.SourceId = SelectedJob.SourceId;
                parameter.SourceTypeId = SelectedJob.SourceTypeId;
                parameter.ScheduleTaskId = SelectedJob.PstId;
                parameter.JobId = SelectedJob.PjbId;
                parameter.JobName = SelectedJob.TaskName;
                parameter.HasSimOps = SelectedJob.HasSimOps;
                parameter.ComponentId = SelectedJob.PtrId;
            }

            if (parameter.SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.RiskAssessment))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, parameter);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Starting is allowed for NCApproved or IHActionCompleted jobs, and only when the current
        /// user is the job's performing authority.
        /// </summary>
        private bool CanStartWorkPlan()
        {
            if (SelectedJob != null && (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.NCApproved)
                    || SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.IHActionCompleted))
                && _userAuthorityDetail != null && _userAuthorityDetail.CrwId == SelectedJob.PerformingAuthorityCrwId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the work planning id is copied from the selected job into the parameter.
        /// </summary>
        private void StartWorkPlan()
        {
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                IsInViewMode = false,
                UserAuthorityDetail = _userAuthorityDetail,
                OnWorkPlanningJobSaved = RefreshListing,
            };
            if (SelectedJob != null)
            {
                parameter.WorkPlanningId = SelectedJob.PpwId;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToStartAdhocJobNavigationViewDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Completing is allowed only for WorkStarted jobs whose performing authority is the
        /// current user.
        /// </summary>
        private bool CanCompleteWorkPlan()
        {
            if (SelectedJob != null && SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted)
                && _userAuthorityDetail != null && _userAuthorityDetail.CrwId == SelectedJob.PerformingAuthorityCrwId)
            {
                return true;
            }

            return false;
        }

        private void CompleteWorkPlan()
        {
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                UserAuthorityDetail = _userAuthorityDetail,
                OnWorkPlanningJobSaved = RefreshListing,
            };
            if (SelectedJob != null)
            {
                parameter.WorkPlanningId = SelectedJob.PpwId;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToCompleteAdhocJobNavigationViewDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Stopping is allowed for WorkStarted or IHActionCompleted jobs, and only for the job's
        /// performing authority.
        /// </summary>
        private bool CanStopWorkPlan()
        {
            if (SelectedJob != null && (SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted)
                    || SelectedJob.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.IHActionCompleted))
                && _userAuthorityDetail != null && _userAuthorityDetail.CrwId == SelectedJob.PerformingAuthorityCrwId)
            {
                return true;
            }

            return false;
        }

        private void StopWorkPlan()
        {
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                UserAuthorityDetail = _userAuthorityDetail,
                OnWorkPlanningJobSaved = RefreshListing,
            };
            if (SelectedJob != null)
            {
                parameter.WorkPlanningId = SelectedJob.PpwId;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToStopAdhocJobNavigationViewDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Passed to the dialogs as the save callback: true triggers a full base refresh, which
        /// reloads both the list and, if needed, the authority detail; false leaves the list
        /// unchanged.
        /// </summary>
        private void RefreshListing(bool refresh)
        {
            if (refresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Clearing the authority detail forces a refetch on the next refresh. The tracker is
        /// cleaned up and dropped, and the command fields are nulled, so the getters would create
        /// new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (_userAuthorityDetail != null)
            {
                _userAuthorityDetail = null;
            }
            
            if (_workPlanningTrackerView != null)
            {
                _workPlanningTrackerView.Cleanup();
                _workPlanningTrackerView = null;
            }

            _startWorkPlanCommand = null;
            _stopWorkPlanCommand = null;
            _completeWorkPlanCommand = null;
            _viewJobCommand = null;
            base.Cleanup();
        }
    }
}

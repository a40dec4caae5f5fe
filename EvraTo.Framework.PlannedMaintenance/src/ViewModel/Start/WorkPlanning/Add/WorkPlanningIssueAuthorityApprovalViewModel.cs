/*
 * Backs the issue-authority approval step of a work-planning form. Refresh is the entry point: it
 * takes the shared work-planning detail, builds or reuses the approval detail, decides whether the
 * step is read-only, and loads simultaneous jobs for the same vessel and plan date.
 * GetSimultaneousJobs splits those jobs into two bindable lists, one for the same performing
 * authority and one for the rest, and sets the flags that go with them. The shared object gets a
 * callback so it can ask for the jobs to be loaded again later. Archive and Cleanup undo the event
 * wiring that Refresh adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class WorkPlanningIssueAuthorityApprovalViewModel : BaseViewModel
    {
        #region -- Member Variables --
        /// <summary>
        /// Invoked whenever any property of the approval detail changes, so the owning view can
        /// react. Cleanup sets it to null.
        /// </summary>
        public Action RaiseExternalChanges;
        #endregion

        #region -- Properties --
    
        #region IsInViewMode
        /// <summary>
        /// Read-only to binders. It is written only here through the backing field, with an
        /// explicit change notification.
        /// </summary>
        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
        }
        #endregion

        #region SharedObject
        /// <summary>
        /// The work-planning detail passed to the latest Refresh. Navigation and the
        /// simultaneous-job request read the vessel, plan id, date and performing authority from
        /// it.
        /// </summary>
        private WorkPlanningDetailResponseViewModel _sharedObject;
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        #endregion

        #region IssueAuthorityApprovalDetail
        /// <summary>
        /// Reused across Refresh calls unless it is replaced by a pending approval or cleared by
        /// Archive.
        /// </summary>
        private WorkPlanningApprovalDetailResponseViewModel _issueAuthorityApprovalDetail;
        public WorkPlanningApprovalDetailResponseViewModel IssueAuthorityApprovalDetail
        {
            get { return _issueAuthorityApprovalDetail; }
            set { Set(() => IssueAuthorityApprovalDetail, ref _issueAuthorityApprovalDetail, value); }
        }
        #endregion

        #region StepNumber
        private int _stepNumber;
        public int StepNumber
        {
            get { return _stepNumber; }    
        }
        #endregion

        #region IssueAuthorityUserDetail
        /// <summary>
        /// Filled in by the owner. When set, Refresh copies its crew id, name and rank into an
        /// approval detail that has no crew name.
        /// </summary>
        private WorkPlanningCurrentUserDetailViewModel _issueAuthorityUserDetail;
        public WorkPlanningCurrentUserDetailViewModel IssueAuthorityUserDetail
        {
            get { return _issueAuthorityUserDetail; }
            set { Set(() => IssueAuthorityUserDetail, ref _issueAuthorityUserDetail, value); }
        }
        #endregion

        #region PerformingAuthorityOtherJobs
        private SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> _performingAuthorityOtherJobs;
        public SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> PerformingAuthorityOtherJobs
        {
            get { return _performingAuthorityOtherJobs; }
            set { Set(() => PerformingAuthorityOtherJobs, ref _performingAuthorityOtherJobs, value); }
        }
        #endregion

        #region OtherSimultaneousJobs
        private SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> _otherSimultaneousJobs;
        public SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> OtherSimultaneousJobs
        {
            get { return _otherSimultaneousJobs; }
            set { Set(() => OtherSimultaneousJobs, ref _otherSimultaneousJobs, value); }
        }
        #endregion

        #region HasOtherJobs
        /// <summary>
        /// These three flags have getters only. GetSimultaneousJobs sets their fields and raises
        /// the notifications itself.
        /// </summary>
        private bool _hasOtherJobs;
        public bool HasOtherJobs
        {
            get { return _hasOtherJobs; }
        }
        #endregion

        #region HasPerformingAuthorityOtherJobs
        private bool _hasPerformingAuthorityOtherJobs;
        public bool HasPerformingAuthorityOtherJobs
        {
            get { return _hasPerformingAuthorityOtherJobs; }
        }
        #endregion

        #region HasSimops
        private bool _hasSimops;
        public bool HasSimops
        {
            get { return _hasSimops; }
        }
        #endregion

        #region ViewAdhocJobCommand
        private GalaSoft.MvvmLight.Command.RelayCommand<SimultaneousJobDetailResponseViewModel> _viewAdhocJobCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<SimultaneousJobDetailResponseViewModel> ViewAdhocJobCommand
        {
            // Created lazily. After Cleanup nulls the field, the next read builds a new command.
            get { return _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new GalaSoft.MvvmLight.Command.RelayCommand<SimultaneousJobDetailResponseViewModel>(ViewAdhocJoc)); }
        }
        #endregion

        #region NavigateViewLinksCommand
        private GalaSoft.MvvmLight.Command.RelayCommand<SimultaneousJobDetailResponseViewModel> _navigateViewLinksCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<SimultaneousJobDetailResponseViewModel> NavigateViewLinksCommand
        {
            get { return _navigateViewLinksCommand ?? (_navigateViewLinksCommand = new GalaSoft.MvvmLight.Command.RelayCommand<SimultaneousJobDetailResponseViewModel>(NavigateViewLinks)); }
        }
        #endregion

        #endregion

        #region -- Constructors --

        /// <summary>
        /// Stores the initial view mode and step number and notifies binders straight away, because
        /// neither property has a setter.
        /// </summary>
        public WorkPlanningIssueAuthorityApprovalViewModel(
            INavigationContext navigationContext,
            bool isInViewMode,
            int stepNumber) : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);

            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);
        }

        /// <summary>
        /// Design-time constructor, built on a design navigation context.
        /// </summary>
        public WorkPlanningIssueAuthorityApprovalViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region -- Public Helpers --

        /// <summary>
        /// A null parameter still replaces SharedObject but skips every other step, so the approval
        /// detail and job lists keep their previous state.
        /// </summary>
        public async Task Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;
            if (SharedObject != null)
            {

                #region - Build the IA Approval detail if it exists -
                // Looks for an approval that is both Pending and for the Issue Authority. Only the
                // first such entry is wrapped.
                if (SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == WorkPlanningStatus.Pending.GetKeyValue() && x.MlaIdPermitAuthority == CrewPerformanceAuthority.IssueAuthority.GetKeyValue()))
                {
                    var issueAuthorityApproval = SharedObject.Entity.ApprovalDetails.FirstOrDefault(x => x.MlaIdAuthorityStatus == WorkPlanningStatus.Pending.GetKeyValue() && x.MlaIdPermitAuthority == CrewPerformanceAuthority.IssueAuthority.GetKeyValue());
                    if (issueAuthorityApproval != null)
                    {
                        IssueAuthorityApprovalDetail = new WorkPlanningApprovalDetailResponseViewModel(issueAuthorityApproval, NavigationContext, false);
                    }
                }

                // A blank detail is built only when no pending approval was found and nothing is
                // left from an earlier Refresh. This is why Archive must run first if a blank
                // detail is wanted.
                if (IssueAuthorityApprovalDetail == null)
                {
                    IssueAuthorityApprovalDetail = new WorkPlanningApprovalDetailResponseViewModel(NavigationContext, false);
                }

                // Prefills the approver from the current user only when the detail has no crew
                // name yet, so a name already recorded is never overwritten. The full name is
                // forename and surname joined by a single space.
                if (_issueAuthorityUserDetail != null && string.IsNullOrWhiteSpace(IssueAuthorityApprovalDetail.CrewFullName))
                {
                    IssueAuthorityApprovalDetail.ApproverCrwId = _issueAuthorityUserDetail.CrwId;
                    IssueAuthorityApprovalDetail.CrewFullName = _issueAuthorityUserDetail.CrewForename + " " + _issueAuthorityUserDetail.CrewSurname;
                    IssueAuthorityApprovalDetail.ApproverRank = _issueAuthorityUserDetail.Rank;
                    IssueAuthorityApprovalDetail.ApproverCrwRnkId = _issueAuthorityUserDetail.RankId;
                }

                // Runs after the approver fields are filled. The handler below is then attached on
                // every Refresh, and Archive or Cleanup are the only places it is removed.
                IssueAuthorityApprovalDetail.SetStartMarkDirty();
                IssueAuthorityApprovalDetail.PropertyChanged += IssueAuthorityApprovalDetail_PropertyChanged;
                #endregion


                #region - Determine if we should view the start form or allow the design form -
                // Only a step that is still editable is re-evaluated. It stays editable while the
                // plan status is Pending and becomes read-only for any other status. Once
                // read-only, later Refresh calls never make it editable again.
                if (!IsInViewMode)
                {
                    if (SharedObject.StatusId == WorkPlanningStatus.Pending.GetKeyValue())
                    {
                        _isInViewMode = false;
                    }
                    else
                    {
                        _isInViewMode = true;
                    }

                    RaisePropertyChanged(() => IsInViewMode);
                }

                #endregion


                #region - Check for Simultaneous Jobs -
                // Jobs are fetched up front only for a saved plan, meaning one with a non-blank
                // id. Otherwise the lists keep whatever they held before.
                if (!string.IsNullOrWhiteSpace(SharedObject.PpwId))
                {
                    await GetSimultaneousJobs();
                }

                // Lets the shared object trigger a new fetch later, for example after its vessel
                // or date changes. The fetch runs fire-and-forget, and the warning about the
                // unawaited task is suppressed on purpose.
                SharedObject.CheckSimOpsAction = new Action(() =>
                {
                    #pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed. Consider applying the 'await' operator to the result of the call.
                    Task t = GetSimultaneousJobs();
                    #pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed. Consider applying the 'await' operator to the result of the call.
                });
                #endregion
            }
        }

        /// <summary>
        /// Relays any change inside the approval detail as a single parameterless notification to
        /// the owner.
        /// </summary>
        private void IssueAuthorityApprovalDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //run this to tell the control it has changed something internally and she needs to refresh her grids etc
            RaiseExternalChanges?.Invoke();
        }

        /// <summary>
        /// Sets the previous job's approval aside, so the next Refresh builds it afresh.
        /// </summary>
        public Task Archive()
        {
            // Detaching the handler before dropping the reference stops a detail that has been set
            // aside from still raising RaiseExternalChanges.
            if (IssueAuthorityApprovalDetail != null)
            {
                IssueAuthorityApprovalDetail.PropertyChanged -= IssueAuthorityApprovalDetail_PropertyChanged;
                IssueAuthorityApprovalDetail = null;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Clears the dirty state of this view model and of its approval detail, so both read as
        /// unchanged afterwards.
        /// </summary>
        public void ClearViewDirty()
        {
            if (IsDirty)
            {
                ClearIsDirty();
            }
            if (IssueAuthorityApprovalDetail != null)
            {
                IssueAuthorityApprovalDetail.ClearIsDirty();
            }
        }

        /// <summary>
        /// Any fetch still running is cancelled before a new token is made, so only the newest
        /// request is waited on. The busy counter is raised here and always lowered in the finally
        /// block.
        /// </summary>
        private async Task GetSimultaneousJobs()
        {
            #region -- Cancel any current operations, get the cancellation token --
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            #endregion


            List<SimultaneousJobDetailResponse> response = null;
            try
            {
                // Without a vessel id or a plan date no request is sent. The response stays null,
                // so the lists and flags below reset to empty.
                if (!string.IsNullOrWhiteSpace(SharedObject.VesselId) && SharedObject.PlanDate.HasValue)
                {
                    WorkPlanningSimultaneousJobRequest request = new WorkPlanningSimultaneousJobRequest()
                    {
                        VesselId = SharedObject.VesselId,
                        PpwId = SharedObject.PpwId,
                        PlanDate = SharedObject.PlanDate,
                        PerformingAuthorityCrewId = SharedObject.PerformingAuthorityCrwId,
                        PerformingAuthorityCrewIdTp = SharedObject.PerformingAuthorityCrwIdTp
                    };

                    // A cancelled call lands in the empty catch and leaves the response null. That
                    // has the same effect as an empty result.
                    response = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningSimultaneousJobs(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Both flags and both lists are reset before the response is looked at, so stale jobs
            // never survive a new fetch.
            _hasPerformingAuthorityOtherJobs = false;
            RaisePropertyChanged(() => HasPerformingAuthorityOtherJobs);

            _hasOtherJobs = false;
            RaisePropertyChanged(() => HasOtherJobs);

            PerformingAuthorityOtherJobs = null;
            OtherSimultaneousJobs = null;
            // Example: three jobs come back and two have IsPerformingAuthoritySame set.
            // PerformingAuthorityOtherJobs then gets those two, OtherSimultaneousJobs gets the
            // third, and both flags become true. Each wrapped job is stamped with the shared
            // vessel id.
            if (response != null && response.Any())
            {
                if (response.Any(x => x.IsPerformingAuthoritySame))
                {
                    _hasPerformingAuthorityOtherJobs = true;
                    RaisePropertyChanged(() => HasPerformingAuthorityOtherJobs);

                    PerformingAuthorityOtherJobs = new SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel>(NavigationContext, response.Where(x => x.IsPerformingAuthoritySame).Select(y => new SimultaneousJobDetailResponseViewModel(y, NavigationContext) { VesselId = SharedObject.VesselId }));
                }
                if (response.Any(x => !x.IsPerformingAuthoritySame))
                {
                    _hasOtherJobs = true;
                    RaisePropertyChanged(() => HasOtherJobs);

                    OtherSimultaneousJobs = new SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel>(NavigationContext, response.Where(x => !x.IsPerformingAuthoritySame).Select(y => new SimultaneousJobDetailResponseViewModel(y, NavigationContext) { VesselId = SharedObject.VesselId }));
                }
            }

            // Derived from the two flags. It is true when either list has at least one job.
            _hasSimops = _hasPerformingAuthorityOtherJobs || _hasOtherJobs;
            RaisePropertyChanged(() => HasSimops);
        }

        #endregion

        #region -- Private Helpers --

        /// <summary>
        /// Opens the selected job read-only, with this view model's ID as the parent. The
        /// navigation target depends on the job's source type.
        /// </summary>
        private void ViewAdhocJoc(SimultaneousJobDetailResponseViewModel selectedJob)
        {
            PMSNavigationParameter para = new PMSNavigationParameter()
            {
                VesselId = SharedObject?.VesselId,
                ParentId = ID,
                UserAuthorityDetail = _issueAuthorityUserDetail?.Entity,
                WorkPlanningId = selectedJob.PpwId,
                StatusId = selectedJob.StatusId,
                SourceTypeId = selectedJob.SourceTypeId,
                IsInViewMode = true,
                SourceId = selectedJob.SourceId
            };

            // Jobs whose source is COW open the plan COW dialog. Every other source opens the ad
            // hoc job add/edit view.
            if (selectedJob.SourceTypeId == WorkPlanningSource.COW.GetKeyValue())
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, para);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, para);
            }
        }

        /// <summary>
        /// Passes only the vessel and the selected job's plan id to the links view.
        /// </summary>
        private void NavigateViewLinks(SimultaneousJobDetailResponseViewModel selectedJob)
        {
            PMSNavigationParameter para = new PMSNavigationParameter()
            {
                VesselId = SharedObject?.VesselId,
                WorkPlanningId = selectedJob.PpwId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext, para);
        }

        #endregion

        #region -- Cleanup --
        /// <summary>
        /// Writes to the fields directly, so no change notifications are raised while the nested
        /// view models and collections are torn down.
        /// </summary>
        public override void Cleanup()
        {
            // The approval detail is cleaned up here but its PropertyChanged handler is not
            // detached. Clearing RaiseExternalChanges below means the handler invokes nothing
            // after this point.
            if (_issueAuthorityApprovalDetail != null)
            {
                _issueAuthorityApprovalDetail.Cleanup();
                _issueAuthorityApprovalDetail = null;
            }

            if (_performingAuthorityOtherJobs != null)
            {
                _performingAuthorityOtherJobs.Cleanup();
                _performingAuthorityOtherJobs = null;
            }

            if (_otherSimultaneousJobs != null)
            {
                _otherSimultaneousJobs.Cleanup();
                _otherSimultaneousJobs = null;
            }

            // Clearing the delegate drops the owner's callback, so this object no longer holds a
            // reference to it.
            RaiseExternalChanges = null;

            _viewAdhocJobCommand = null;
            _navigateViewLinksCommand = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Bindable view setting. It is written through Set, which raises the change notification.
        /// </summary>
        private System.Windows.Visibility _cancelButtonVisibility;

        public System.Windows.Visibility CancelButtonVisibility
        {
            get { return _cancelButtonVisibility; }
            set { Set(() => CancelButtonVisibility, ref _cancelButtonVisibility, value); }
        }

        /// <summary>
        /// Bindable flag written through Set like the other writable properties.
        /// </summary>
        private bool _isResetObject;

        public bool IsResetObject
        {
            get { return _isResetObject; }
            set { Set(() => IsResetObject, ref _isResetObject, value); }
        }
    }
}

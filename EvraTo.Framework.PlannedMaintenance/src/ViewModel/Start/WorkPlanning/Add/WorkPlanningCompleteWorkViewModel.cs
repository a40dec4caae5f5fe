/*
 * Backs the complete-work step of a work-planning job. It picks the matching approval record from
 * the shared job, or creates a blank one, pre-fills any missing approver fields from the crew and
 * user details, and watches that record for edits. When the record changes, the host is told
 * through RaiseExternalChanges. CompleteWork validates the form and then sends a fire-and-forget
 * completion request. A successful response shows an alert and calls OnWorkCompleted. The
 * CompleteWorkUserDetail property must be set before Refresh for the crew fields to be pre-filled.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Helpers;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class WorkPlanningCompleteWorkViewModel : BaseViewModel
    {

        #region Properties

        /// <summary>
        /// An optional user passed to the constructor; it supplies the approver user and role
        /// fields and the UserId and RoleId of the completion request.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.User _userDetail;

        private Boolean _isInViewMode;
        public Boolean IsInViewMode
        {
            get { return _isInViewMode; }
        }
        private WorkPlanningDetailResponseViewModel _sharedObject;
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private WorkPlanningApprovalDetailResponseViewModel _completeWorkDetail;
        public WorkPlanningApprovalDetailResponseViewModel CompleteWorkDetail
        {
            get { return _completeWorkDetail; }
            set { Set(() => CompleteWorkDetail, ref _completeWorkDetail, value); }
        }

        private int _stepNumber;
        public int StepNumber
        {
            get { return _stepNumber; }
        }

        /// <summary>
        /// Crew member details of the person completing the work, used both to pre-fill the
        /// approver fields and to fill CrwId, CrwIdTp and RankId of the request.
        /// </summary>
        private WorkPlanningCurrentUserDetailViewModel _completeWorkUserDetail;
        public WorkPlanningCurrentUserDetailViewModel CompleteWorkUserDetail
        {
            get { return _completeWorkUserDetail; }
            set { Set(() => CompleteWorkUserDetail, ref _completeWorkUserDetail, value); }
        }

        private DateTime? _workCompletionDate;
        public DateTime? WorkCompletionDate
        {
            get { return _workCompletionDate; }
            set { Set(() => WorkCompletionDate, ref _workCompletionDate, value); }
        }

        #endregion

        #region Constructor

        public WorkPlanningCompleteWorkViewModel(INavigationContext navigationContext, Boolean isInViewMode, int stepNumber, EvraTo.DataServices.Shared.Contracts.Common.User userDetail = null)
            : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);

            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);

            _userDetail = userDetail;
        }
        /// <summary>
        /// Parameterless constructor that uses a design-time navigation context, so designers can
        /// create the view model without a real host.
        /// </summary>
        public WorkPlanningCompleteWorkViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {

            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The approval record is chosen in priority order. First comes the first record already in
        /// WORKDONE status. Failing that, the first record that is pending work completion for the
        /// performing authority is used. If neither exists, a blank record is created.
        /// </summary>
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            this.SharedObject = parameter;

            if (SharedObject != null)
            {
                if (SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.WORKDONE)))
                {
                    var selectedWorkPlanningApprDetailResponse = SharedObject.Entity.ApprovalDetails.FirstOrDefault(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.WORKDONE));
                    if (selectedWorkPlanningApprDetailResponse != null)
                    {
                        this.CompleteWorkDetail = new WorkPlanningApprovalDetailResponseViewModel(selectedWorkPlanningApprDetailResponse, this.NavigationContext, false);
                    }
                }
                else if (SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.PENDINGFORWORKCOMPLETION) && x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PerformingAuthority)))
                {
                    var selectedWorkPlanningApprDetailResponse = SharedObject.Entity.ApprovalDetails.FirstOrDefault(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.PENDINGFORWORKCOMPLETION) && x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PerformingAuthority));
                    if (selectedWorkPlanningApprDetailResponse != null)
                    {
                        this.CompleteWorkDetail = new WorkPlanningApprovalDetailResponseViewModel(selectedWorkPlanningApprDetailResponse, this.NavigationContext, false);
                    }
                }


                // A record set by an earlier Refresh is kept here, because this method never
                // resets CompleteWorkDetail before searching.
                if (this.CompleteWorkDetail == null)
                {
                    this.CompleteWorkDetail = new WorkPlanningApprovalDetailResponseViewModel(this.NavigationContext, false);
                }

                // Approver fields are copied only when no approver user name is recorded, so an
                // existing approval keeps its stored approver.
                if (String.IsNullOrWhiteSpace(this.CompleteWorkDetail.ApproverUserName))
                {
                    if (_completeWorkUserDetail != null)
                    {
                        this.CompleteWorkDetail.ApproverCrwId = _completeWorkUserDetail.CrwId;
                        this.CompleteWorkDetail.ApproverCrwIdTemp = _completeWorkUserDetail.CrwTempId;
                        // The full name is the forename and surname joined by one space, for
                        // example "Ann" and "Lee" give "Ann Lee".
                        this.CompleteWorkDetail.CrewFullName = _completeWorkUserDetail.CrewForename + " " + _completeWorkUserDetail.CrewSurname;
                        this.CompleteWorkDetail.ApproverRank = _completeWorkUserDetail.Rank;
                        this.CompleteWorkDetail.ApproverCrwRnkId = _completeWorkUserDetail.RankId;
                    }
                    if (_userDetail != null)
                    {
                        this.CompleteWorkDetail.ApproverUsrId = _userDetail.UserId;
                        this.CompleteWorkDetail.ApproverUsrRoleId = _userDetail.PrimaryRole != null ? _userDetail.PrimaryRole.RoleId : null;
                        this.CompleteWorkDetail.ApproverUserName = _userDetail.UserDisplayName;
                        this.CompleteWorkDetail.ApproverUsrRole = _userDetail.PrimaryRole != null ? _userDetail.PrimaryRole.RoleDescription : null;
                    }
                }

                // The start point for dirty tracking is marked before the change handler is
                // attached, so the pre-filled values above are not reported as user edits.
                this.CompleteWorkDetail.SetStartMarkDirty();
                this.CompleteWorkDetail.PropertyChanged += CompleteWorkDetail_PropertyChanged;

                // A view model built as editable becomes editable only when the job status is
                // Rejected; in any other status it switches to view mode. A view model built in
                // view mode stays that way.
                if (!IsInViewMode)
                {
                    if (SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected))
                    {
                        _isInViewMode = false;
                    }
                    else
                    {
                        _isInViewMode = true;
                    }
                    RaisePropertyChanged(() => IsInViewMode);
                }

                if (IsInViewMode)
                {
                    // The backing field is assigned directly and the change is raised once,
                    // showing the stored completion date read-only.
                    _workCompletionDate = SharedObject.ActualCompletionDate;
                    RaisePropertyChanged(() => WorkCompletionDate);
                }

            }
        }

        /// <summary>
        /// Forwards every property change on the approval record to the host, whatever property
        /// changed.
        /// </summary>
        private void CompleteWorkDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
        }
        #endregion

        #region Public
        /// <summary>
        /// Resets the dirty flag on this view model and on the approval record, for example after
        /// the host has saved or discarded changes.
        /// </summary>
        public void ClearViewDirty()
        {
            if (IsDirty)
            {
                this.ClearIsDirty();
            }

            if (CompleteWorkDetail != null)
            {
                this.CompleteWorkDetail.ClearIsDirty();
            }
        }
        /// <summary>
        /// Nothing is sent if Validate fails; otherwise the request runs without being awaited, and
        /// its outcome is reported only through the alert and OnWorkCompleted.
        /// </summary>
        public void CompleteWork()
        {
            if (Validate())
            {
                var task = this.CompleteWorkAsync();
            }
        }
        #endregion

        #region private methods

        private async Task CompleteWorkAsync()
        {
            // Busy is raised before the earlier request's token is released, so the indicator
            // covers the whole call.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            UpdateResponse<Boolean> response = null;

            // Each value falls back to null when its source object is missing. The remarks are
            // taken from the approval record the user edited.
            CompleteWorkPlanningJobRequest request = new CompleteWorkPlanningJobRequest()
            {
                VesselId = this.SharedObject != null ? this.SharedObject.VesselId : null,
                PpwId = this.SharedObject != null ? this.SharedObject.PpwId : null,
                CrwId = _completeWorkUserDetail != null ? _completeWorkUserDetail.CrwId : null,
                CrwIdTp = _completeWorkUserDetail != null ? _completeWorkUserDetail.CrwTempId : null,
                RankId = _completeWorkUserDetail != null ? _completeWorkUserDetail.RankId : null,
                Remarks = _completeWorkDetail != null ? _completeWorkDetail.Remarks : null,
                UserId = _userDetail != null ? _userDetail.UserId : null,
                RoleId = _userDetail != null ? _userDetail.PrimaryRole != null ? _userDetail.PrimaryRole.RoleId : null : null
            };

            try
            {

                response = await this.VMService.DataService.SSWorkPlanningAPI.CompleteWorkPlanningJob(request, cancelToken);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Success requires a non-null RecordsAffected greater than zero; a response reporting
            // zero records gives no alert and no callback.
            if (response != null && response.RecordsAffected != null && response.RecordsAffected > 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, @"Adhoc Job Completed successfully.");

                if (OnWorkCompleted != null)
                {
                    this.OnWorkCompleted(true);
                }
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Set by the host to hear about edits on the approval record; it is cleared in Cleanup.
        /// </summary>
        public System.Action RaiseExternalChanges;
        /// <summary>
        /// Set by the host and invoked with true after a successful completion.
        /// </summary>
        public System.Action<bool> OnWorkCompleted;

        /// <summary>
        /// Cleans up and drops the approval record, then detaches the change callback before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_completeWorkDetail != null)
            {
                this._completeWorkDetail.Cleanup();
                this._completeWorkDetail = null;
            }
            this.RaiseExternalChanges = null;
            base.Cleanup();
        }



        #endregion
    }
}

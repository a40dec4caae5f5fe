/*
 * Drives one step of a work planning flow in which a planned job is started, stopped or put on
 * hold. Refresh takes the shared work planning detail, picks the start date, finds any pending
 * on-hold approval entry and sets view mode from the job status. StartWork and StopWork first set
 * whether remarks are required and then validate, so the remark rule sees the right flag; both
 * build a request from the shared detail, the selected crew user and the logged-in user.
 * OnholdWork sends its request without validation. After any successful call, an alert is shown
 * and OnWorkStarted(true) is invoked. The WorkStartDate setter calls RaiseExternalChanges without
 * a null check, so that delegate must be assigned before the date is changed through the setter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;
using EvraTo.Framework.Resource.Custom;
using EvraTo.Framework.Common;
using Enumerations = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class WorkPlanningStartWorkViewModel : BaseViewModel
    {
        /// <summary>
        /// Invoked whenever the start date changes through its setter, so the owner can react to
        /// edits.
        /// </summary>
        public Action RaiseExternalChanges;
        /// <summary>
        /// Invoked with true after a successful start, stop or on-hold call.
        /// </summary>
        public Action<bool> OnWorkStarted = null;
        DataServices.Shared.Contracts.Common.User _userDetail;
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
        }
        private bool _isInViewMode;
        /// <summary>
        /// Read-only IsInViewMode and StepNumber are written to their fields and then announced;
        /// the user detail supplies the user and role ids sent with start, stop and reject
        /// requests.
        /// </summary>
        public WorkPlanningStartWorkViewModel(INavigationContext navigationContext,
    bool isInViewMode, int stepNumber, DataServices.Shared.Contracts.Common.User userDetail = null)
    : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            this.RaisePropertyChanged(() => IsInViewMode);
            _stepNumber = stepNumber;
            this.RaisePropertyChanged(() => StepNumber);
            // Example: with IsRemarkMandatory true and Remarks "  ", validation returns "Remark
            // cannot be blank"; with the flag false, any Remarks value passes.
            AddPropertyValidation(() => Remarks, () => (IsRemarkMandatory && string.IsNullOrWhiteSpace(Remarks)) ? "Remark cannot be blank" : string.Empty);
            _userDetail = userDetail;
        }

        public WorkPlanningStartWorkViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        public override bool Validate()
        {
            return base.Validate();
        }
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        public StartWorkPlanningJobRequest StartWorkDetail
        {
            get { return _startWorkDetail; }
            set
            {
                Set(() => StartWorkDetail, ref _startWorkDetail, value);
            }
        }

        public int StepNumber
        {
            get
            {
                return _stepNumber;
            }
        }
        public DateTime? WorkStartDate
        {
            get { return _workStartDate; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // date neither marks the step dirty nor notifies the owner.
                if (Set(() => WorkStartDate, ref _workStartDate, value))
                {
                    AddIsDirty();
                    RaiseExternalChanges();
                }
            }
        }
        public WorkPlanningCurrentUserDetailViewModel StartWorkUserDetail
        {
            get { return _startWorkUserDetail; }
            set
            {
                Set(() => StartWorkUserDetail, ref _startWorkUserDetail, value);
            }
        }
        public string Remarks
        {
            get { return _remarks; }
            set { Set(() => Remarks, ref _remarks, value); }
        }
        public bool IsRemarkMandatory
        {
            get { return _isRemarkMandatory; }
            set { Set(() => IsRemarkMandatory, ref _isRemarkMandatory, value); }
        }
        public WorkPlanningApprovalDetailResponseViewModel WorkStartedApprovalDetail
        {
            get
            {
                return _workStartedApprovalDetail;
            }
            set
            {
                Set(() => WorkStartedApprovalDetail, ref _workStartedApprovalDetail, value);
            }
        }
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;
            if (SharedObject != null)
            {
                // The Any check and the Where filter below apply the same rule, an entry that is
                // on hold with approve authority; only the first such entry is wrapped, and
                // remarks are made mandatory for it.
                if (SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(Enumerations.WorkPlanningStatus.OnHold) && x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(Enumerations.CrewPerformanceAuthority.Approve)))
                {
                    var openStatus = SharedObject.Entity.ApprovalDetails.Where(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(Enumerations.WorkPlanningStatus.OnHold) && x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(Enumerations.CrewPerformanceAuthority.Approve)).FirstOrDefault();
                    if (openStatus != null)
                    {
                        WorkStartedApprovalDetail = new WorkPlanningApprovalDetailResponseViewModel(openStatus, NavigationContext, false) { IsRemarksMandatory = true };
                    }
                }
                // The actual start date wins; otherwise the planned date is used. The field is
                // written directly so that loading does not mark the step dirty or call
                // RaiseExternalChanges.
                _workStartDate = SharedObject.ActualStartDate != null ? SharedObject.ActualStartDate : SharedObject.PlanDate;
                this.RaisePropertyChanged(() => WorkStartDate);
                // View mode set to true by the constructor is never changed here; when it starts
                // false, an Open status keeps it editable and any other status switches it to
                // view-only, which later refreshes then keep.
                if (!IsInViewMode)
                {
                    if (SharedObject.StatusId == EnumsHelper.GetKeyValue(Enumerations.WorkPlanningStatus.Open))
                    {
                        _isInViewMode = false;
                    }
                    else
                    {
                        _isInViewMode = true;
                    }
                    this.RaisePropertyChanged(() => IsInViewMode);
                }
            }
        }
        private void StartWorkDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
        }

        public void StartWork()
        {
            // Remarks are optional for starting; the flag is set before Validate so that the
            // remark rule checks the current action.
            IsRemarkMandatory = false;
            if (Validate())
            {
                // The task is discarded; success is reported only through the alert and
                // OnWorkStarted.
                var _ = StartWorkAsync();
            }
        }
        /// <summary>
        /// Puts the job on hold without validation and without sending remarks.
        /// </summary>
        public void OnholdWork()
        {
            var _ = OnholdWorkAsync();
        }
        private async Task OnholdWorkAsync()
        {
            // If no crew user is selected, the crew and rank ids are sent as null.
            WorkPlanningJobOnHoldRequest request = new WorkPlanningJobOnHoldRequest() { PpwId = SharedObject.PpwId, VesselId = SharedObject.VesselId, CrwId = StartWorkUserDetail != null ? StartWorkUserDetail.CrwId : null, RankId = StartWorkUserDetail != null ? StartWorkUserDetail.RankId : null };
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSWorkPlanningAPI.SetWorkPlanningJobOnHold(
                    request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Success requires a response with RecordsAffected above zero; a cancellation leaves
            // response null, so no alert and no callback follow.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work put on hold successfully.");
                if (OnWorkStarted != null)
                {
                    OnWorkStarted(true);
                }
            }

        }
        public void StopWork()
        {
            // Remarks are required for stopping, so blank remarks fail validation and no request
            // is sent.
            IsRemarkMandatory = true;
            if (Validate())
            {
                var _ = StopWorkAsync();
            }
        }
        private async Task StopWorkAsync()
        {
            // The role id is null when there is no user detail or when that user has no primary
            // role.
            StopWorkPlanningJobRequest request = new StopWorkPlanningJobRequest() { PpwId = SharedObject.PpwId, VesselId = SharedObject.VesselId, CrwId = StartWorkUserDetail != null ? StartWorkUserDetail.CrwId : null, CrwIdTp = StartWorkUserDetail != null ? StartWorkUserDetail.CrwTempId : null, RankId = StartWorkUserDetail != null ? StartWorkUserDetail.RankId : null, Remarks = Remarks, UserId = _userDetail != null ? _userDetail.UserId : null, RoleId = _userDetail != null ? _userDetail.PrimaryRole != null ? _userDetail.PrimaryRole.RoleId : null : null };
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSWorkPlanningAPI.StopWorkPlanningJob(
                    request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work Stopped successfully.");
                if (OnWorkStarted != null)
                {
                    OnWorkStarted(true);
                }
            }
        }
        private async Task StartWorkAsync()
        {
            // The request is kept in StartWorkDetail and sent unchanged; StartDate comes from
            // WorkStartDate, whether loaded by Refresh or edited.
            StartWorkDetail = new StartWorkPlanningJobRequest { PpwId = SharedObject.PpwId, VesselId = SharedObject.VesselId, StartDate = WorkStartDate, CrwId = StartWorkUserDetail != null ? StartWorkUserDetail.CrwId : null, CrwIdTp = StartWorkUserDetail != null ? StartWorkUserDetail.CrwTempId : null, RankId = StartWorkUserDetail != null ? StartWorkUserDetail.RankId : null, Remarks = Remarks, UserId = _userDetail != null ? _userDetail.UserId : null, RoleId = _userDetail != null ? _userDetail.PrimaryRole != null ? _userDetail.PrimaryRole.RoleId : null : null };
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSWorkPlanningAPI.StartWorkPlanningJob(
                    StartWorkDetail, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work Started successfully.");
                if (OnWorkStarted != null)
                {
                    OnWorkStarted(true);
                }
            }
        }

        /// <summary>
        /// Builds the approval record used for a reject. It reuses the first on-hold approval entry
        /// with approve authority or creates one for this job and vessel, then fills the approver
        /// from the selected crew user, the remarks and the logged-in user. It returns null when
        /// there is no shared detail and expects StartWorkUserDetail to be set.
        /// </summary>
        public WorkPlanningApprovalDetailResponse GetApprovalDetailForReject()
        {
            WorkPlanningApprovalDetailResponse detail = null;
            if (SharedObject != null)
            {
                // An existing entry is updated in place, so the approver fields also change inside
                // SharedObject.Entity.ApprovalDetails.
                detail = SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null ? SharedObject.Entity.ApprovalDetails.Where(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(Enumerations.WorkPlanningStatus.OnHold) && x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(Enumerations.CrewPerformanceAuthority.Approve)).FirstOrDefault() : null;
                if (detail == null)
                {
                    detail = new WorkPlanningApprovalDetailResponse { MlaIdAuthorityStatus = EnumsHelper.GetKeyValue(Enumerations.WorkPlanningStatus.OnHold), MlaIdPermitAuthority = EnumsHelper.GetKeyValue(Enumerations.CrewPerformanceAuthority.Approve), PpwId = SharedObject.PpwId, VesId = SharedObject.VesselId };
                }
                detail.ApproverCrwId = _startWorkUserDetail.CrwId;
                detail.ApproverCrwIdTemp = _startWorkUserDetail.CrwTempId;
                detail.ApproverCrwRnkId = _startWorkUserDetail.RankId;
                detail.Remarks = Remarks;
                detail.ApproverUsrId = _userDetail != null ? _userDetail.UserId : null;
                detail.ApproverUsrRoleId = _userDetail != null ? (_userDetail.PrimaryRole != null ? _userDetail.PrimaryRole.RoleId : null) : null;
            }
            return detail;
        }

        /// <summary>
        /// The dirty flag is cleared only when it is set.
        /// </summary>
        public void ClearViewDirty()
        {
            if (IsDirty)
            {
                ClearIsDirty();
            }
        }
        /// <summary>
        /// The approval detail view model is cleaned up, and both delegates are dropped so the
        /// owner is no longer called.
        /// </summary>
        public override void Cleanup()
        {
            if (_startWorkDetail != null)
            {
                _startWorkDetail = null;
            }
            if (_workStartedApprovalDetail != null)
            {
                _workStartedApprovalDetail.Cleanup();
                _workStartedApprovalDetail = null;
            }
            RaiseExternalChanges = null;
            OnWorkStarted = null;
            base.Cleanup();
        }

        int _stepNumber;

        DateTime? _workStartDate;
        WorkPlanningCurrentUserDetailViewModel _startWorkUserDetail;
        WorkPlanningDetailResponseViewModel _sharedObject;
        StartWorkPlanningJobRequest _startWorkDetail;

        string _remarks;
        bool _isRemarkMandatory;
        WorkPlanningApprovalDetailResponseViewModel _workStartedApprovalDetail;
    }
}

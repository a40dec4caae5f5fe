/*
 * Backs the approval-to-start-work step of a work plan. Refresh takes the shared plan record and
 * picks its first approval entry with ApprovedToStartWork status, or creates an empty one. It
 * prefills the approver from StartWorkApprovalUserDetail when no name is present. The section
 * stays editable only while the plan is AwaitingApprovaltoStartWork, unless it was built in view
 * mode. Changes to IsChecked and any property change on the approval detail invoke
 * RaiseExternalChanges, so the host can re-evaluate its commands.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class WorkPlanningApprovalToStartWorkViewModel : BaseViewModel
    {
        #region Public events / action

        /// <summary>
        /// Public callback field that may be null; every invocation below checks it first.
        /// </summary>
        public Action RaiseExternalChanges;


        #endregion


        #region Private members

        /// <summary>
        /// Starts with the constructor argument and may later be overwritten by Refresh.
        /// IsInViewMode has no setter, so change notifications are raised by hand.
        /// </summary>
        private bool _isInViewMode;
        private WorkPlanningDetailResponseViewModel _sharedObject = null;
        private WorkPlanningApprovalDetailResponseViewModel _approvalToStartWorkDetail;
        private int _stepNumber;
        private WorkPlanningCurrentUserDetailViewModel _startWorkApprovalUserDetail = null;
        private bool _isChecked = false;

        #endregion

        #region Public properties
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
        }


        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        public WorkPlanningApprovalDetailResponseViewModel ApprovalToStartWorkDetail
        {
            get { return _approvalToStartWorkDetail; }
            set
            {
                Set(() => ApprovalToStartWorkDetail, ref _approvalToStartWorkDetail, value);
            }
        }
        public int StepNumber
        {
            get { return _stepNumber; }
        }
        public WorkPlanningCurrentUserDetailViewModel StartWorkApprovalUserDetail
        {
            get { return _startWorkApprovalUserDetail; }
            set
            {
                Set(() => StartWorkApprovalUserDetail, ref _startWorkApprovalUserDetail, value);
            }
        }
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Set returns true only when the value actually changes, so re-assigning the same
                // value does not call RaiseExternalChanges.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    if (RaiseExternalChanges != null)
                        RaiseExternalChanges();
                }

            }
        }
        #endregion

        public WorkPlanningApprovalToStartWorkViewModel(
           INavigationContext navigationContext,
           bool isInViewMode,
           int stepNumber)
           : base(navigationContext)
        {
            // Both values are written to their backing fields directly, so each needs its own
            // manual notification.
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);
            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);
        }
        /// <summary>
        /// Design-time constructor; it leaves the step number at 0 and view mode off.
        /// </summary>
        public WorkPlanningApprovalToStartWorkViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;
            if (SharedObject != null)
            {
                // If no entry matches, any ApprovalToStartWorkDetail left from an earlier Refresh
                // is kept rather than replaced.
                if (SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null &&
                        SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.ApprovedToStartWork)))
                {
                    var approvalStart = SharedObject.Entity.ApprovalDetails.FirstOrDefault(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.ApprovedToStartWork));
                    if (approvalStart != null)
                        ApprovalToStartWorkDetail = new WorkPlanningApprovalDetailResponseViewModel(approvalStart, NavigationContext, false) { IsRemarksMandatory = false };
                }

                // Ensures the detail is never null for the code below, using an empty record with
                // remarks not mandatory.
                if (ApprovalToStartWorkDetail == null)
                    ApprovalToStartWorkDetail = new WorkPlanningApprovalDetailResponseViewModel(NavigationContext, false) { IsRemarksMandatory = false };

                // StartWorkApprovalUserDetail must be assigned before Refresh for this to apply. A
                // stored approver name is never overwritten. For example, forename "A" and surname
                // "B" give "A B".
                if (_startWorkApprovalUserDetail != null && string.IsNullOrWhiteSpace(ApprovalToStartWorkDetail.CrewFullName))
                {
                    ApprovalToStartWorkDetail.ApproverCrwId = _startWorkApprovalUserDetail.CrwId;
                    ApprovalToStartWorkDetail.ApproverCrwIdTemp = _startWorkApprovalUserDetail.CrwTempId;
                    ApprovalToStartWorkDetail.CrewFullName = _startWorkApprovalUserDetail.CrewForename + " " + _startWorkApprovalUserDetail.CrewSurname;
                    ApprovalToStartWorkDetail.ApproverRank = _startWorkApprovalUserDetail.Rank;
                    ApprovalToStartWorkDetail.ApproverCrwRnkId = _startWorkApprovalUserDetail.RankId;
                }
                ApprovalToStartWorkDetail.SetStartMarkDirty();
                // Forwards every property change on the detail to the host.
                ApprovalToStartWorkDetail.PropertyChanged += ApprovalToStartWorkDetail_PropertyChanged;

                // After one Refresh has set view mode on, later calls skip this block, so the
                // section stays read-only.
                if (!IsInViewMode)
                {
                    if (SharedObject.StatusId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.AwaitingApprovaltoStartWork))
                    {
                        _isInViewMode = false;
                    }
                    else
                    {
                        _isInViewMode = true;
                    }
                    RaisePropertyChanged(() => IsInViewMode);
                }
            }
        }

        private void ApprovalToStartWorkDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (RaiseExternalChanges != null)
                RaiseExternalChanges();
        }

        /// <summary>
        /// Clears the dirty flag on this view model and on its approval detail.
        /// </summary>
        public void ClearViewDirty()
        {
            if (IsDirty)
                ClearIsDirty();
            if (ApprovalToStartWorkDetail != null)
                ApprovalToStartWorkDetail.ClearIsDirty();
        }

        /// <summary>
        /// The child detail is cleaned up and released, and the callback is dropped so the host is
        /// not called after teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_approvalToStartWorkDetail != null)
            {
                _approvalToStartWorkDetail.Cleanup();
                _approvalToStartWorkDetail = null;
            }
            RaiseExternalChanges = null;
            base.Cleanup();
        }
    }
}

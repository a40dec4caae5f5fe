/*
 * Backs an approval section for the area authority of a work plan. Refresh takes the shared work
 * planning detail, picks its area-authority approval entry or creates an empty one, fills in the
 * approver's crew and user identity when no approver name is recorded, and derives the approved
 * and rejected flags from the stored status. Refresh also works out whether the section is
 * read-only. Every property change on the approval detail is passed on to two optional callbacks.
 * Cleanup releases the detail and drops both callbacks.
 */
#region Using Directives

using System;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.ComponentModel;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class WorkPlanningAreaAuthorityApprovalViewModel : BaseViewModel
    {
                /// <summary>
                /// Invoked on every property change of AreaAuthorityApprovalDetail once Refresh has
                /// attached the handler. When it is null, nothing is invoked.
                /// </summary>
                public Action RaiseExternalChanges;

        /// <summary>
        /// Invoked right after RaiseExternalChanges for the same change. It is skipped when null.
        /// </summary>
        public Action CheckBookmarkSectionIsValid;

        #region Private Property


        /// <summary>
        /// Optional. When it is null, Refresh leaves the user id, role and user name fields of the
        /// approver untouched.
        /// </summary>
        private User _userDetails;
        /// <summary>
        /// Starts as the constructor argument. Refresh may overwrite it when it started false.
        /// </summary>
        private bool _isInViewMode;
        private WorkPlanningDetailResponseViewModel _sharedObject;
        private WorkPlanningApprovalDetailResponseViewModel _areaAuthorityApprovalDetail;
        private Int32 _stepNumber;
        /// <summary>
        /// Crew-side approver data. Refresh reads it only when the detail has no approver user
        /// name, so it has to be set before Refresh to take effect.
        /// </summary>
        private WorkPlanningCurrentUserDetailViewModel _areaAuthorityUserDetail;

        #endregion
        #region Public Property

        /// <summary>
        /// Get local variable used to identify view mode.
        /// </summary>
        public Boolean IsInViewMode
        {
            get { return _isInViewMode; }
        }
        /// <summary>
        /// Get or Set WorkPlanning Shared Object.
        /// </summary>
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        /// <summary>
        /// Get or Set AreaAuthority Approval Detail.
        /// </summary>
        public WorkPlanningApprovalDetailResponseViewModel AreaAuthorityApprovalDetail
        {
            get { return _areaAuthorityApprovalDetail; }
            set { Set(() => AreaAuthorityApprovalDetail, ref _areaAuthorityApprovalDetail, value); }
        }
        /// <summary>
        /// Get local variable for StepNumber value.
        /// </summary>
        public Int32 StepNumber
        {
            get { return _stepNumber; }
        }

        /// <summary>
        /// Get Detail of "Area Authority" User, for current user.
        /// </summary>
        public WorkPlanningCurrentUserDetailViewModel AreaAuthorityUserDetail
        {
            get { return _areaAuthorityUserDetail; }
            set { Set(() => AreaAuthorityUserDetail, ref _areaAuthorityUserDetail, value); }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// View model interaction for "Area Authority Approval" section.
        /// </summary>
        /// <param name="navigationContext">navigation context for identifying service parent.</param>
        public WorkPlanningAreaAuthorityApprovalViewModel(INavigationContext navigationContext, Boolean isInViewMode, Int32 stepNumber,User userDetails = null)
            : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            // IsInViewMode and StepNumber have no setters, so the change notification is raised by
            // hand after each backing field is written.
            RaisePropertyChanged(() => IsInViewMode);
            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);
            _userDetails = userDetails;
        }
        /// <summary>
        /// Design time data ctor.
        /// </summary>
        public WorkPlanningAreaAuthorityApprovalViewModel()
            : base(NavigationContext.DesignContext())
        {
        }
        /// <summary>
        /// This is method that defines how to refresh only panels of current opened work planning.
        /// </summary>
        /// <param name="parameter">sharedObject of view model.</param>
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;
            if (SharedObject != null)
            {
                // Entries are matched on the lookup key of the area-authority permit authority. If
                // several entries match, FirstOrDefault uses the first one.
                if (SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.AreaAuthority)))
                {
                    WorkPlanningApprovalDetailResponse tempApprovalDetail = SharedObject.Entity.ApprovalDetails.FirstOrDefault(x => x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.AreaAuthority));
                    if (tempApprovalDetail != null)
                    {
                        // The wrapper is always created with remarks mandatory and with the work
                        // plan's current status copied in.
                        AreaAuthorityApprovalDetail = new WorkPlanningApprovalDetailResponseViewModel(tempApprovalDetail, NavigationContext, false)
                        {
                            IsRemarksMandatory = true,
                            WorkPlanningStatusId = SharedObject.StatusId
                        };
                    }
                }

                // The property is not reset at the start of Refresh. If the new shared object has
                // no matching entry, a detail left by an earlier call is kept. Only when there is
                // none does an empty detail get created.
                if (AreaAuthorityApprovalDetail == null)
                {
                    AreaAuthorityApprovalDetail = new WorkPlanningApprovalDetailResponseViewModel(NavigationContext, false)
                    {
                        IsRemarksMandatory = true,
                        WorkPlanningStatusId = SharedObject.StatusId,
                    };
                }

                // Approver fields are filled only while no approver name is present, so an already
                // recorded approver is kept. The crew block and the user block run independently.
                // For example, forename "Ann" and surname "Lee" give the full name "Ann Lee".
                if (string.IsNullOrWhiteSpace(AreaAuthorityApprovalDetail.ApproverUserName))
                {
                    if (_areaAuthorityUserDetail != null)
                    {
                        AreaAuthorityApprovalDetail.ApproverCrwId = _areaAuthorityUserDetail.CrwId;
                        AreaAuthorityApprovalDetail.ApproverCrwIdTemp = _areaAuthorityUserDetail.CrwTempId;
                        AreaAuthorityApprovalDetail.CrewFullName = _areaAuthorityUserDetail.CrewForename + " " + _areaAuthorityUserDetail.CrewSurname;
                        AreaAuthorityApprovalDetail.ApproverRank = _areaAuthorityUserDetail.Rank;
                        AreaAuthorityApprovalDetail.ApproverCrwRnkId = _areaAuthorityUserDetail.RankId;
                    }
                    if (_userDetails != null)
                    {
                        AreaAuthorityApprovalDetail.ApproverUsrId = _userDetails.UserId;
                        if (_userDetails.PrimaryRole != null)
                            AreaAuthorityApprovalDetail.ApproverUsrRoleId = _userDetails.PrimaryRole.RoleId;
                        AreaAuthorityApprovalDetail.ApproverUserName = _userDetails.UserDisplayName;
                        // The role description is set to null rather than skipped when there is no
                        // primary role. The role id above is left as it was in that case.
                        AreaAuthorityApprovalDetail.ApproverUsrRole = _userDetails.PrimaryRole != null ? _userDetails.PrimaryRole.RoleDescription : null;
                    }
                }
                // Runs after the approver defaults are filled and before the change handler is
                // attached.
                AreaAuthorityApprovalDetail.SetStartMarkDirty();
                // Each Refresh call adds another subscription. Calling Refresh twice on the same
                // detail makes every change invoke the callbacks twice.
                AreaAuthorityApprovalDetail.PropertyChanged += AreaAuthorityApprovalDetail_PropertyChanged;
                // Both flags come from the stored status key. If the status is neither approve nor
                // reject, both are false.
                AreaAuthorityApprovalDetail.IsApproved = AreaAuthorityApprovalDetail.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWAreaAuthorityApprovalStatus.Approve);
                AreaAuthorityApprovalDetail.IsRejected = AreaAuthorityApprovalDetail.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWAreaAuthorityApprovalStatus.Reject);
                // This branch runs only while the section is editable. A status of
                // ClosedReportCompleted keeps it editable, and any other status switches it to
                // view mode. Once the section is in view mode, later Refresh calls skip the check,
                // so it stays read-only.
                if (IsInViewMode == false)
                {
                    if (SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ClosedReportCompleted))
                        _isInViewMode = false;
                    else
                    {
                        _isInViewMode = true;
                    }
                    RaisePropertyChanged(() => IsInViewMode);
                }
            }

        }

        /// <summary>
        /// Ignores which property changed and forwards every change to both callbacks.
        /// </summary>
        void AreaAuthorityApprovalDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
            if (CheckBookmarkSectionIsValid != null)
            {
                CheckBookmarkSectionIsValid();
            }
        }

        /// <summary>
        /// Clears this view model's own dirty state and that of the approval detail. Nothing is
        /// cleared on the detail before the first Refresh.
        /// </summary>
        public void ClearViewDirty()
        {
            if (IsDirty)
                ClearIsDirty();
            if (AreaAuthorityApprovalDetail != null)
            {
                AreaAuthorityApprovalDetail.ClearIsDirty();
            }
        }

        /// <summary>
        /// This is method to clear memory occupied by view model.
        /// </summary>
        public override void Cleanup()
        {
            // The detail is cleaned up and released. After that, the section needs a new Refresh
            // before AreaAuthorityApprovalDetail can be used again.
            if (_areaAuthorityApprovalDetail != null)
            {
                _areaAuthorityApprovalDetail.Cleanup();
                _areaAuthorityApprovalDetail = null;
            }
            // Dropping the callbacks stops the parent from being called through this object after
            // cleanup.
            RaiseExternalChanges = null;
            CheckBookmarkSectionIsValid = null;
            base.Cleanup();
        }
        #endregion
    }
}

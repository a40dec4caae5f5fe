/*
 * Pulls the office-approval entry out of a shared work-planning detail, or makes an empty one, and
 * wraps it in a child view model that this class exposes and watches. Refresh must be called with
 * the shared detail before OfficeApprovalDetail holds anything. Each call rebuilds the child,
 * fills in the approver from the known user, sets its approve and reject flags, and works out
 * whether the screen is read-only. Property changes on the child are passed on through two
 * host-supplied callbacks. Cleanup releases the child and drops those callbacks.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance.ViewModel;

    public class WorkPlanningOfficeApprovalViewModel : BaseViewModel
    {
        /// <summary>
        /// User used to fill in the approver; set by the constructor or GetCurrentUser. While it is
        /// null, Refresh leaves the approver fields as they are.
        /// </summary>
        private User _currentUserDetail;

        /// <summary>
        /// The read-only flag currently in effect. Refresh can change it, so the property has no
        /// setter and the class raises the change notification itself.
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// Keeps the constructor's view-mode request. A caller who asked for view mode stays
        /// read-only, because Refresh only recalculates the mode when this is false.
        /// </summary>
        private bool _openedInViewMode;

        public bool IsInViewMode
        {
            get { return this._isInViewMode; }
        }

        private WorkPlanningDetailResponseViewModel _sharedObject;

        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return this._sharedObject; }
            set { this.Set(() => this.SharedObject, ref this._sharedObject, value); }
        }

        private WorkPlanningApprovalDetailResponseViewModel _officeApprovalDetail;

        public WorkPlanningApprovalDetailResponseViewModel OfficeApprovalDetail
        {
            get { return this._officeApprovalDetail; }
            set { this.Set(() => this.OfficeApprovalDetail, ref this._officeApprovalDetail, value); }
        }

        private int _stepNumber;

        public int StepNumber
        {
            get { return this._stepNumber; }
        }

        /// <summary>
        /// StepNumber and IsInViewMode are set once here and notified by hand because neither has a
        /// setter.
        /// </summary>
        public WorkPlanningOfficeApprovalViewModel(INavigationContext navigationContext, bool isInViewMode, int stepNumber, User userDetails = null)
            : base(navigationContext)
        {
            this._isInViewMode = isInViewMode;
            this._openedInViewMode = isInViewMode;
            this.RaisePropertyChanged(() => this.IsInViewMode);
            this._stepNumber = stepNumber;
            this.RaisePropertyChanged(() => this.StepNumber);
            this._currentUserDetail = userDetails;
        }

        /// <summary>
        /// Parameterless constructor for design time, using the design navigation context; its
        /// design-mode branch does nothing.
        /// </summary>
        public WorkPlanningOfficeApprovalViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// A null parameter only clears SharedObject; any existing child and its event subscription
        /// are left as they are.
        /// </summary>
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            this.SharedObject = parameter;

            if (this.SharedObject != null)
            {
                // Unsubscribe before dropping the old child so that it can no longer fire the
                // callbacks, and so the child is never hooked twice when the subscription below
                // runs again.
                if (this.OfficeApprovalDetail != null)
                {
                    this.OfficeApprovalDetail.PropertyChanged -= this.OfficeApprovalDetail_PropertyChanged;
                    this.OfficeApprovalDetail = null;
                }

                // Approval entries are matched on the key of the office-approval authority; only
                // the first match is used.
                if (this.SharedObject.Entity != null && this.SharedObject.Entity.ApprovalDetails != null &&
                    this.SharedObject.Entity.ApprovalDetails.Any(x =>
                        x.MlaIdPermitAuthority ==
                        EnumsHelper.GetKeyValue(CrewPerformanceAuthority.WorkPlanningOfficeApproval)))
                {
                    var wokplanningapprovaldetailEntities =
                        this.SharedObject.Entity.ApprovalDetails.FirstOrDefault(x =>
                            x.MlaIdPermitAuthority ==
                            EnumsHelper.GetKeyValue(CrewPerformanceAuthority.WorkPlanningOfficeApproval));
                    // Remarks are required, and the record's status is copied into the child so
                    // the child can see it.
                    if (wokplanningapprovaldetailEntities != null)
                        this.OfficeApprovalDetail =
                            new WorkPlanningApprovalDetailResponseViewModel(wokplanningapprovaldetailEntities,
                                this.NavigationContext, false)
                            {
                                IsRemarksMandatory = true,
                                WorkPlanningStatusId = this.SharedObject.StatusId
                            };
                }

                // Fallback when Entity, its approval list or a matching entry is missing, so
                // OfficeApprovalDetail is never null after a non-null refresh.
                if (this.OfficeApprovalDetail == null)
                {
                    this.OfficeApprovalDetail =
                        new WorkPlanningApprovalDetailResponseViewModel(this.NavigationContext, false)
                        {
                            IsRemarksMandatory = true,
                            WorkPlanningStatusId = this.SharedObject.StatusId
                        };
                }

                // The approver is filled in only when none is recorded, so an existing approver is
                // never overwritten. The role comes from PrimaryRole, else from the first role
                // marked IsPrimary, else from the first role. With no roles, the role fields stay
                // unchanged.
                if (this._currentUserDetail != null && string.IsNullOrWhiteSpace(this.OfficeApprovalDetail.ApproverUsrId))
                {
                    this.OfficeApprovalDetail.ApproverUsrId = this._currentUserDetail.UserId;
                    this.OfficeApprovalDetail.ApproverUserName = this._currentUserDetail.UserDisplayName;
                    if (this._currentUserDetail.PrimaryRole != null)
                    {
                        this.OfficeApprovalDetail.ApproverUsrRoleId = this._currentUserDetail.PrimaryRole.RoleId;
                        this.OfficeApprovalDetail.ApproverUsrRole = this._currentUserDetail.PrimaryRole.RoleDescription;
                    }
                    else if (this._currentUserDetail.Roles != null && this._currentUserDetail.Roles.Any())
                    {
                        if (this._currentUserDetail.Roles.Any(x => x.IsPrimary))
                        {
                            this.OfficeApprovalDetail.ApproverUsrRoleId =
                                this._currentUserDetail.Roles.FirstOrDefault(x => x.IsPrimary).RoleId;
                            this.OfficeApprovalDetail.ApproverUsrRole =
                                this._currentUserDetail.Roles.FirstOrDefault(x => x.IsPrimary).RoleDescription;
                        }
                        else
                        {
                            this.OfficeApprovalDetail.ApproverUsrRoleId =
                                this._currentUserDetail.Roles.FirstOrDefault().RoleId;
                            this.OfficeApprovalDetail.ApproverUsrRole =
                                this._currentUserDetail.Roles.FirstOrDefault().RoleDescription;
                        }
                    }
                }

                // Runs after the approver fill-in and before subscribing, so those assignments
                // never reach the callbacks.
                this.OfficeApprovalDetail.SetStartMarkDirty();

                this.OfficeApprovalDetail.PropertyChanged += this.OfficeApprovalDetail_PropertyChanged;

                // The flags come from the stored status. A status equal to the Approve key gives
                // IsApproved true and IsRejected false; any other value, including none, leaves
                // both false.
                this.OfficeApprovalDetail.IsApproved = this.OfficeApprovalDetail.MlaIdAuthorityStatus ==
                                                       EnumsHelper.GetKeyValue(COWOfficeApprovalStatus.Approve);
                this.OfficeApprovalDetail.IsRejected = this.OfficeApprovalDetail.MlaIdAuthorityStatus ==
                                                       EnumsHelper.GetKeyValue(COWOfficeApprovalStatus.Reject);
                // For a screen opened as editable, only the PGVGeneratedClosed status keeps it
                // editable; every other status switches it to view mode.
                if (!this._openedInViewMode)
                {
                    if (this.SharedObject.StatusId ==
                        EnumsHelper.GetKeyValue(WorkPlanningStatus.PGVGeneratedClosed))
                    {
                        this._isInViewMode = false;
                    }
                    else
                    {
                        this._isInViewMode = true;
                    }

                    this.RaisePropertyChanged(() => this.IsInViewMode);
                }
            }
        }

        /// <summary>
        /// Hooks supplied by the host. Each one that is set is called in turn on every property
        /// change of the child; a null hook is skipped.
        /// </summary>
        public Action RaiseExternalChanges;
        public Action CheckBookmarkSectionIsValid;
        /// <summary>
        /// Ignores sender and the property name, so any change to the child triggers both hooks.
        /// </summary>
        private void OfficeApprovalDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.RaiseExternalChanges != null)
            {
                this.RaiseExternalChanges();
            }

            if (this.CheckBookmarkSectionIsValid != null)
            {
                this.CheckBookmarkSectionIsValid();
            }
        }

        /// <summary>
        /// Clears the dirty state of this view model and of the child, so neither one counts as
        /// having unsaved edits.
        /// </summary>
        public void ClearViewDirty()
        {
            if (this.IsDirty)
                this.ClearIsDirty();
            if (this.OfficeApprovalDetail != null)
            {
                this.OfficeApprovalDetail.ClearIsDirty();
            }
        }

        /// <summary>
        /// Holds the busy indicator while it loads the session user into _currentUserDetail. A
        /// cancellation is swallowed and leaves the old value in place. The finally block always
        /// releases the busy count.
        /// </summary>
        private async Task GetCurrentUser()
        {
            base.AddIsBusy();
            try
            {
                this._currentUserDetail = await this.VMService.UserSessionData.GetCurrentUser();
            }

            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cleans up the child and forgets it, and nulls both hooks so that the host is not called
        /// after teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (this._officeApprovalDetail != null)
            {
                this._officeApprovalDetail.Cleanup();
                this._officeApprovalDetail = null;
            }
            this.RaiseExternalChanges = null;
            this.CheckBookmarkSectionIsValid = null;
            base.Cleanup();
        }
    }
}

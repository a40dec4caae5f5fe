/*
 * Keeps the permit-authority approval rows of one work planning record and decides which rows the
 * current user may edit. Refresh takes the shared detail object and keeps only the approval
 * details whose authority id is in the attribute list passed to the constructor. It wraps them as
 * row view models, fills in approver data from the current user and crew detail, attaches linked
 * permits by authority, and then sets view mode from the record's status. In edit mode, any row
 * change fires the RaiseExternalChanges and CheckBookmarkSectionIsValid callbacks, and Refresh
 * also fires them at its end. Validate, ClearViewDirty and Cleanup work on the same row
 * collection.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    using GalaSoft.MvvmLight.Messaging;

    using Microsoft.Practices.ObjectBuilder2;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;

    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model.Marine.Common;
    using EvraTo.Framework.Common.Module.Helper;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Models.WorkPlanning;

    using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
    using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

    /// <summary>
    /// The work planning permit approval view model.
    /// </summary>
    public class WorkPlanningPermitApprovalViewModel : BaseViewModel
    {
        #region Private Members
        /// <summary>
        /// Occurs when  raise external changes.
        /// </summary>
        public Action RaiseExternalChanges;

        /// <summary>
        /// occurs when check bookmark sections are valid.
        /// </summary>
        public Action CheckBookmarkSectionIsValid;

        /// <summary>
        /// _attribute List.
        /// </summary>
        private List<MaintenanceAttributeLookup> _attributeList;

        /// <summary>
        /// The cow permit approval status List.
        /// </summary>
        private List<MaintenanceAttributeLookup> _cowPermitApprovalStatusList;

        /// <summary>
        /// _isCrewCertificateRequiredForControlOfWork.
        /// </summary>
        private bool _isCrewCertificateRequiredForControlOfWork;

        /// <summary>
        /// The User Detail.
        /// </summary>
        private User _userDetail;

        /// <summary>
        /// The is in view mode flag.
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// The shared object.
        /// </summary>
        private WorkPlanningDetailResponseViewModel _sharedObject;

        /// <summary>
        /// The permit authority approval details.
        /// </summary>
        private SpecialisedObservableCollection<WorkPlanningApprovalDetailResponseViewModel> _permitAuthorityApprovalDetails;

        /// <summary>
        /// The step number.
        /// </summary>
        private int _stepNumber;

        /// <summary>
        /// The permit authority user detail.
        /// </summary>
        private WorkPlanningCurrentUserDetailViewModel _permitAuthorityUserDetail;

        #endregion pivate Members

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether is in view mode.
        /// </summary>
        public bool IsInViewMode
        {
            // There is no setter, so only the constructor and Refresh change this, and each of
            // them raises the change notification itself.
            get => _isInViewMode;
        }

        /// <summary>
        /// Gets or sets the  shared object.
        /// </summary>
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get => _sharedObject;
            // Refresh assigns this first, and every later step of Refresh reads the record from
            // here.
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        /// <summary>
        /// Gets or sets the Permit Authority Approval Detail.
        /// </summary>
        public SpecialisedObservableCollection<WorkPlanningApprovalDetailResponseViewModel> PermitAuthorityApprovalDetails
        {
            get => _permitAuthorityApprovalDetails;
            set => Set(() => PermitAuthorityApprovalDetails, ref _permitAuthorityApprovalDetails, value);
        }

        /// <summary>
        /// Gets the step number from shared services.
        /// </summary>
        public int StepNumber
        {
            // Fixed at construction; nothing in this class changes it afterwards.
            get => _stepNumber;
        }

        /// <summary>
        /// Gets or sets the permit authority user detail.
        /// </summary>
        public WorkPlanningCurrentUserDetailViewModel PermitAuthorityUserDetail
        {
            get => _permitAuthorityUserDetail;
            // Refresh reads this to decide edit rights and the crew approver fields, so set it
            // before calling Refresh. A later change has no effect on existing rows until Refresh
            // runs again.
            set => Set(() => PermitAuthorityUserDetail, ref _permitAuthorityUserDetail, value);
        }

        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkPlanningPermitApprovalViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">
        /// The navigation context.
        /// </param>
        public WorkPlanningPermitApprovalViewModel(INavigationContext navigationContext, bool isInViewMode, int stepNumber, List<MaintenanceAttributeLookup> attributeList = null, bool isCrewCertificateRequiredForControlOfWork = false, User userDetail = null)
          : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);
            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);
            // When the list is null or empty, Refresh builds no rows from the record and ends up
            // with an empty collection, unless an earlier Refresh already filled one.
            _attributeList = attributeList;
            // Chooses the first edit rule in Refresh: when true, a row is editable only if the
            // permit authority user holds that row's authority.
            _isCrewCertificateRequiredForControlOfWork = isCrewCertificateRequiredForControlOfWork;
            _userDetail = userDetail;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkPlanningPermitApprovalViewModel"/> class.
        /// </summary>
        public WorkPlanningPermitApprovalViewModel()
           : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // The parameterless constructor builds no data, so Refresh has nothing to work with
            // until a record is passed in.
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        #endregion Constructors

        #region Override Methods
        public override bool Validate()
        {
            // &= on bool does not short-circuit, so Validate runs on every row even after one has
            // failed. A null or empty collection gives true.
            bool valid = true;

            if (PermitAuthorityApprovalDetails != null)
            {
                foreach (var e in PermitAuthorityApprovalDetails)
                {
                    valid &= e.Validate();
                }
            }

            return valid;
        }

        /// <summary>
        /// Refreshes the permit approval details.
        /// </summary>
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;

            // With a null parameter, all row work is skipped, but the two callbacks at the end
            // still fire.
            if (SharedObject != null)
            {
                // The collection is rebuilt only when at least one approval detail matches an
                // attribute id. If none match, rows from an earlier Refresh are kept and run
                // through the loop below again.
                if (_attributeList != null && _attributeList.Any() && SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => _attributeList.Any(y => y.AttributeId == x.MlaIdPermitAuthority)))
                {
                    // Where is deferred, so the filter runs again for Any and for the Select
                    // below.
                    var permitApprovalList = SharedObject.Entity.ApprovalDetails.Where(x => _attributeList.Any(y => y.AttributeId == x.MlaIdPermitAuthority));

                    if (permitApprovalList != null && permitApprovalList.Any())
                    {
                        // The counter is captured by the lambda and pre-incremented as the
                        // collection enumerates the Select. For example, three rows get group
                        // names ending in 1, 2 and 3, so each row's acknowledge and reject buttons
                        // form a group of their own.
                        var srNo = 0;

                        PermitAuthorityApprovalDetails = new SpecialisedObservableCollection<WorkPlanningApprovalDetailResponseViewModel>(this.NavigationContext, permitApprovalList.Select(x => new WorkPlanningApprovalDetailResponseViewModel(x, this.NavigationContext, false)
                        {
                            RadioButtonGroupName = "RadioButtonGroupPermitAcknowledgeReject" + ++srNo,
                            IsRemarksMandatory = true,
                            WorkPlanningStatusId = SharedObject.StatusId,
                        }));
                    }
                }

                if (PermitAuthorityApprovalDetails == null)
                {
                    // This guarantees a non-null collection for the loop below and for Validate
                    // and ClearViewDirty.
                    PermitAuthorityApprovalDetails = new SpecialisedObservableCollection<WorkPlanningApprovalDetailResponseViewModel>(this.NavigationContext);
                }

                // ToList makes a copy, so the loop walks a snapshot of the rows.
                PermitAuthorityApprovalDetails.ToList().ForEach(permitAuthorityApproval =>
                {
                    // First pass of the edit right. With certificates required, the row is
                    // editable only if the permit authority user's authority list contains this
                    // row's authority id, and it is false when that user detail is null. Otherwise
                    // the row starts out editable.
                    if (_isCrewCertificateRequiredForControlOfWork)
                    {
                        permitAuthorityApproval.CanUserUpdateDetails = _permitAuthorityUserDetail != null ? _permitAuthorityUserDetail.Entity.UserAuthorityDetail.Any(x => string.Equals(x.AttributeId, permitAuthorityApproval.MlaIdPermitAuthority)) : false;
                    }
                    else
                    {
                        permitAuthorityApproval.CanUserUpdateDetails = true;
                    }

                    // Approver data is filled in only on editable rows that have no approver name
                    // yet, so a row already signed keeps its approver.
                    if (permitAuthorityApproval.CanUserUpdateDetails && string.IsNullOrWhiteSpace(permitAuthorityApproval.ApproverUserName))
                    {
                        if (_permitAuthorityUserDetail != null)
                        {
                            permitAuthorityApproval.ApproverCrwId = _permitAuthorityUserDetail.CrwId;
                            permitAuthorityApproval.ApproverCrwIdTemp = _permitAuthorityUserDetail.CrwTempId;
                            // The full name is forename and surname joined by a single space.
                            permitAuthorityApproval.CrewFullName = _permitAuthorityUserDetail.CrewForename + " " + _permitAuthorityUserDetail.CrewSurname;
                            permitAuthorityApproval.ApproverRank = _permitAuthorityUserDetail.Rank;
                            permitAuthorityApproval.ApproverCrwRnkId = _permitAuthorityUserDetail.RankId;
                        }

                        if (_userDetail != null)
                        {
                            permitAuthorityApproval.ApproverUsrId = _userDetail.UserId;
                            if (_userDetail.PrimaryRole != null)
                            {
                                permitAuthorityApproval.ApproverUsrRoleId = _userDetail.PrimaryRole.RoleId;
                            }

                            permitAuthorityApproval.ApproverUserName = _userDetail.UserDisplayName;
                            // The role description stays null when the user has no primary role.
                            permitAuthorityApproval.ApproverUsrRole = _userDetail.PrimaryRole != null ? _userDetail.PrimaryRole.RoleDescription : null;
                        }
                    }

                    // Final edit right: the row must pass the first test and also carry a
                    // non-blank ApproverUsrId equal to the current user's id. For example, a row
                    // signed by user A is read-only for user B. With no user detail, the
                    // comparison is against null and the row is read-only.
                    if (_isCrewCertificateRequiredForControlOfWork)
                    {
                        permitAuthorityApproval.CanUserUpdateDetails = permitAuthorityApproval.CanUserUpdateDetails && !string.IsNullOrWhiteSpace(permitAuthorityApproval.ApproverUsrId) && string.Equals(permitAuthorityApproval.ApproverUsrId, _userDetail?.UserId);
                    }
                    else
                    {
                        permitAuthorityApproval.CanUserUpdateDetails = permitAuthorityApproval.CanUserUpdateDetails && !string.IsNullOrWhiteSpace(permitAuthorityApproval.ApproverUsrId) && string.Equals(permitAuthorityApproval.ApproverUsrId, _userDetail?.UserId);
                    }

                    // This uses the view mode as it stands before the status check below, so rows
                    // are marked and subscribed even if that check then switches to view mode.
                    if (!this.IsInViewMode)
                    {
                        // SetStartMarkDirty is called before subscribing, so the handler only sees
                        // changes made after this point.
                        permitAuthorityApproval.SetStartMarkDirty();
                        permitAuthorityApproval.PropertyChanged += PermitAuthorityApproval_PropertyChanged;
                    }

                    // A status other than Approved or Rejected leaves both flags false.
                    permitAuthorityApproval.IsApproved = permitAuthorityApproval.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWPermitApprovalStatus.Approved);
                    permitAuthorityApproval.IsRejected = permitAuthorityApproval.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWPermitApprovalStatus.Rejected);

                    if (SharedObject.LinkedPermits != null && SharedObject.LinkedPermits.Any())
                    {
                        // Keeps the linked permits whose authorities include this row's authority.
                        var linkedPermits = SharedObject.LinkedPermits.Where(x => x.Authorities.Select(y => y.AttributeId).Contains(permitAuthorityApproval.MlaIdPermitAuthority));
                        if (linkedPermits != null && linkedPermits.Any())
                        {
                            // The counter restarts for each row, so each row's permits get the
                            // scopes PermitDetail1, PermitDetail2, and so on.
                            var counter = 0;

                            permitAuthorityApproval.Permits = new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(this.NavigationContext, linkedPermits.Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, this.NavigationContext) { WorkPlanningSharedSizeScope = "PermitDetail" + ++counter }));
                        }
                    }
                });

                // This applies only while not in view mode. The section stays editable only while
                // the status is WorkStarted, and any other status switches it to view mode. Once
                // in view mode, later Refresh calls skip this block, so it never switches back.
                if (!IsInViewMode)
                {
                    if (SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted))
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

            // Both callbacks fire at the end of every Refresh, including when the parameter was
            // null.
            this.RaiseExternalChanges?.Invoke();
            this.CheckBookmarkSectionIsValid?.Invoke();
        }

        /// <summary>
        /// Permit Authority Approval Property Changed.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void PermitAuthorityApproval_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on any subscribed row fires both callbacks, whatever the
            // property name.
            this.RaiseExternalChanges?.Invoke();
            this.CheckBookmarkSectionIsValid?.Invoke();
        }

        /// <summary>
        /// Clears ViewDirty.
        /// </summary>
        public void ClearViewDirty()
        {
            // Resets dirty state on this view model, on the collection, on each row and on each
            // row's linked permits, so nothing reports changes until a new edit.
            if (IsDirty)
            {
                ClearIsDirty();
            }

            RemoveIsDirty();

            if (PermitAuthorityApprovalDetails != null)
            {
                PermitAuthorityApprovalDetails.ClearIsDirty();
                foreach (var f in PermitAuthorityApprovalDetails)
                {
                    f.ClearIsDirty();
                    if (f.Permits != null && f.Permits.Any())
                    {
                        // ForEach here is the IEnumerable extension from ObjectBuilder2, because
                        // the collection type has no ForEach of its own.
                        f.Permits.ForEach(x => x.ClearIsDirty());
                    }
                }
            }
        }

        /// <summary>
        /// Cleanup method.
        /// </summary>
        public override void Cleanup()
        {
            // The rows are cleaned up through the collection, and the field is set to null so
            // Validate and ClearViewDirty then skip the rows.
            if (_permitAuthorityApprovalDetails != null)
            {
                _permitAuthorityApprovalDetails.Cleanup();
                _permitAuthorityApprovalDetails = null;
            }

            // Clearing the callback means later row changes no longer raise RaiseExternalChanges.
            RaiseExternalChanges = null;

            base.Cleanup();
        }
        #endregion Override Methods
    }
}

/*
 * Wraps an office approval record (approver name, role, date and remarks) so it can be bound to a
 * view. Each property reads straight from the wrapped entity. A write runs its changing hook,
 * stores the value and marks the wrapper dirty only when the value differs, then raises a change
 * notification. One constructor path wraps a given entity and the other wraps a freshly created
 * empty one; both then call the creation hook followed by the initialisation hook.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationOfficeRemarksDetailResponseViewModel : BaseEntityWrapper<DigitalVerificationOfficeRemarksDetailResponse>
    {
        /// <summary>
        /// Shortcut for wrapping a supplied entity with dirty marking switched on from the start;
        /// it delegates to the three-argument constructor.
        /// </summary>
        public DigitalVerificationOfficeRemarksDetailResponseViewModel(DigitalVerificationOfficeRemarksDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity, where the empty-entity
        /// constructor passes true; the two hooks run only after the base constructor has finished.
        /// </summary>
        public DigitalVerificationOfficeRemarksDetailResponseViewModel(DigitalVerificationOfficeRemarksDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #region Properties

        /// <summary>
        /// Read-only display of the office's approval for a report. Each property passes through to
        /// the wrapped entity and does nothing while no entity is present.
        /// </summary>
        public String UsrNameApprovedBy
        {
            get => Entity?.UsrNameApprovedBy;
            set
            {
                if (Entity != null)
                {
                    // The changing hook may replace the value before it is compared and stored;
                    // notification is raised even when nothing changed.
                    OnUsrNameApprovedByChanging(ref value);
                    if (!Equals(Entity.UsrNameApprovedBy, value))
                    {
                        Entity.UsrNameApprovedBy = value;
                        // Reached only when the stored value actually changes, so entering the
                        // same name again leaves the dirty state as it was.
                        AddConditionalIsDirty();
                        OnUsrNameApprovedByChanged();
                    }
                    RaisePropertyChanged(() => UsrNameApprovedBy);
                }
            }
        }

        public String RoleNameApprovedBy
        {
            get => Entity?.RoleNameApprovedBy;
            set
            {
                if (Entity != null)
                {
                    OnRoleNameApprovedByChanging(ref value);
                    if (!Equals(Entity.RoleNameApprovedBy, value))
                    {
                        Entity.RoleNameApprovedBy = value;
                        AddConditionalIsDirty();
                        OnRoleNameApprovedByChanged();
                    }
                    RaisePropertyChanged(() => RoleNameApprovedBy);
                }
            }
        }

        public DateTime? ApprovedOn
        {
            // Null both when no entity is wrapped and when no approval date is recorded.
            get => Entity?.ApprovedOn;
            set
            {
                if (Entity != null)
                {
                    OnApprovedOnChanging(ref value);
                    // Equals on two nullable dates is true when both are null or both hold the
                    // same date and time value, so clearing an already empty date raises a
                    // notification without marking the wrapper dirty.
                    if (!Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                        OnApprovedOnChanged();
                    }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }

        public String ApprovalRemarks
        {
            get => Entity?.ApprovalRemarks;
            set
            {
                if (Entity != null)
                {
                    OnApprovalRemarksChanging(ref value);
                    if (!Equals(Entity.ApprovalRemarks, value))
                    {
                        Entity.ApprovalRemarks = value;
                        AddConditionalIsDirty();
                        OnApprovalRemarksChanged();
                    }
                    RaisePropertyChanged(() => ApprovalRemarks);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Always wraps a new empty entity; the partial creation and initialisation hooks run in
        /// that order after the base class is set up.
        /// </summary>
        public DigitalVerificationOfficeRemarksDetailResponseViewModel(INavigationContext context, 
            Boolean isStartMarkingDirty)
            : base(new DigitalVerificationOfficeRemarksDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// Hook declarations for the four properties. A hook given no body in another part of the
        /// class is dropped, so its calls do nothing and the ref value passes through unchanged.
        /// </summary>
        partial void OnUsrNameApprovedByChanging(ref String value);
        partial void OnUsrNameApprovedByChanged();
        partial void OnRoleNameApprovedByChanging(ref String value);
        partial void OnRoleNameApprovedByChanged();
        partial void OnApprovedOnChanging(ref DateTime? value);
        partial void OnApprovedOnChanged();
        partial void OnApprovalRemarksChanging(ref String value);
        partial void OnApprovalRemarksChanged();
    }
}

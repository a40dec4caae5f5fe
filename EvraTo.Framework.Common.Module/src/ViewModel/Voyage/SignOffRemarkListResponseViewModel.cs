/*
 * Wraps a SignOffRemarkListResponse entity so its remark header, reviewer name, role, remarks and
 * date can be bound and edited. Each entity-backed property reads through to the entity and writes
 * back in the same way. A changing hook may rewrite the incoming value. The entity field is stored
 * and dirty tracking is triggered only when the value differs, and a change notification is raised
 * either way. IsLastRecord lives on the view model itself rather than on the entity.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class SignOffRemarkListResponseViewModel : BaseEntityWrapper<SignOffRemarkListResponse>
    {
        #region Partial Methods
        /// <summary>
        /// Partial hooks with no body defined elsewhere in the class make their calls do nothing;
        /// the Changing variants take the value by ref so an implementation can replace it before
        /// the equality check.
        /// </summary>
        partial void OnremarkHeaderChanging(ref string value);
        partial void OnremarkHeaderChanged();
        partial void OnreviewerNameChanging(ref string value);
        partial void OnreviewerNameChanged();
        partial void OnreviewerRoleChanging(ref string value);
        partial void OnreviewerRoleChanged();
        partial void OnreviewerRemarksChanging(ref string value);
        partial void OnreviewerRemarksChanged();
        partial void OnreviewerDateChanging(ref DateTime? value);
        partial void OnreviewerDateChanged();
        #endregion

        #region Properties
        public string RemarkHeader
        {
            get
            {
                // Reads as null while no entity is attached, matching the setter, which then
                // ignores writes.
                return this.Entity == null ? null : this.Entity.remarkHeader;
            }
            set
            {
                // With no entity the write is dropped and no change notification is raised.
                if (this.Entity != null)
                {
                    // Runs before the comparison, so a value altered here is the one compared and
                    // stored.
                    this.OnremarkHeaderChanging(ref value);
                    // object.Equals tolerates null on either side; setting "A" over an existing
                    // "A" skips the store, the dirty marking and the Changed hook.
                    if (!object.Equals(this.Entity.remarkHeader, value))
                    {
                        this.Entity.remarkHeader = value;
                        this.AddConditionalIsDirty();
                        // The Changed hook runs only after the new value is already in the entity.
                        this.OnremarkHeaderChanged();
                    }
                    // Raised whether or not the value actually changed.
                    this.RaisePropertyChanged(() => this.RemarkHeader);
                }
            }
        }

        public string ReviewerName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.reviewerName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnreviewerNameChanging(ref value);
                    if (!object.Equals(this.Entity.reviewerName, value))
                    {
                        this.Entity.reviewerName = value;
                        this.AddConditionalIsDirty();
                        this.OnreviewerNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReviewerName);
                }
            }
        }

        public string ReviewerRole
        {
            get
            {
                return this.Entity == null ? null : this.Entity.reviewerRole;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnreviewerRoleChanging(ref value);
                    if (!object.Equals(this.Entity.reviewerRole, value))
                    {
                        this.Entity.reviewerRole = value;
                        this.AddConditionalIsDirty();
                        this.OnreviewerRoleChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReviewerRole);
                }
            }
        }

        public string ReviewerRemarks
        {
            get
            {
                return this.Entity == null ? null : this.Entity.reviewerRemarks;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnreviewerRemarksChanging(ref value);
                    if (!object.Equals(this.Entity.reviewerRemarks, value))
                    {
                        this.Entity.reviewerRemarks = value;
                        this.AddConditionalIsDirty();
                        this.OnreviewerRemarksChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReviewerRemarks);
                }
            }
        }

        public DateTime? ReviewerDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.reviewerDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnreviewerDateChanging(ref value);
                    // A boxed empty DateTime? equals null, so clearing an already empty date marks
                    // nothing dirty.
                    if (!object.Equals(this.Entity.reviewerDate, value))
                    {
                        this.Entity.reviewerDate = value;
                        this.AddConditionalIsDirty();
                        this.OnreviewerDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReviewerDate);
                }
            }
        }

        /// <summary>
        /// Kept on the view model rather than the entity, so it is not written into the wrapped
        /// response and does not pass through AddConditionalIsDirty.
        /// </summary>
        private bool _isLastRecord;
        public bool IsLastRecord
        {
            get => _isLastRecord;
            set => Set(() => IsLastRecord, ref _isLastRecord, value);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Each instance wraps a newly created response; the context and isStartMarkingDirty are
        /// passed to the base together with two fixed true flags.
        /// </summary>
        public SignOffRemarkListResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SignOffRemarkListResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated is called before OnInitialised, after the base has received the new
            // entity.
            this.OnCreated();
            OnInitialised();
        }
        #endregion
    }
}

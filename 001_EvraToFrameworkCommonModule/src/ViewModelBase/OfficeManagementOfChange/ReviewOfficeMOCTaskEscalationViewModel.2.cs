using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using EvraTo.Framework.Common.Resource;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange
{
    public class ReviewOfficeMOCTaskEscalationViewModel : OfficeMOCTaskEscalationViewModel
    {
        #region Fields
        private string _reviewComment;
        private string _reviewStatusId;
        /// <summary>
        /// Starts as true, so a pending escalation defaults to Approved.
        /// </summary>
        private bool _approveStatus = true;

        #endregion

        #region Public Properties

        public bool ApproveStatus
        {
            get { return _approveStatus; }
            set
            {
                if (Set(() => ApproveStatus, ref _approveStatus, value))
                    OnApproveStatusChanged();
            }
        }

        public string ReviewComment
        {
            get { return _reviewComment; }
            set
            {
                if (Set(() => ReviewComment, ref _reviewComment, value))
                    OnReviewCommentChanged();
            }
        }

        public string ReviewStatusId
        {
            get { return _reviewStatusId; }
            set
            {
                if (Set(() => ReviewStatusId, ref _reviewStatusId, value))
                    OnReviewStatusIdChanged();
            }
        }

        #endregion

        #region Public Methods
        public ReviewOfficeMOCTaskEscalationViewModel(OfficeMOCTaskEscalation entity, INavigationContext context) : base(entity, context)
        {
            // Order matters: the default is applied first for a blank or pending status, then an
            // already decided status overrides it. Both write the fields directly, so loading
            // marks nothing dirty and raises no external change.
            SetDefaultReviewStatusId();
            SetApproverComments();
        }

        /// <summary>
        /// Loads no default status or existing comment.
        /// </summary>
        public ReviewOfficeMOCTaskEscalationViewModel(INavigationContext context) : base(context)
        {
            if (IsInDesignMode) { }
        }
        #endregion Public Methods

        #region Methods
        /// <summary>
        /// Does not call the base version, so this override registers only these two rules.
        /// </summary>
        protected override void CreateValidations()
        {
            AddPropertyValidation(() => ReviewStatusId, () => string.IsNullOrWhiteSpace(ReviewStatusId) ? "Status cannot be blank" : string.Empty);
            AddPropertyValidation(() => ReviewComment, () => string.IsNullOrWhiteSpace(ReviewComment) ? Messages.CommentBlankMessage : string.Empty);
        }

        private void SetDefaultReviewStatusId()
        {
            // Applies only when the escalation is still pending or has no status, and no review
            // status has been set yet.
            if ((string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Pending))
                && string.IsNullOrWhiteSpace(_reviewStatusId))
            {
                _reviewStatusId =
                    _approveStatus
                    ? EnumsHelper.GetKeyValue(MocEscalationStatus.Approved)
                    : EnumsHelper.GetKeyValue(MocEscalationStatus.Rejected);
            }
        }

        private void SetApproverComments()
        {
            if (!string.IsNullOrWhiteSpace(MoaIdStatus) && MoaIdStatus != EnumsHelper.GetKeyValue(MocEscalationStatus.Pending))
            {
                // Only Approved maps to true; any other decided status is shown as Rejected.
                _approveStatus = MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Approved);
                RaisePropertyChanged(() => ApproveStatus);
                _reviewStatusId =
                    _approveStatus
                    ? EnumsHelper.GetKeyValue(MocEscalationStatus.Approved)
                    : EnumsHelper.GetKeyValue(MocEscalationStatus.Rejected);

                if (!string.IsNullOrWhiteSpace(EscalateApproveRejectComment))
                {
                    _reviewComment = EscalateApproveRejectComment;
                    RaisePropertyChanged(() => ReviewComment);
                }
            }
        }

        /// <summary>
        /// Saves the review choice, ReviewStatusId and ReviewComment, not the escalation's current
        /// MoaIdStatus.
        /// </summary>
        public OfficeMOCReviewEscalationDetail GetSaveObject()
        {
            var saveDetail = new OfficeMOCReviewEscalationDetail()
            {
                ModId = ModId,
                MedId = MedId,
                VesselId = VesId,
                MoaIdStatus = ReviewStatusId,
                Comment = ReviewComment,
                MoaIdEscalationType = EscalationTypeId
            };
            return saveDetail;
        }

        private void OnApproveStatusChanged()
        {
            // This goes through the property, so when the status changes OnReviewStatusIdChanged
            // also runs. The dirty mark and the external change are then each raised twice.
            ReviewStatusId = _approveStatus
                ? EnumsHelper.GetKeyValue(MocEscalationStatus.Approved)
                : EnumsHelper.GetKeyValue(MocEscalationStatus.Rejected);
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnReviewCommentChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnReviewStatusIdChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }
        public bool CheckIsDirty()
        {
            return IsDirty;
        }
        #endregion
    }
}

/*
 * Holds a reviewer's approve-or-reject decision and comment for an office MOC task escalation,
 * checks both, and packs them into a detail object for saving. The review status id comes from the
 * boolean approve flag and is always either the Approved or the Rejected escalation key.
 * SetApproverComments loads a decision that was already made back into the flag, the status and
 * the comment. SetDefaultReviewStatusId picks a status only while the escalation is still
 * undecided. Changing the flag sets the status again, marks the model dirty and notifies outside
 * listeners.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange
{
    /// <summary>
    /// git: ReviewOfficeMOCTaskEscalationViewModel:
    /// </summary>
    public partial class ReviewOfficeMOCTaskEscalationViewModel : OfficeMOCTaskEscalationViewModel
    {
        #region private methods

        private string _reviewComment;
        private string _reviewStatusId;
        /// <summary>
        /// Starts as true, so an undecided escalation defaults to Approved until the reviewer
        /// changes it.
        /// </summary>
        private bool _approveStatus = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReviewOfficeMOCTaskEscalationViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public ReviewOfficeMOCTaskEscalationViewModel(INavigationContext context) : base(context)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Both the status and the comment must be filled in before the review counts as valid.
        /// </summary>
        protected override void CreateValidations()
        {
            AddPropertyValidation(() => ReviewStatusId,
                            () => string.IsNullOrWhiteSpace(ReviewStatusId) ? "Status cannot be blank" : string.Empty);

            AddPropertyValidation(() => ReviewComment,
                           () => string.IsNullOrWhiteSpace(ReviewComment) ? Messages.CommentBlankMessage : string.Empty);
        }
        #endregion

        #region private property


        /// <summary>
        /// Sets the default review status id.
        /// </summary>
        private void SetDefaultReviewStatusId()
        {
            // Applies only when the status is blank or Pending and no review status has been
            // chosen yet. For example, a blank status with the flag still true gives the Approved
            // key.
            if ((string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus == MocEscalationStatus.Pending.GetKeyValue())
                                                    && string.IsNullOrWhiteSpace(_reviewStatusId))
            {
                _reviewStatusId = _approveStatus
                                  ? MocEscalationStatus.Approved.GetKeyValue()
                                  : MocEscalationStatus.Rejected.GetKeyValue();
            }
        }


        /// <summary>
        /// Sets the approver comments.
        /// </summary>
        private void SetApproverComments()
        {
            if (!string.IsNullOrWhiteSpace(MoaIdStatus) && MoaIdStatus != MocEscalationStatus.Pending.GetKeyValue())
            {
                // Any decided status other than Approved sets the flag to false, so the status
                // derived below becomes Rejected.
                _approveStatus = MoaIdStatus == MocEscalationStatus.Approved.GetKeyValue();
                RaisePropertyChanged(() => ApproveStatus);
                // Writes the field directly, so loading a saved decision neither runs the change
                // handler nor marks the model dirty.
                _reviewStatusId = _approveStatus
                                 ? MocEscalationStatus.Approved.GetKeyValue()
                                 : MocEscalationStatus.Rejected.GetKeyValue();
                // A blank stored comment leaves any comment already entered unchanged.
                if (!string.IsNullOrWhiteSpace(EscalateApproveRejectComment))
                {
                    _reviewComment = EscalateApproveRejectComment;
                    RaisePropertyChanged(() => ReviewComment);
                }
            }
        }

        #endregion

        #region public property

        public EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCReviewEscalationDetail GetSaveObject()
        {
            // The vessel id is copied from VesId, and the status and comment are taken from the
            // review properties.
            EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCReviewEscalationDetail review = new EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCReviewEscalationDetail
            {
                ModId = ModId,
                MedId = MedId,
                VesselId = VesId,
                MoaIdStatus = ReviewStatusId,
                Comment = ReviewComment,
                MoaIdEscalationType = EscalationTypeId
            };
            return review;
        }


        /// <summary>
        /// Handles the <see cref="E:ApproveStatusChanged" /> event.
        /// </summary>
        private void OnApproveStatusChanged()
        {
            ReviewStatusId = _approveStatus
                            ? MocEscalationStatus.Approved.GetKeyValue()
                            : MocEscalationStatus.Rejected.GetKeyValue();
            // The model is marked dirty only after the new status is set, and listeners are told
            // afterwards.
            AddIsDirty();
            RaiseExternalChanges();
        }

        #endregion
    }
}

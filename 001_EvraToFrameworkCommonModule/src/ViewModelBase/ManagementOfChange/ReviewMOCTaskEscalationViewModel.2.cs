using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;







namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
	
	
	/// <summary>
	/// Approve-or-reject review of an escalation. ApproveStatus is the user's choice;
	/// ReviewStatusId is the status key derived from it and sent on save.
	/// </summary>
	public class ReviewMOCTaskEscalationViewModel : MOCTaskEscalationViewModel
    {
        /// <summary>
        /// Defaults to approve, so an undecided escalation starts with the Approved status key.
        /// </summary>
        private bool _approveStatus = true;
        public bool ApproveStatus
        {
            get
            {
                return _approveStatus;
            }
            set
            {
                if (Set(() => ApproveStatus, ref _approveStatus, value))
                {
                    OnApproveStatusChanged();
                }
            }
        }

        private string _reviewComment;
        public string ReviewComment
        {
            get
            {
                return _reviewComment;
            }
            set
            {
                if (Set(() => ReviewComment, ref _reviewComment, value))
                {
                    OnReviewCommentChanged();
                }
            }
        }

        private string _reviewStatusId;
        public string ReviewStatusId
        {
            get => _reviewStatusId;
            set
            {
                if (Set(() => ReviewStatusId, ref _reviewStatusId, value))
                {
                    OnReviewStatusIdChanged();
                }
            }
        }

        public ReviewMOCTaskEscalationViewModel(MOCTaskEscalation entity, INavigationContext context)
			: base(entity, context)
		{
			// Order matters: the default fills an Approved key for a blank or Initiated
			// escalation, then SetApproverComments overwrites status and comment from an already
			// decided one. Both write backing fields, so construction neither marks dirty nor
			// calls the host.
			SetDefaultReviewStatusId();
			SetApproverComments();
		}

		/// <summary>
		/// Sets no default status: ReviewStatusId stays null and fails validation until
		/// ApproveStatus is toggled.
		/// </summary>
		public ReviewMOCTaskEscalationViewModel(INavigationContext context)
			: base(context)
		{
			if (IsInDesignMode)
			{
			}
		}

        protected override void CreateValidations()
        {
            // Does not call the base CreateValidations; status and comment are both required.
            AddPropertyValidation(() => ReviewStatusId, () => String.IsNullOrWhiteSpace(ReviewStatusId) ? "Status cannot be blank" : string.Empty);
            AddPropertyValidation(() => ReviewComment, () => String.IsNullOrWhiteSpace(ReviewComment) ? Messages.CommentBlankMessage : string.Empty);
        }
        private void SetDefaultReviewStatusId()
        {
            if ((string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus == MocEscalationStatus.Initiated.GetKeyValue<MocEscalationStatus>())
							&& string.IsNullOrWhiteSpace(_reviewStatusId))
            {
                _reviewStatusId = _approveStatus ? MocEscalationStatus.Approved.GetKeyValue<MocEscalationStatus>() : MocEscalationStatus.Rejected.GetKeyValue<MocEscalationStatus>();
            }
        }

        private void SetApproverComments()
        {
            if (!string.IsNullOrWhiteSpace(MoaIdStatus) && MoaIdStatus != MocEscalationStatus.Initiated.GetKeyValue<MocEscalationStatus>())
            {
                // Any decided status other than Approved reads as rejected, e.g. a Rejected key
                // gives ApproveStatus false and a Rejected ReviewStatusId.
                _approveStatus = MoaIdStatus == MocEscalationStatus.Approved.GetKeyValue<MocEscalationStatus>();

                RaisePropertyChanged(() => ApproveStatus);
                _reviewStatusId = _approveStatus ? MocEscalationStatus.Approved.GetKeyValue<MocEscalationStatus>() : MocEscalationStatus.Rejected.GetKeyValue<MocEscalationStatus>();
                // A blank stored comment leaves ReviewComment null, so the comment rule fails
                // until one is typed.
                if (!string.IsNullOrWhiteSpace(EscalateApproveRejectComment))
                {
                    _reviewComment = EscalateApproveRejectComment;
                    RaisePropertyChanged(() => ReviewComment);
                }

            }
        }

        /// <summary>
        /// Sends ReviewStatusId as the status, not the escalation's current MoaIdStatus.
        /// </summary>
        public MOCReviewEscalationDetail GetSaveObject()
        {
            return new MOCReviewEscalationDetail()
            {
                ModId = this.ModId,
								MedId = this.MedId,
								VesselId = this.VesId,
								MoaIdStatus = this.ReviewStatusId,
								Comment = this.ReviewComment,
								MoaIdEscalationType = this.EscalationTypeId
            };
        }

		private void OnApproveStatusChanged()
		{
			// Goes through the ReviewStatusId setter, so when the key changes its handler marks
			// dirty and calls the host first; the two calls below then run again, giving two host
			// calls per toggle.
			ReviewStatusId = _approveStatus ? MocEscalationStatus.Approved.GetKeyValue<MocEscalationStatus>() : MocEscalationStatus.Rejected.GetKeyValue<MocEscalationStatus>();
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

	}
}

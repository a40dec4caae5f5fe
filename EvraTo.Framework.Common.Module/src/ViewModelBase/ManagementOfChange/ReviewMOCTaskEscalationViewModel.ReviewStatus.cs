/*
 * Holds the review inputs of an escalated change-management task (an approval flag, a comment and
 * a status id) and marks the view model dirty when the comment or status id changes. Each property
 * setter stores its value through Set and runs its change handler only when Set returns true, so
 * assigning a value that Set treats as unchanged runs no handler.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;







namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
	
	
	public partial class ReviewMOCTaskEscalationViewModel : MOCTaskEscalationViewModel
    {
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

        /// <summary>
        /// The default review status id and the approver comments are applied only after the base
        /// constructor has taken the entity and context.
        /// </summary>
        public ReviewMOCTaskEscalationViewModel(MOCTaskEscalation entity, INavigationContext context)
			: base(entity, context)
		{
			SetDefaultReviewStatusId();
			SetApproverComments();
		}
		private void OnReviewCommentChanged()
		{
			AddIsDirty();
			RaiseExternalChanges();
		}
		/// <summary>
		/// Like the comment handler, this calls AddIsDirty first and RaiseExternalChanges second.
		/// </summary>
		private void OnReviewStatusIdChanged()
		{
			AddIsDirty();
			RaiseExternalChanges();
		}

		/// <summary>
		/// Gives callers a method-based way to read IsDirty.
		/// </summary>
		public bool CheckIsDirty()
		{
			return IsDirty;
		}

	}
}

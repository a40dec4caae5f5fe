/*
 * Extends the MOC task escalation view model with a reviewer's decision made of an approve flag, a
 * status id and a comment. The flag maps to the Approved or Rejected escalation status key.
 * GetSaveObject packages the task ids with that status and the comment into a
 * MOCReviewEscalationDetail. Validation requires both status and comment. An escalation that
 * already holds a non-Initiated status preloads the flag, status id and comment from it.
 */
#region Using

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using Messages = EvraTo.Framework.Common.Module.Messages;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
	/// <summary>
	/// View model to review escalation
	/// </summary>
	public partial class ReviewMOCTaskEscalationViewModel : MOCTaskEscalationViewModel
	{
		#region Fields

		private string _reviewComment;
		private string _reviewStatusId;
		/// <summary>
		/// Starts true, so an unreviewed escalation defaults to the Approved key.
		/// </summary>
		private bool _approveStatus = true;

		#endregion

		#region Constructors

		public ReviewMOCTaskEscalationViewModel(INavigationContext context)
			: base(context)
		{
		}

		#endregion

		protected override void CreateValidations()
		{
			this.AddPropertyValidation(() => this.ReviewStatusId,
				() => string.IsNullOrWhiteSpace(ReviewStatusId) ? "Status cannot be blank" : string.Empty);

			this.AddPropertyValidation(() => ReviewComment,
				() => string.IsNullOrWhiteSpace(ReviewComment) ? Messages.CommentBlankMessage : string.Empty);
		}

		private void SetDefaultReviewStatusId()
		{
			// Fills the status only when the escalation status is blank or Initiated and no review
			// status is set yet; with the flag still at its default of true, it becomes the
			// Approved key.
			if ((string.IsNullOrWhiteSpace(MoaIdStatus) ||
				 (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Initiated))) &&
				string.IsNullOrWhiteSpace(this._reviewStatusId))
			{
				this._reviewStatusId = _approveStatus ? EnumsHelper.GetKeyValue(MocEscalationStatus.Approved) : EnumsHelper.GetKeyValue(MocEscalationStatus.Rejected);
			}
		}

		private void SetApproverComments()
		{
			// Writes the backing fields, not the properties, and raises change notifications only
			// for ApproveStatus and ReviewComment. Any status other than Approved, for example
			// Rejected, sets the flag false. The comment is replaced only when the stored one is
			// non-blank.
			if (!string.IsNullOrWhiteSpace(MoaIdStatus) && (MoaIdStatus != EnumsHelper.GetKeyValue(MocEscalationStatus.Initiated)))
			{
				_approveStatus = (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Approved));
				this.RaisePropertyChanged(() => this.ApproveStatus);
				_reviewStatusId = _approveStatus ? EnumsHelper.GetKeyValue(MocEscalationStatus.Approved) : EnumsHelper.GetKeyValue(MocEscalationStatus.Rejected);
				if (!string.IsNullOrWhiteSpace(EscalateApproveRejectComment))
				{
					this._reviewComment = EscalateApproveRejectComment;
					this.RaisePropertyChanged(() => this.ReviewComment);
				}
			}
		}

		/// <summary>
		/// update obj before sending to controller for reviewing
		/// </summary>
		public MOCReviewEscalationDetail GetSaveObject()
		{
			return new MOCReviewEscalationDetail
			{
				ModId = ModId,
				MedId = MedId,
				VesselId = VesId,
				MoaIdStatus = ReviewStatusId,
				Comment = ReviewComment,
				MoaIdEscalationType = EscalationTypeId,
			};
		}

		private void OnApproveStatusChanged()
		{
			// Sets the id through the ReviewStatusId property, marks the model dirty even if the
			// id is unchanged, and then notifies the external view model.
			ReviewStatusId = _approveStatus ? EnumsHelper.GetKeyValue(MocEscalationStatus.Approved) : EnumsHelper.GetKeyValue(MocEscalationStatus.Rejected);
			this.AddIsDirty();
			RaiseExternalChanges();
		}
	}
}

/*
 * Wraps a MOCApproverStakeholderDetail entity for display and review of one MOC approver or
 * stakeholder. OnInitialised derives the shown status, the pending flag, the status colour and the
 * user type from the entity. In review view it also sets the approve and reject flags, adds
 * validation for remarks and status, and builds an attachment collection. Changes to the comments
 * and the attachments are reported through the RaiseReviewCommandChanges callback.
 * UploadAttachments sends the attachments, OpenAttachments opens a dialog over the same
 * collection, and Cleanup releases the attachments, command and callback.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
	/// <summary>
	/// The view model for a MOCApproverStakeholderDetail entity.
	/// </summary>
	public partial class MOCApproverStakeholderDetailViewModel : BaseEntityWrapper<MOCApproverStakeholderDetail>
	{
		#region Fields

		/// <summary>
		/// Invoked by OnCommentsChanged in review view and by RaiseCommandAction on attachment
		/// collection changes; cleared in Cleanup.
		/// </summary>
		public Action RaiseReviewCommandChanges;
		public DateTime? AddedOn
		{
			get
			{
				return this.Entity == null
					? default(DateTime?)
					: this.Entity.AddedOn;
			}

			set
			{
				if (this.Entity != null)
				{
					// The changing hook can replace the value by ref before the equality test, so
					// the stored value is the adjusted one. The changed hook runs only on an
					// actual change.
					this.OnAddedOnChanging(ref value);

					if (!Equals(this.Entity.AddedOn, value))
					{
						this.Entity.AddedOn = value;
						this.AddConditionalIsDirty();

						this.OnAddedOnChanged();
					}

					this.RaisePropertyChanged(() => this.AddedOn);
				}
			}
		}

		public DateTime? ReviewedOn
		{
			get
			{
				return this.Entity == null
					? default(DateTime?)
					: this.Entity.ReviewedOn;
			}

			set
			{
				if (this.Entity != null)
				{
					this.OnReviewedOnChanging(ref value);

					if (!Equals(this.Entity.ReviewedOn, value))
					{
						this.Entity.ReviewedOn = value;
						this.AddConditionalIsDirty();

						this.OnReviewedOnChanged();
					}

					this.RaisePropertyChanged(() => this.ReviewedOn);
				}
			}
		}

		#endregion

		#region Commands
		/// <summary>
		/// Its value when OnInitialised runs decides whether review flags, validations and
		/// attachments are set up; OnCommentsChanged also reads it.
		/// </summary>
		private bool _isReviewView;

		private string _modId;

		private string _vesselId;

		private string _status;
		private bool _isPending;
		private string _userType;
		private KPI _statusColor;
		private bool _isUserTypeInternal;
		private bool _isNewStakeholder;
		private bool _stakeholderApproveStatus;
		private bool _stakeholderRejectStatus;
		private string _stakeholderComment;

		private DocumentDetailCollectionViewModel _attachments;
		private RelayCommand _openAttachmentsCommand;

		/// <summary>
		/// Gets view attachments command.
		/// </summary>
		public RelayCommand OpenAttachmentsCommand
		{
			get
			{
				// Created on first read and cached; Cleanup nulls it, so a later read builds a
				// fresh command.
				return this._openAttachmentsCommand
				       ?? (this._openAttachmentsCommand = new RelayCommand(this.OpenAttachments));
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// initialize 
		/// </summary>
		private void OnInitialised()
		{
			// A non-blank MoaIdStatus takes precedence: IsPending is true only when it equals the
			// Pending key, and Status shows StatusName. With no status, non-blank Comments give
			// "Reviewed"; otherwise Status is "Pending" and IsPending is set.
			if (!string.IsNullOrWhiteSpace(MoaIdStatus))
			{
				IsPending = EnumsHelper.GetKeyValue(StakeholderStatus.Pending).Equals(MoaIdStatus);
				this.Status = StatusName;
			}
			else
			{
				if (!string.IsNullOrWhiteSpace(Comments))
				{
					this.Status = "Reviewed";
				}
				else
				{
					this.Status = "Pending";
					this.IsPending = true;
				}
			}

			// setting color of status
			SetReviewStatusColor();

			// creating user type 
			SetUserType();
			// if review view is set to true  Entity will have reference to trigger data
			if (this._isReviewView)
			{
				// in case only trigger persons are displayed in a new page for reviewing
				if (!this.IsPending)
				{
					// Both flags come from the stored status, so at most one is true; a status
					// that is neither Approved nor Rejected leaves both false.
					this.StakeholderApproveStatus =
						this.MoaIdStatus == EnumsHelper.GetKeyValue(StakeholderStatus.Approved);
					this.StakeholderRejectStatus =
						this.MoaIdStatus == EnumsHelper.GetKeyValue(StakeholderStatus.Rejected);
				}

				this.CreateValidationForReviewStakeholder();
				this.InitializeAttachments();
			}
		}

		private void OnCommentsChanged()
		{
			if (this._isReviewView && this.RaiseReviewCommandChanges != null)
			{
				this.RaiseReviewCommandChanges();
			}
		}

		/// <summary>
		/// this method updates the status color 
		/// </summary>
		private void SetReviewStatusColor()
		{
			// Tests StatusName, not the Status computed in OnInitialised. Each test is separate,
			// and a name matching none of the three leaves StatusColor unchanged.
			if (this.StatusName == "Review Pending") this.StatusColor = KPI.Caution;
			if (this.StatusName == "Approved") this.StatusColor = KPI.Healthy;
			if (this.StatusName == "Rejected") this.StatusColor = KPI.Critical;
		}

		/// <summary>
		/// setting user type to be displayed in UI
		/// </summary>
		private void SetUserType()
		{
			// A MoaId matching neither approver type leaves UserType and IsUserTypeInternal as
			// they were.
			if (this.MoaId == EnumsHelper.GetKeyValue(MOCApproverType.Office))
			{
				this.IsUserTypeInternal = true;
				this.UserType = "Office";
			}
			else if (this.MoaId == EnumsHelper.GetKeyValue(MOCApproverType.ThirdParty))
			{
				this.IsUserTypeInternal = false;
				this.UserType = "Third Party";
			}
		}

		private void RaiseCommandAction()
		{
			// will raise changes if Approve/reject status is changed
			if (this.RaiseReviewCommandChanges != null)
			{
				this.RaiseReviewCommandChanges();
			}
		}

		public void CreateValidationForReviewStakeholder()
		{
			this.AddPropertyValidation(() => this.Comments, () =>
				string.IsNullOrWhiteSpace(this.Comments) ? "Remarks cannot be blank" : string.Empty);

			// Status fails while it still equals the Pending key, so the reviewer must choose
			// another status; a null status passes this rule.
			this.AddPropertyValidation(() => this.MoaIdStatus, () =>
				this.MoaIdStatus == EnumsHelper.GetKeyValue(StakeholderStatus.Pending)
					? "Status cannot be blank."
					: string.Empty);
		}

		/// <summary>
		/// sets attachments based on last choice
		/// </summary>
		private void InitializeAttachments()
		{
			// create new attachments for the stakeholder
			if (this.Attachments == null)
			{
				// The collection is built only when none exists, keyed by MsaId and VesselId.
				this.Attachments = new DocumentDetailCollectionViewModel(NavigationContext,
					new global::EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters
					{
						SourceId = this.MsaId,
						VesselId = this.VesselId,
						DocumentSubModule = SubModule.ManagementOfChange,
						Category = DocumentCategory.StakeholderAttachmentsMOC,
						EtxId = "GLAS00000240",
						DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.ManagementOfChange),
					});
			}

			// Each collection-changed event is forwarded through RaiseCommandAction to the review
			// callback.
			this.Attachments.OnDocumentCollectionChanged += this.RaiseCommandAction;
			// Stored attachments are fetched only when the collection is empty and the stakeholder
			// is no longer pending.
			if (!this.Attachments.Any() && !this.IsPending)
			{
				this.Attachments.Refresh();
			}
		}

		/// <summary>
		///     Upload attachments and performs all validations
		/// </summary>
		public async Task UploadAttachments()
		{
			// Busy is released in finally, so every busy mark is undone on every path. A
			// cancellation is swallowed, and any other exception propagates after the release.
			// Nothing is uploaded when the collection is null or empty.
			this.AddIsBusy();

			try
			{
				if (this._attachments != null && this._attachments.Any())
				{
					await this._attachments.UploadAttachments(this.VesselId, this.MsaId, DocumentCategory.StakeholderAttachmentsMOC, null);
				}
			}
			catch (OperationCanceledException)
			{
				// Operation cancelled exception can be handled
			}
			finally
			{
				this.RemoveIsBusy();
			}
		}


		private void OpenAttachments()
		{
			var parametersToPass = new Dictionary<string, object>
			{
                { "ParentId", ID },
                { "SourceId", this.MsaId },
				{
					"AttachmentParameters",
					this.GetAttachmentParameters()
				},
                { "Attachments", this.Attachments }
            };
			this.VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(this.NavigationContext,
				parametersToPass);
		}


		/// <summary>
		/// Unlike the parameters used at creation, these carry no VesselId, set IsFinalSave to
		/// false and hide the link button.
		/// </summary>
		private global::EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters GetAttachmentParameters()
		{
			return new global::EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters
			{
				IsFinalSave = false,
				DocumentSubModule = SubModule.ManagementOfChange,
				Category = DocumentCategory.StakeholderAttachmentsMOC,
				DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.ManagementOfChange),
				EtxId = "GLAS00000240",
				SourceId = this.MsaId,
				IsLinkButtonVisible = false
			};
		}

		public override void Cleanup()
		{
			// Releases the attachments, command and callback before the base cleanup runs.
			if (this.Attachments != null)
			{
				this.Attachments.Cleanup();
				this.Attachments = null;
			}
			this._openAttachmentsCommand = null;
			this.RaiseReviewCommandChanges = null;

			base.Cleanup();
		}
		#endregion
	}
}

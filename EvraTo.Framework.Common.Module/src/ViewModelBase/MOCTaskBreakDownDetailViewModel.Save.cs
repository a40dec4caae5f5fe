/*
 * Adds validation, change tracking and save support to a task breakdown view model whose child
 * tasks are of the same type. Validation rules are registered once per property, and which person
 * fields are required depends on the staff type checked through IsOfType. Dirty checks combine the
 * entity's own flag with its attachments, permits, checklist and, recursively, its children.
 * GetDirtyItemsForSave walks that tree to gather entities for saving, after folding permits and
 * the checklist into the entity and attaching link records for related items that are new or
 * deleted. GetMOCTaskBreakDownDetail loads the full entity once per instance, and the attachment
 * methods upload files for this task before recursing into its children.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Properties;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
	{
		#region Public Methods

		/// <summary>
		/// Each rule is added only when ValidationRules has no entry for that property, so calling
		/// this again does not stack duplicate rules; when ValidationRules is null nothing is
		/// registered. A rule returns an empty string when valid and the message otherwise.
		/// </summary>
		public void CreateValidations()
		{
			if (ValidationRules != null)
			{
				if (!ValidationRules.ContainsKey(nameof(StartDateTime)))
				{
					AddPropertyValidation(() => StartDateTime, () => !StartDateTime.HasValue ? "Est. Start Date cannot be blank." : string.Empty);
				}
				if (!ValidationRules.ContainsKey(nameof(EstCompletionDateTime)))
				{
					AddPropertyValidation(() => EstCompletionDateTime, ValidateEndDate);
				}
				if (!ValidationRules.ContainsKey(nameof(TaskDescription)))
				{
					AddPropertyValidation(() => TaskDescription, () => string.IsNullOrWhiteSpace(TaskDescription) ? "Description cannot be blank." : string.Empty);
				}
				if (!ValidationRules.ContainsKey(nameof(RankId)))
				{
					// Rank is required only for ship staff; for any other staff type this rule
					// always passes.
					AddPropertyValidation(() => RankId, () =>
					{
						if (IsOfType(MOCStaffType.Ship) && string.IsNullOrWhiteSpace(RankId))
						{
							return "Responsibility crew cannot be blank.";
						}
						return string.Empty;
					});
				}
				if (!ValidationRules.ContainsKey(nameof(ThirdPartyRankDescription)))
				{
					// Position and company are required only for third-party staff.
					AddPropertyValidation(() => ThirdPartyRankDescription, () =>
					{
						if (IsOfType(MOCStaffType.ThirdParty) && string.IsNullOrWhiteSpace(ThirdPartyRankDescription))
						{
							return "Position cannot be blank.";
						}
						return string.Empty;
					});
				}
				if (!ValidationRules.ContainsKey(nameof(CompanyName)))
				{
					AddPropertyValidation(() => CompanyName, () =>
					{
						if (IsOfType(MOCStaffType.ThirdParty) && string.IsNullOrWhiteSpace(CompanyName))
						{
							return "Company cannot be blank.";
						}
						return string.Empty;
					});
				}
				if (!ValidationRules.ContainsKey(nameof(Forename)))
				{
					AddPropertyValidation(() => Forename, () =>
					{
						// Office and third-party staff both need a forename and surname, while
						// ship staff are checked on RankId above instead.
						if ((IsOfType(MOCStaffType.Office) || IsOfType(MOCStaffType.ThirdParty)) && string.IsNullOrWhiteSpace(Forename))
						{
							return "Forename crew cannot be blank.";
						}
						return string.Empty;
					});
				}
				if (!ValidationRules.ContainsKey(nameof(Surname)))
				{
					AddPropertyValidation(() => Surname, () =>
					{
						if ((IsOfType(MOCStaffType.Office) || IsOfType(MOCStaffType.ThirdParty)) && string.IsNullOrWhiteSpace(Surname))
						{
							return "Surname crew cannot be blank.";
						}
						return string.Empty;
					});
				}
			}
		}

		/// <summary>
		/// True when anything in this task or any descendant changed; each child is asked through
		/// its own IsTaskDirty, so the whole subtree is walked.
		/// </summary>
		public bool IsTaskDirty()
		{
			return IsDirty || IsAttachmentsDirty() || IsPermitsDirty() || IsCheckListDirty() || (_childDetail != null && _childDetail.Any(child => child.IsTaskDirty()));
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// A missing end date fails first. The order check runs only when both dates are set, so a
		/// missing start date leaves this rule passing and the start-date rule reports it. An end
		/// one day before the start gives the second message, while equal dates pass.
		/// </summary>
		private string ValidateEndDate()
		{
			if (!EstCompletionDateTime.HasValue)
			{
				return "Est. end date cannot be blank.";
			}
			else if (EstCompletionDateTime.HasValue && StartDateTime.HasValue && EstCompletionDateTime.Value < StartDateTime.Value)
			{
				return "Estimated end date cannot be less than estimated start date.";
			}
			return string.Empty;
		}

		private bool IsPermitsDirty()
		{
			// A null permit collection counts as unchanged.
			return _taskPermits != null && _taskPermits.Any(permit => permit.IsPermitDirty());
		}

		private bool IsAttachmentsDirty()
		{
			// Checks both the collection's own flag, which covers added or removed items, and each
			// item's flag.
			return _attachments != null && (_attachments.IsDirty || _attachments.Any(attachment => attachment.IsDirty));
		}

		private bool IsCheckListDirty()
		{
			return _checkList != null && (_checkList.IsDirty || _checkList.Any(check => check.IsDirty));
		}


		/// <summary>
		/// Sets the backing field without going through the SelectedRole setter and only raises the
		/// notification for the view.
		/// </summary>
		public void SetRole(Lookup selectedRole)
		{
			_selectedRole = selectedRole;
			RaisePropertyChanged(() => SelectedRole);
		}

		/// <summary>
		/// Copies the role's identifier and description onto the task; a null role sets both to
		/// null.
		/// </summary>
		private void OnSelectedRoleChanged()
		{
			VrtId = SelectedRole?.Identifier;
			VrtDescription = SelectedRole?.Description;
			RaiseExternalChanges();
		}

		/// <summary>
		/// Notifies bindings for every displayed property at once; GetMOCTaskBreakDownDetail calls
		/// it after Entity may have been replaced.
		/// </summary>
		private void RaisePropertyChanges()
		{
			RaisePropertyChanged(() => StaffTypeId);
			RaisePropertyChanged(() => StartDateTime);
			RaisePropertyChanged(() => TaskOrderSequence);
			RaisePropertyChanged(() => TaskSequenceNumber);
			RaisePropertyChanged(() => MtdIdParent);
			RaisePropertyChanged(() => IsDeleted);
			RaisePropertyChanged(() => EstCompletionDateTime);
			RaisePropertyChanged(() => TaskDescription);
			RaisePropertyChanged(() => StepDescription);
			RaisePropertyChanged(() => Rank);
			RaisePropertyChanged(() => RankId);
			RaisePropertyChanged(() => CrewLastName);
			RaisePropertyChanged(() => CrewForeName);
			RaisePropertyChanged(() => VrtDescription);
			RaisePropertyChanged(() => VrtId);
			RaisePropertyChanged(() => Comment);
			RaisePropertyChanged(() => ThirdPartyRankDescription);
			RaisePropertyChanged(() => CompanyName);
			RaisePropertyChanged(() => Surname);
			RaisePropertyChanged(() => Forename);
			RaisePropertyChanged(() => TempCrewId);
			RaisePropertyChanged(() => StaffType);
			RaisePropertyChanged(() => CrewId);
			RaisePropertyChanged(() => ModId);
			RaisePropertyChanged(() => RoleName);
			RaisePropertyChanged(() => RoleId);
			RaisePropertyChanged(() => DepId);
			RaisePropertyChanged(() => DepName);
		}

		/// <summary>
		/// Returns this task's entity when it, its attachments, checklist or permits changed,
		/// followed by the dirty entities of each dirty child, depth first. Permits and the
		/// checklist are folded into the entity on every call, even when nothing is dirty.
		/// </summary>
		public List<MOCTaskBreakDownDetail> GetDirtyItemsForSave()
		{
			// Adding additional data in entity required

			if (!_isVesselConfigEPermitChecked)
			{
				// When the vessel uses ePermits, classic permits are not sent; ePermits go out as
				// link records from GetTaskLinkingDetails instead.
				AddPermitsInEntity();
			}
			else
			{
				Entity.TaskPermits = null;
			}

			AddCheckListInEntity();

			var dirtyItems = new List<MOCTaskBreakDownDetail>();

			if (IsDirty || IsAttachmentsDirty() || IsCheckListDirty() || IsPermitsDirty())
			{
				// Link records are built only for an entity that is being saved.
				Entity.TaskLinkingDetails = GetTaskLinkingDetails();
				dirtyItems.Add(Entity);
			}

			// This entity's own check leaves out children, so a clean parent with a dirty child
			// contributes only the child's entities; each child's call decides whether its own
			// entity is added.
			if (_childDetail != null && _childDetail.Any(child => child.IsTaskDirty()))
			{
				foreach (var child in _childDetail.Where(child => child.IsTaskDirty()))
				{
					dirtyItems.AddRange(child.GetDirtyItemsForSave());
				}
			}

			return dirtyItems;
		}

		/// <summary>
		/// Unlike GetDirtyItemsForSave, this adds the view model whenever IsTaskDirty is true,
		/// which includes dirty children, so a parent is listed even when only a child changed;
		/// each dirty child then adds itself and its own dirty children.
		/// </summary>
		public List<MOCTaskBreakDownDetailViewModel> GetDirtyItemsToUploadAttachments()
		{
			var dirtyItems = new List<MOCTaskBreakDownDetailViewModel>();

			if (IsTaskDirty())
			{
				dirtyItems.Add(this);
			}

			if (_childDetail != null && _childDetail.Any(child => child.IsTaskDirty()))
			{
				foreach (var child in _childDetail.Where(child => child.IsTaskDirty()))
				{
					dirtyItems.AddRange(child.GetDirtyItemsToUploadAttachments());
				}
			}

			return dirtyItems;
		}

		/// <summary>
		/// Builds association rows only for links that need writing: those with no VmaId yet or
		/// marked deleted. Each row ties this task, as SourceId MtdId on the current vessel, to the
		/// related record and carries its existing VmaId along with IsDeleted. Saved links that are
		/// not deleted are left out.
		/// </summary>
		private List<VesModuleAssociationDetail> GetTaskLinkingDetails()
		{
			List<VesModuleAssociationDetail> taskLinkingDetails = new List<VesModuleAssociationDetail>();

			if (_jsaList != null && _jsaList.Any(jsa => string.IsNullOrWhiteSpace(jsa.VmaId) || jsa.IsDeleted))
			{
				taskLinkingDetails.AddRange(_jsaList.Where(jsa => string.IsNullOrWhiteSpace(jsa.VmaId) || jsa.IsDeleted).Select(jsa => new VesModuleAssociationDetail
				{
					AssociationTypeId = VesselModuleAssociationType.JSA.GetKeyValue(),
					RelatedId = jsa.JsaId,
					RelatedTo = VesselModuleAssociationTable.JSA_JobDetail.GetKeyValue(),
					SourceName = VesselModuleAssociationTable.VESMOC_TaskBreakDown.GetKeyValue(),
					VesId = _vesselId,
					SourceId = MtdId,
					VmaId = jsa.VmaId,
					IsDeleted = jsa.IsDeleted
				}).ToList());
			}

			if (_defectList != null && _defectList.Any(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted))
			{
				taskLinkingDetails.AddRange(_defectList.Where(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted).Select(defect => new VesModuleAssociationDetail
				{
					AssociationTypeId = VesselModuleAssociationType.DEFECT.GetKeyValue(),
					RelatedId = defect.DefectId,
					RelatedTo = VesselModuleAssociationTable.DefectWorkOrder.GetKeyValue(),
					SourceName = VesselModuleAssociationTable.VESMOC_TaskBreakDown.GetKeyValue(),
					VesId = _vesselId,
					SourceId = MtdId,
					VmaId = defect.VmaId,
					IsDeleted = defect.IsDeleted

				}).ToList());
			}

			// Requisition links also carry the company id and order number.
			if (_requisitionList != null && _requisitionList.Any(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted))
			{
				taskLinkingDetails.AddRange(_requisitionList.Where(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted).Select(order => new VesModuleAssociationDetail
				{
					AssociationTypeId = VesselModuleAssociationType.ORDER.GetKeyValue(),
					RelatedId = order.OrderId,
					RelatedTo = VesselModuleAssociationTable.PURCHORDER.GetKeyValue(),
					SourceName = VesselModuleAssociationTable.VESMOC_TaskBreakDown.GetKeyValue(),
					VesId = _vesselId,
					CoyId = order.CoyId,
					OrderNo = order.OrderNumber,
					SourceId = MtdId,
					VmaId = order.VmaId,
					IsDeleted = order.IsDeleted
				}).ToList());
			}

			if (_workOrderList != null && _workOrderList.Any(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted))
			{
				taskLinkingDetails.AddRange(_workOrderList.Where(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted).Select(order => new VesModuleAssociationDetail
				{
					AssociationTypeId = VesselModuleAssociationType.ORDER_WORKORDER.GetKeyValue(),
					RelatedId = order.WorkOrderId,
					RelatedTo = VesselModuleAssociationTable.PPMWorkOrder.GetKeyValue(),
					SourceName = VesselModuleAssociationTable.VESMOC_TaskBreakDown.GetKeyValue(),
					VesId = _vesselId,
					SourceId = MtdId,
					VmaId = order.VmaId,
					IsDeleted = order.IsDeleted
				}).ToList());
			}
			// ePermit links are sent only when the vessel uses ePermits, and permits that came
			// from a JSA are skipped here.
			if (_isVesselConfigEPermitChecked && _taskEPermits != null && _taskEPermits.Any(ePermit => !ePermit.IsFromJSA && (string.IsNullOrWhiteSpace(ePermit.VmaId) || ePermit.IsDeleted)))
			{
				taskLinkingDetails.AddRange(_taskEPermits.Where(ePermit => !ePermit.IsFromJSA && (string.IsNullOrWhiteSpace(ePermit.VmaId) || ePermit.IsDeleted)).Select(ePermit => new VesModuleAssociationDetail
				{
					AssociationTypeId = VesselModuleAssociationType.VESSEL_EPERMIT.GetKeyValue(),
					RelatedId = ePermit.EphId,
					RelatedTo = VesselModuleAssociationTable.VESEPermitDetails.GetKeyValue(),
					SourceName = VesselModuleAssociationTable.VESMOC_TaskBreakDown.GetKeyValue(),
					VesId = _vesselId,
					SourceId = MtdId,
					VmaId = ePermit.VmaId,
					IsDeleted = ePermit.IsDeleted
				}).ToList());
			}

			return taskLinkingDetails;
		}

		#endregion

		#region Async Methods

		/// <summary>
		/// Loads the full entity at most once: after a successful load _hasTaskDetails makes later
		/// calls return at once. The previous request's token is released before a new one is
		/// created. Cancellation is swallowed and leaves detail null, as does an empty MtdId; the
		/// current entity and collections are then kept, but bindings are still refreshed.
		/// </summary>
		public async Task GetMOCTaskBreakDownDetail()
		{
			if (_hasTaskDetails)
			{
				return;
			}

			this.AddIsBusy();

			MOCTaskBreakDownDetail detail = null;

			this.ReleaseCurrentCancelationToken();
			var token = this.CreateCurrentCancelationToken();

			try
			{
				if (!string.IsNullOrWhiteSpace(MtdId))
				{
					detail = await VMService.DataService.VesselMOCServiceCoreAPI.GetMOCTaskBreakDownDetail(MtdId, token);
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				this.RemoveIsBusy();
			}

			if (detail != null)
			{
				// Permits, checklist and attachments are rebuilt after Entity is replaced.
				Entity = detail;
				_hasTaskDetails = true;
				RefreshTaskPermits();
				RefreshCheckList();
				InitialiseAttachments();
			}

			RaisePropertyChanges();
		}

		/// <summary>
		/// Uploads the task's attachments under the create-task category, then each permit's
		/// attachments keyed by its MtpId, one after another. A cancellation stops this task's
		/// remaining uploads, but every child is still processed after the busy indicator is
		/// released. No dirty state is checked at any level.
		/// </summary>
		public async Task UploadAttachments()
		{
			this.AddIsBusy();

			try
			{
				if (Attachments != null)
				{
                    await Attachments.UploadAttachments(_vesselId, MtdId, DocumentCategory.MOC_CREATE_TASK, null);
				}

				if (_taskPermits != null && _taskPermits.Any())
				{
					foreach (var permit in _taskPermits)
					{
						await permit.UploadAttachments(permit.MtpId);
					}
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				this.RemoveIsBusy();
			}

			if (_childDetail != null && _childDetail.Any())
			{
				foreach (var child in _childDetail)
				{
					await child.UploadAttachments();
				}
			}
		}

		/// <summary>
		/// Uploads only when the attachment collection itself is flagged dirty, leaves permit
		/// attachments alone, and recurses only into children whose subtree is dirty.
		/// </summary>
		public async Task UpdateAttachments()
		{
			this.AddIsBusy();

			try
			{
				if (Attachments != null && Attachments.IsDirty)
				{
                    await Attachments.UploadAttachments(_vesselId, MtdId, DocumentCategory.MOC_CREATE_TASK, null);
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				this.RemoveIsBusy();
			}

			if (_childDetail != null && _childDetail.Any(child => child.IsTaskDirty()))
			{
				foreach (var child in _childDetail.Where(child => child.IsTaskDirty()))
				{
					await child.UpdateAttachments();
				}
			}
		}


		#endregion

		/// <summary>
		/// Compares the stored StaffTypeId with the key value of the given staff type.
		/// </summary>
		private bool IsOfType(MOCStaffType type)
		{
			return StaffTypeId == type.GetKeyValue();
		}
	}
}

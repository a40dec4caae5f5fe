/*
 * Edits a component change request that covers the name, active state and critical state, each
 * with its own approve/reject button set. Initialisation reads the name length limit, registers
 * the rules, creates the button sets from the stored statuses and then sets their enabled state.
 * The CanUpdate flags compare old and new values outside history mode. When a change is pending
 * outside vessel view, the rules demand that a decision be picked. SetSave copies the chosen
 * statuses back to the entity, and Cleanup tears down the button sets.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
	public partial class EditComponentRequestViewModel : BaseEntityWrapper<EditComponentRequest>
	{
		/// <summary>
		/// RaiseExternalChanges invokes this callback when it is set.
		/// </summary>
		public Action ExternalChanges;
		private int _componentNameMaxLength;
		private bool _isInHistoryMode;
		private ApprovedJobDetailsButtonsViewModel _componentNameApproval;
		private ApprovedJobDetailsButtonsViewModel _activeApproval;
		private ApprovedJobDetailsButtonsViewModel _criticalApproval;
		private bool _canUpdateName;
		private bool _canUpdateActive;
		private bool _canUpdateCritical;
		private void OnInitialised()
		{
			// Missing global settings give 0, which turns off the length check in the name rule.
			_componentNameMaxLength = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.ComponentNameMaxLength : 0;
			AddValidationRules();
			InitApprovalButtons();
			EnabilitiesApprovalButtons();
		}
		private void AddValidationRules()
		{
			AddPropertyValidation(() => NewComponentName, () =>
			{
				if (string.IsNullOrWhiteSpace(NewComponentName))
				{
					return "Name cannot be blank.";
				}
				else if (!string.IsNullOrWhiteSpace(NewComponentName) && _componentNameMaxLength > 0 && NewComponentName.Length > _componentNameMaxLength)
				{
					return $"The component name has a maximum character limit of {_componentNameMaxLength}.";
				}
				return string.Empty;
			});
			// Outside vessel view, a pending name change with a button set but no chosen status is
			// an error. The critical and active rules below follow the same form.
			AddPropertyValidation(() => CanUpdateName, () =>
			{
				if (!IsVesselView && CanUpdateName && ComponentNameApproval != null && string.IsNullOrWhiteSpace(ComponentNameApproval.Status))
				{
					return "Kindly choose an action: Approve or Reject.";
				}
				return string.Empty;
			});
			AddPropertyValidation(() => CanUpdateCritical, () =>
			{
				if (!IsVesselView && CanUpdateCritical && CriticalApproval != null && string.IsNullOrWhiteSpace(CriticalApproval.Status))
				{
					return "Kindly choose an action: Approve or Reject.";
				}
				return string.Empty;
			});
			AddPropertyValidation(() => CanUpdateActive, () =>
			{
				if (!IsVesselView && CanUpdateActive && ActiveApproval != null && string.IsNullOrWhiteSpace(ActiveApproval.Status))
				{
					return "Kindly choose an action: Approve or Reject.";
				}
				return string.Empty;
			});
		}
		private void InitApprovalButtons()
		{
			ComponentNameApproval = CreateRadioButtonValues(ComponentNameChangedStatus);
			ActiveApproval = CreateRadioButtonValues(IsActiveChangedStatus);
			CriticalApproval = CreateRadioButtonValues(IsCriticalChangedStatus);
		}
		/// <summary>
		/// Each button set starts with its approved and rejected state worked out from the stored
		/// status, plus a flag for when no status exists yet. All three sets share the same change
		/// handler.
		/// </summary>
		private ApprovedJobDetailsButtonsViewModel CreateRadioButtonValues(string status)
		{
			return new ApprovedJobDetailsButtonsViewModel(NavigationContext, CheckApprovedStatus(status), CheckRejectedStatus(status), string.IsNullOrWhiteSpace(status))
			{
				OnRadioButtonChanged = OnRadioButtonChanged
			};
		}
		private void RaiseExternalChanges()
		{
			if (ExternalChanges != null) ExternalChanges();
		}
		/// <summary>
		/// The flag is recomputed only when both names are non-blank. Otherwise it keeps its
		/// previous value. The comparison is case-sensitive, so "Pump" to "pump" counts as a
		/// change.
		/// </summary>
		private void CheckCanUpdateName()
		{
			if (!string.IsNullOrWhiteSpace(OldComponentName) && !string.IsNullOrWhiteSpace(NewComponentName))
			{
				_canUpdateName = !OldComponentName.Equals(NewComponentName) && !_isInHistoryMode;
				RaisePropertyChanged(() => CanUpdateName);
			}
		}
		private void CheckCanUpdateActive()
		{
			// History mode always blocks the update flag, whatever the values.
			_canUpdateActive = !OldIsActive.Equals(NewIsActive) && !_isInHistoryMode;
			RaisePropertyChanged(() => CanUpdateActive);
		}
		private void CheckCanUpdateCritical()
		{
			_canUpdateCritical = !OldIsCritical.Equals(NewIsCritical) && !_isInHistoryMode;
			RaisePropertyChanged(() => CanUpdateCritical);
		}
		/// <summary>
		/// Must run before saving so the entity carries the decisions. A missing button set writes
		/// null.
		/// </summary>
		public void SetSave()
		{
			if (Entity != null)
			{
				Entity.ComponentNameChangedStatus = ComponentNameApproval != null ? ComponentNameApproval.Status : null;
				Entity.IsActiveChangedStatus = ActiveApproval != null ? ActiveApproval.Status : null;
				Entity.IsCriticalChangedStatus = CriticalApproval != null ? CriticalApproval.Status : null;
			}
		}
		/// <summary>
		/// Runs the base cleanup first, then cleans up and drops the callback and each button set.
		/// </summary>
		public override void Cleanup()
		{
			base.Cleanup();
			if (ExternalChanges != null)
			{
				ExternalChanges = null;
			}
			if (_componentNameApproval != null)
			{
				_componentNameApproval.Cleanup();
				_componentNameApproval = null;
			}
			if (_activeApproval != null)
			{
				_activeApproval.Cleanup();
				_activeApproval = null;
			}
			if (_criticalApproval != null)
			{
				_criticalApproval.Cleanup();
				_criticalApproval = null;
			}
		}
	}
}

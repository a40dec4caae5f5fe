/*
 * Keeps the job-details tab's enabled flags and dependent field values in line with the selected
 * job type, the rounds flag, view mode and security-key permissions. A job-type change goes
 * through OnSelectedJobTypeChanged. It marks the type as certificate renewal or condition
 * monitoring and may ask the user to confirm unmapping components. It then forces dependent fields
 * to fixed values, recomputes the enablements and broadcasts the outcome over the MvvmLight
 * messenger. The confirmation callback either commits the new type and tells listeners to update
 * or remove mapped components, or restores the previous type, and then repeats the recomputation.
 * The flags _isCertificateSelected and _isCBMSelected are refreshed early in each path because the
 * enablement checks after them read those flags.
 */
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using JobType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
	public partial class JobDetailsTabViewModel : TabItemViewModel
	{
		#region Private Methods

		/// <summary>
		/// Falls back to an empty description when no template is selected, so text from a previous
		/// template does not stay on screen.
		/// </summary>
		private void GetSelectedGuidelineDescription()
		{
			GuidelineDescription = SelectedGuidelineTemplate != null ? SelectedGuidelineTemplate.LongDescription : string.Empty;
		}

		/// <summary>
		/// Saved interval values (non-null PjvId) are only flagged IsDeleted, while unsaved ones
		/// are removed from the collection.
		/// </summary>
		private void ClearAndSetJobIntervalValues()
		{
			//Delete all saved interval values
			if (SharedObject.Entity.JobIntervalValue.Any())
			{
				SharedObject.Entity.JobIntervalValue.Where(y => y.PjvId != null).ToList().ForEach(x => x.IsDeleted = true);
			}
			//Delete all unsaved interval values
			var unsavedJobIntervalValues = SharedObject.Entity.JobIntervalValue.Where(x => x.PjvId == null);
			if (unsavedJobIntervalValues != null && unsavedJobIntervalValues.Any())
			{
				// ToList takes a snapshot first, because removing items while enumerating a live
				// Where over the same collection would break the enumerator.
				foreach (var jobIntervalValue in unsavedJobIntervalValues.ToList())
				{
					SharedObject.Entity.JobIntervalValue.Remove(jobIntervalValue);
				}
			}
		}

		/// <summary>
		/// The certificate flag and interval types are set first because ShouldUnmapAllComponents
		/// and the enablement methods below depend on them. When confirmation is needed, the field
		/// resets happen in OnUnmapComponentDialogClosed instead of here, but the recomputation
		/// below still runs once Confirm returns.
		/// </summary>
		private void OnSelectedJobTypeChanged()
		{
			SetCertificateSelection();
			SetIntervalTypes();

			if (ShouldUnmapAllComponents())
			{
				var parameters = GetUnmapComponentsDialogue();
				VMService.DialogService.Confirm(parameters);
			}
			else
			{
				if(_isCertificateSelected)
				{
					// During the initial certificate load the stored rounds flag is kept.
					// _onInitialCertificateLoad is cleared after this pass, so only the first pass
					// is exempt.
					if(!_onInitialCertificateLoad)
					{
						SharedObject.IsRoundsJob = false;
					}

					SetCbtId();
					SetFieldsToNo();
					SetIntervalTypeToCalendar();
					SetScheduleTypeToCompletionDate();
				} else
				{
					SetCbtId();
				}
			}

			if(!_onInitialCertificateLoad)
			{
				var previousJobType = PreviousJobType?.Identifier;
				var currentJobType = SelectedJobType?.Identifier;

				// Sends a message only when the type crosses the certificate-renewal boundary. For
				// example, calendar to certificate renewal sends true, certificate renewal to
				// calendar sends false, and calendar to CBM sends nothing.
				if(previousJobType == EnumsHelper.GetKeyValue(JobType.CertificateRenewalJob) && currentJobType != EnumsHelper.GetKeyValue(JobType.CertificateRenewalJob)
					|| previousJobType != EnumsHelper.GetKeyValue(JobType.CertificateRenewalJob) && currentJobType == EnumsHelper.GetKeyValue(JobType.CertificateRenewalJob))
				{
					Messenger.Default.Send(_isCertificateSelected, "CertificateJobChangedToken");
				}

			}
			_onInitialCertificateLoad = false;

			CheckIsJsaRequired();
			SetScheduleTypeEnability();
			SetRadioButtonsEnability();
			SetRoundsJobValue();
			SetRoundsEnability();
			SetIndicationTypeId();
			SetJobTypeName();
			SetCertificationRequiredEnability();
			SetToolsJigsRequiredEnability();
			Messenger.Default.Send(IsCBMSelected, "ConditionBasedMonitoringJob");
		}

		/// <summary>
		/// Tools/jigs is selectable only when rounds jobs are selectable and this job is not a
		/// rounds job. In edit mode a locked answer is forced to No; in view mode the stored value
		/// is left alone.
		/// </summary>
		private void SetToolsJigsRequiredEnability()
		{
			CanSelectToolsRequired = _canSelectRoundsJob && !SharedObject.IsRoundsJob;

			if(!IsInViewMode && !CanSelectToolsRequired)
			{
				SharedObject.IsToolsJigsRequiredYes = false;
			}
		}
		/// <summary>
		/// Follows the same rule as tools/jigs: a locked answer is forced to No, but only outside
		/// view mode.
		/// </summary>
		private void SetCertificationRequiredEnability()
		{
			CanSelectCertificationRequired = _canSelectRoundsJob && !SharedObject.IsRoundsJob;

			if (!IsInViewMode && !CanSelectCertificationRequired)
			{
				SharedObject.IsCertificationRequiredYes = false;
			}
		}
		private void CheckIsJsaRequired()
		{
			// Certificate and CBM jobs force JSA to No. No job type sets it back to Yes here.
			if (_isCertificateSelected || _isCBMSelected)
			{
				SetJsaRequiredToNo();
			}
		}

		private void SetRoundsJobValue()
		{
			if (!_onInitialCertificateLoad && _isCertificateSelected || _isCBMSelected)
			{
				SharedObject.IsRoundsJob = false;
			}
		}

		private void SetCertificateSelection()
		{
			// A null job type counts as not certificate. The result is mirrored into SharedObject
			// so code holding SharedObject sees the same value.
			_isCertificateSelected = SelectedJobType != null && SelectedJobType.Identifier == EnumsHelper.GetKeyValue(JobType.CertificateRenewalJob);
			SharedObject.IsCertificatesSelected = _isCertificateSelected;
		}

        private void SetIndicationTypeId()
        {
            SharedObject.Entity.IndicationtypeId = GetIndicationTypeId();
        }

        /// <summary>
        /// Checks run in priority order: rounds, then certificate, then operating-hours interval,
        /// then vibration or thermographic CBM. For example, a certificate job with an
        /// operating-hours interval gets Renewal. Returning null clears the indication type.
        /// </summary>
        private string GetIndicationTypeId()
        {
            if (SharedObject.IsRoundsJob)
            {
                return EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
            }

            if (_isCertificateSelected)
            {
                return EnumsHelper.GetKeyValue(WorkOrderIndicationType.Renewal);
            }

            if (SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.OperatingHoursBased))
            {
                return EnumsHelper.GetKeyValue(WorkOrderIndicationType.Running_Hours);
            }

            if (SharedObject.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis)
                || SharedObject.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
            {
                return EnumsHelper.GetKeyValue(WorkOrderIndicationType.Condition_Monitoring);
            }

            return null;

        }

		/// <summary>
		/// Confirmation is needed when moving into or out of calendar-based while a component is
		/// mapped. It is also needed when moving to certificate renewal from any other type except
		/// calendar, if the mapped components are not all calendar-based. For example, CBM to
		/// certificate renewal with mixed mapped components returns true.
		/// </summary>
		private bool ShouldUnmapAllComponents()
		{
			var previousJobType = PreviousJobType?.Identifier;
			var currentJobType = SelectedJobType?.Identifier;

			var calendarBased = EnumsHelper.GetKeyValue(JobType.CalenderBased);
			var certificateRenewalJob = EnumsHelper.GetKeyValue(JobType.CertificateRenewalJob);

			if(previousJobType == calendarBased && currentJobType != calendarBased
			   || previousJobType != calendarBased && currentJobType == calendarBased)
			{
				return SharedObject.IsComponentMapped;
			}

			else if(previousJobType != certificateRenewalJob && previousJobType != calendarBased && currentJobType == certificateRenewalJob )
			{
				return SharedObject.IsComponentMapped && !SharedObject.IsAllComponentsCalendarBased;
			}

			return false;

		}

		/// <summary>
		/// Clears any stored condition-monitoring test id once the job is not CBM, so
		/// GetIndicationTypeId cannot report condition monitoring for another job type.
		/// </summary>
		private void SetCbtId()
		{
			IsCBMSelected = SelectedJobType != null && SelectedJobType.Identifier == EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType.ConditionMonitoringTask);
			if (!IsCBMSelected && !string.IsNullOrWhiteSpace(SharedObject.CbtId))
			{
				SharedObject.CbtId = null;
			}
		}

		private void SetRoundsEnability()
		{
			// Rounds can be chosen only in edit mode and only for jobs that are neither CBM nor
			// certificate renewal.
			CanSelectRoundsJob = !_isInViewMode && !_isCBMSelected && !_isCertificateSelected ;
		}

		private DialogParameters GetUnmapComponentsDialogue()
		{
			return new DialogParameters
			{
				Content = "All data for mapped components will be removed and will be required to be updated on the  Schedule Task level. Would you like to continue with Job type change?",
				CancelButtonContent = "No",
				OkButtonContent = "Yes",
				Closed = OnUnmapComponentDialogClosed
			};

		}

		/// <summary>
		/// A null result, as from a dismissed dialog, fails the Equals check and is handled like
		/// No. On Yes, SelectedJobType becomes PreviousJobType so the next change is compared
		/// against it.
		/// </summary>
		private void OnUnmapComponentDialogClosed(bool? isYes)
		{
			if(Equals(isYes, true))
			{
				PreviousJobType = SelectedJobType;

				SetCbtId();
				SharedObject.IsCertificatesSelected = _isCertificateSelected;

				if(_isCertificateSelected || _isCBMSelected)
				{
					SharedObject.IsRoundsJob = !_isCertificateSelected && !_isCBMSelected;
				}

				if(_isCertificateSelected)
				{
					SetFieldsToNo();
					SetIntervalTypeToCalendar();
					SetScheduleTypeToCompletionDate();
				}

				// Listeners are told to update the mappings when every mapped component is
				// calendar-based or the job is CBM; otherwise they are told to remove them.
				if(SharedObject.IsComponentMapped)
				{
					Messenger.Default.Send(true,
						SharedObject.IsAllComponentsCalendarBased || IsCBMSelected
							? "UpdateAllComponentsToken"
							: "RemoveAllComponentsToken");
				}
			}

			else
			{
				// Writes the backing field and raises the change manually so the bound selector
				// shows the restored type.
				_selectedJobType = PreviousJobType;
				RaisePropertyChanged(() => SelectedJobType);
			}

			// Recomputed in both branches, because after No the certificate flag must match the
			// restored type.
			SetCertificateSelection();
			CheckIsJsaRequired();
			SetScheduleTypeEnability();
			SetRadioButtonsEnability();
			SetRoundsEnability();
			SetIndicationTypeId();
			SetJobTypeName();
			SetCertificationRequiredEnability();
			SetToolsJigsRequiredEnability();

			Messenger.Default.Send(IsCBMSelected, "ConditionBasedMonitoringJob");
			// Unlike OnSelectedJobTypeChanged, this path sends the certificate message every time.
			Messenger.Default.Send(_isCertificateSelected, "CertificateJobChangedToken");
		}

		private void SetJobTypeName()
		{
			SharedObject.JobTypeName = _selectedJobType?.LongDescription;
			// The sub-type name is null when no CBM test is selected.
			SharedObject.JobSubTypeName = SelectedCbmTest?.TaskName;
		}

		private void OnIsCBMSelectedChanged()
		{
			// Leaving CBM clears the selected test and its validation rule so that rule stops
			// applying. The ContainsKey check avoids removing a rule that was never added.
			if(!_isCBMSelected)
			{
				var cbmTestPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCbmTest);
				_selectedCbmTest = null;
				RaisePropertyChanged(() => SelectedCbmTest);

				if (ValidationRules.ContainsKey(cbmTestPropertyName))
				{
					RemovePropertyValidation(() => SelectedCbmTest);
				}
			}

			SetAdditionalParameterEnabilities();
		}

		private void UpdateRoundsJobValues()
		{
			SharedObject.SetRoundsJobToNo();

			SetRadioButtonsEnability();
			SetScheduleTypeEnability();
		}

		/// <summary>
		/// IsInViewMode is set first because each recomputation below reads it. The interval
		/// dropdowns are set last because they depend on CanUpdateInvervalValues, which
		/// EnableControlsWithPermissions sets.
		/// </summary>
		public void SetEditMode()
		{
			IsInViewMode = false;
			SetRoundsEnability();
			SetCertificationRequiredEnability();
			SetToolsJigsRequiredEnability();

			Attachments.Refresh();
			SetCBMDropdownEnabilities();
			EnableControlsWithPermissions();
			RaiseToolbarExecuteChanges();
			SetControlEnabilities();

			IsCounterDropDownEnable = CanUpdateInvervalValues && !_isInViewMode;

			IsCalendarDropDownEnable = CanUpdateInvervalValues && !_isInViewMode;

		}

		private void RaiseToolbarExecuteChanges()
		{
			if (ChangeSystemAreaCommand != null)
			{
				ChangeSystemAreaCommand.RaiseCanExecuteChanged();
			}

			if (CopyDescriptionCommand != null)
			{
				CopyDescriptionCommand.RaiseCanExecuteChanged();
			}
		}

		private void EnableControlsWithPermissions()
		{
			// Criticality is editable with the permission, or for any job whose PjbId is blank.
			IsCriticalityEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
				"719A31A4-B539-4C48-8D7C-3496CC12BB42").Permission ||
			(SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PjbId));

			CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
			"F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission;

			SetRadioButtonsEnability();
			SetScheduleTypeEnability();
		}

		/// <summary>
		/// The first matching interval mode decides the result, and each failing check shows its
		/// own warning. Calendar-vs-single-counter runs both checks separately, so both warnings
		/// can appear. It returns true when no interval mode applies.
		/// </summary>
		public bool CanSelectComponentMappingTab()
		{
			if (IsCounterBased)
			{
				return IsCounterSelected();
			}

			if (IsCalendarBased)
			{
				return IsCalendarSelected();
			}

			if (IsCalendarVsSingleCounter)
			{
				var counterSelected = IsCounterSelected();
				return IsCalendarSelected() && counterSelected;
			}

			return true;
		}


		private bool IsCounterSelected()
		{
			if (SelectedCounter == null)
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, "Select counter type.");
				return false;
			}

			return true;
		}

		private bool IsCalendarSelected()
		{
			if (SelectedCalendar == null)
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, "Select calender type.");
				return false;
			}

			return true;
		}

		private void OnIsJsaRequiredChanged()
		{
			if (SharedObject == null) { return; }
			// The permit question is enabled only in edit mode. Any JSA answer other than true
			// keeps it disabled.
			IsPermitRequiredEnabled = !_isInViewMode && SharedObject.IsJsaRequired == true;
		}

		private void OnIsPermitRequiredChanged()
		{
			// Visibility is updated and stale selections are cleared before SetSelectedPermits
			// runs.
			SetRecommendPermitsVisibility();
			UnselectPermits();
			SetSelectedPermits();
		}

		private void UnselectPermits()
		{
			// Permits are unselected only when the permit answer is No and at least one permit is
			// still selected.
			if (_sharedObject != null && !_sharedObject.IsJsaPermitYes && _permitTypeList != null && _permitTypeList.Any(permit => permit.IsSelected))
			{
				_permitTypeList.ToList().ForEach(permit => permit.UnselectSymptom());
			}
		}

		private void SetRecommendPermitsVisibility()
		{
			IsRecommendedPermitsVisible = _sharedObject != null && _sharedObject.IsJsaPermitYes;
		}

		private void OnIsRoundsChanged()
		{
			if (SharedObject == null) { return; }

			// A rounds job forces approvals, HSE, JSA, certification and tools to No, the interval
			// to calendar and the schedule to completion date. Turning rounds off re-enables
			// certification and tools but does not restore earlier values.
			if (SharedObject.IsRoundsJob)
			{
				SetFieldsToNo();
				SetJsaRequiredToNo();
				SetIntervalTypeToCalendar();
				SetScheduleTypeToCompletionDate();
				CanSelectCertificationRequired = false;
				CanSelectToolsRequired = false;
				SharedObject.IsCertificationRequiredYes = false;
				SharedObject.ToolsAndJigsRequired = false;
			}
			else
			{
				CanSelectCertificationRequired = true;
				CanSelectToolsRequired = true;
			}

			SetScheduleTypeEnability();
			SetRadioButtonsEnability();
			SetAdditionalParameterEnabilities();
		}

		private void SetScheduleTypeEnability()
		{
			// Schedule basis is editable only with the permission, in edit mode, and for jobs that
			// are neither certificate nor rounds. Interval-type enablement is recomputed
			// afterwards since it shares the rounds and view-mode inputs.
			IsScheduleTaskBasedOnEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6559AA8A-8192-465A-AC1C-91E194761273").Permission &&
																	!_isInViewMode && !_isCertificateSelected && !SharedObject.IsRoundsJob;

			SetIntervalTypeEnablity();
		}

		private void SetScheduleTypeToCompletionDate()
		{
			// Selects the completion-date entry and locks the selector so the value cannot be
			// changed.
			ScheduleBasedOnIdentifier = ScheduleList.Where(schedule => schedule.AttributeId == EnumsHelper.GetKeyValue(JobScheduleBasedOn.CompletionDate)).FirstOrDefault().AttributeId;
			IsScheduleTaskBasedOnEnabled = false;

		}

		private void SetIntervalTypeToCalendar()
		{
			SelectedJobIntervalType =
			JobIntervalTypeList.FirstOrDefault(interval => interval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarTimeBased));
			SetIntervalTypeEnablity();
		}

		private void SetFieldsToNo()
		{
			if (_sharedObject != null)
			{
				SharedObject.IsHeadofDepartmentYes = false;
				SharedObject.IsOfficeApprovalRequiredYes = false;
				SharedObject.IsHseAssessmentYes = false;
			}
		}

		private void SetJsaRequiredToNo()
		{
			if (_sharedObject != null)
			{
				_sharedObject.IsJsaRequiredYes = false;
			}
		}

		
		private void SetRadioButtonsEnability()
		{
            // Vessel and office approvers are locked for certificate and rounds jobs, HSE only for
            // certificate jobs. Control of work depends only on permission and view mode; its
            // backing field is set directly, so the change is raised by hand.
            IsVesselApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FED63376-8B68-4304-A2A6-969F0EA386D8").Permission && !_isInViewMode
                                      && !_isCertificateSelected && !SharedObject.IsRoundsJob;

            IsOfficeApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2895E150-1D02-40EF-83E2-D4032234552E").Permission && !_isInViewMode
                                      && !_isCertificateSelected && !SharedObject.IsRoundsJob;

            IsHSEAssesmentEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "023BB7C7-AFE6-48E2-88EC-5E75BC56587C").Permission
                                      && !_isInViewMode && !_isCertificateSelected;

			_isGoThroughControlOfWorkEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D5C85C5B-1327-42E6-9DC6-9EA621233280").Permission
                                      && !_isInViewMode;
			RaisePropertyChanged(() => IsGoThroughControlOfWorkEnabled);
			SetJsaEnabilities();
		}

		private void OnCalendarFromValueChanged()
		{
			// Up to two calendar entries are updated: the first unsaved one and the first saved
			// one. A null From value leaves both unchanged.
			var activeFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !x.IsDeleted && string.IsNullOrWhiteSpace(x.PjvId));
			if (activeFrom != null)
			{
				if (CalendarFromValue != null)
				{
					activeFrom.IntervalValue = CalendarFromValue;
				}
			}

			var deactiveFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !x.IsDeleted && !string.IsNullOrWhiteSpace(x.PjvId));
			if (deactiveFrom != null)
			{
				if (CalendarFromValue != null)
				{
					deactiveFrom.IntervalValue = CalendarFromValue;
				}
			}

			AddIsDirty();
			RaiseValueChanged();
		}

		private void OnCalendarToValueChanged()
		{
			// Unlike the From handler, a null To value is copied as well.
			var activeFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !x.IsDeleted && string.IsNullOrWhiteSpace(x.PjvId));
			if (activeFrom != null)
			{
				activeFrom.ToIntervalValue = CalendarToValue;
			}

			var deactiveFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !x.IsDeleted && !string.IsNullOrWhiteSpace(x.PjvId));
			if (deactiveFrom != null)
			{
				deactiveFrom.ToIntervalValue = CalendarToValue;
			}

			AddIsDirty();
			RaiseValueChanged();
		}

		private void SetIntervalTypeEnablity()
		{
            IsIntervalTypeEnable = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0").Permission &&
                                !SharedObject.IsRoundsJob && !_isAnyComponentsMapped && !_isInViewMode ;

            // With no interval type chosen, the selector is always enabled so one can be picked.
            // This overrides the permission, rounds, mapping and view-mode checks above.
            if(SelectedJobIntervalType == null)
            {
                IsIntervalTypeEnable = true;
            }
        }

        #endregion //END of Private Methods
    }

}

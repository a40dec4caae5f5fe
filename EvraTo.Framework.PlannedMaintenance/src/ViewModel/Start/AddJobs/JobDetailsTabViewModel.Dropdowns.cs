/*
 * Sets up the job details tab of the add-jobs screen: permission-based enablement, validation
 * rules, messenger handlers and the dropdown lists. OnInitialised works out edit mode first and
 * then runs the setup steps that read it. GetDropdownValues loads job types and the
 * attribute-based lookups side by side under one cancellation token, fills the list properties and
 * then builds and refreshes the attachment collection. Changes to attachments, item properties and
 * the CBM test selection all end in RaiseValueChanged; a CBM test change is also broadcast on the
 * "ConditionBasedMonitoringJob" token.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
	public partial class JobDetailsTabViewModel : TabItemViewModel
	{
		#region Private Methods

		private void RemoveValidationForMultipleCounters()
		{
			// Each counter rule is removed only if it exists, so the call is harmless when rules
			// were never added; the three notifications at the end make bound controls re-query
			// validation and drop any error they still show.
			var runningHoursPath = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursValue);
			if (ValidationRules.ContainsKey(runningHoursPath))
			{
				ValidationRules.Remove(runningHoursPath);
			}

			var revolutionPath = PropertyName<JobDetailsTabViewModel>(x => x.RevolutionValue);
			if (ValidationRules.ContainsKey(revolutionPath))
			{
				ValidationRules.Remove(revolutionPath);
			}

			var eventsValuePath = PropertyName<JobDetailsTabViewModel>(x => x.EventsValue);
			if (ValidationRules.ContainsKey(eventsValuePath))
			{
				ValidationRules.Remove(eventsValuePath);
			}

			RaisePropertyChanged(() => RunningHoursValue);
			RaisePropertyChanged(() => RevolutionValue);
			RaisePropertyChanged(() => EventsValue);
		}

		/// <summary>
		/// Rules are added only when none is registered under the property path, so repeated calls
		/// add no duplicates. A null Calendar is an error only for a calendar-driven job; otherwise
		/// null &lt;= 0 is false in C#, so null falls through to GetMaxValidationForCalendar. A
		/// value of 0 gives "should be greater than zero", and a positive value goes to the maximum
		/// check.
		/// </summary>
		private void CreateValidationsForCalendar()
		{
			var jobCalendarPath = PropertyName<JobDetailsTabViewModel>(x => x.Calendar);
			if (!ValidationRules.ContainsKey(jobCalendarPath))
				AddPropertyValidation(() => Calendar, () =>
				{
					return (IsCalendarVsSingleCounter || IsCalendarBased) && Calendar == null ?
											"Calendar value cannot be blank."
											: Calendar <= 0 ? "Calendar value should be greater than zero." : GetMaxValidationForCalendar();
				}
				);

			// The calendar type is required only for calendar-driven jobs; any other job returns
			// an empty string, meaning no error.
			var intervalTypePath = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCalendar);
			if (!ValidationRules.ContainsKey(intervalTypePath))
				AddPropertyValidation(() => SelectedCalendar, () => (IsCalendarVsSingleCounter || IsCalendarBased) && SelectedCalendar == null ? "Calendar type cannot be blank." : string.Empty);
		}

		private void OnInitialised()
		{

			// Edit mode means an existing job (non-blank PjbId) that is not being copied, so a
			// copy is treated as a new job.
			IsInEdit = !_createCopy && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId);

			SetControlEnabilities();

			RegisterMessengers();

			CreateValidations();

			SetStandardDescription();

			SetDropDownEnabilities();
		}

		/// <summary>
		/// Register messengers for JobDetailsTab
		/// </summary>
		private void RegisterMessengers()
		{
			// The first two registrations are keyed by this tab's ID, so messages sent for other
			// tabs are not received; the two string registrations differ only by their token.
			Messenger.Default.Register<string>(this, ID, SetCategoryId); // Register for category id

			Messenger.Default.Register<JobDescriptionResponseViewModel>(this, ID, SetCopiedStandardDescription); //Register for Copy Job Description From another job

			Messenger.Default.Register<string>(this, Constant.CopyDecriptionToken, SetJobType);

			Messenger.Default.Register<bool>(this, "CheckIntervalTypes", CheckIntervalTypes);
		}

		/// <summary>
		/// Set the Control Enabilities
		/// </summary>
		private void SetControlEnabilities()
		{

			// Every flag needs both the security key's permission and IsInEditMode, so outside
			// edit mode all of these controls stay disabled whatever the permission.
			IsIntervalTypeEnable = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0").Permission && IsInEditMode;
			IsCriticalityEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "719A31A4-B539-4C48-8D7C-3496CC12BB42").Permission && IsInEditMode;
			IsHSEAssesmentEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "023BB7C7-AFE6-48E2-88EC-5E75BC56587C").Permission && IsInEditMode;
			IsVesselApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FED63376-8B68-4304-A2A6-969F0EA386D8").Permission && IsInEditMode;
			IsOfficeApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2895E150-1D02-40EF-83E2-D4032234552E").Permission && IsInEditMode;
			CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission && IsInEditMode;
			IsScheduleTaskBasedOnEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6559AA8A-8192-465A-AC1C-91E194761273").Permission && IsInEditMode;
		}

		private void DocumentCollectionChanged()
		{
			// Selects the first attachment not marked deleted, or null when there is none, then
			// marks the tab as changed.
			Items.SelectedItem = Items.FirstOrDefault(x => !x.IsDeleted);

			RaiseValueChanged();
		}

		private void OnSelectedCbmTestChanged(CBMTask previousCBMTest)
		{
			// The confirmation is shown only for a new, non-copied job whose components are
			// mapped, and only while _isConfirmationAsked is false.
			if (SharedObject.IsComponentMapped && !_isConfirmationAsked && !IsInEdit && !_createCopy)
			{
				DialogParameters parameters = new DialogParameters
				{
					Content = "All data for mapped components will be removed and will be required to be updated on the  Schedule Task level. Would you like to continue with Job type change?",
					CancelButtonContent = "No",
					OkButtonContent = "Yes",
					Closed = Value =>
					{
						if (Value == true)
						{
							SharedObject.JobSubTypeName = SelectedCbmTest?.TaskName;
							if (SelectedCbmTest != null)
							{
								ConditionBasedMonitoringParameters? cBMTest = null;
								// Finds the enum member whose key value equals the task's CbtId;
								// when none matches, cBMTest stays null and null is broadcast.
								foreach (ConditionBasedMonitoringParameters value in Enum.GetValues(typeof(ConditionBasedMonitoringParameters)))
								{
									if (value.GetKeyValue() == SelectedCbmTest.CbtId)
									{
										cBMTest = value;
										break;
									}
								}
								Messenger.Default.Send(cBMTest, "ConditionBasedMonitoringJob");
								SetStandardDescriptionBasedOnCBM();
							}
							else
							{
								StandardDescription = "";
								SelectedGuidelineTemplate = null;
								Messenger.Default.Send((ConditionBasedMonitoringParameters?)null, "ConditionBasedMonitoringJob");
							}
							// Interval types are re-checked only after the user accepts the
							// change.
							CheckIntervalTypes(true);
						}
						else
						{
							// Restores the earlier test through the backing field, then raises the
							// notification so the view shows the previous selection again.
							_selectedCbmTest = previousCBMTest; // Revert Changes
							RaisePropertyChanged(() => SelectedCbmTest);
							SharedObject.JobSubTypeName = _selectedCbmTest?.TaskName;
						}
					}
				};

				VMService.DialogService.Confirm(parameters);
			}
			else
			{
				// Without a confirmation the same steps run directly, except that interval types
				// are not re-checked.
				SharedObject.JobSubTypeName = SelectedCbmTest?.TaskName;
				if (SelectedCbmTest != null)
				{
					ConditionBasedMonitoringParameters? cBMTest = null;
					foreach (ConditionBasedMonitoringParameters value in Enum.GetValues(typeof(ConditionBasedMonitoringParameters)))
					{
						if (value.GetKeyValue() == SelectedCbmTest.CbtId)
						{
							cBMTest = value;
							break;
						}
					}
					Messenger.Default.Send(cBMTest, "ConditionBasedMonitoringJob");
					SetStandardDescriptionBasedOnCBM();
				}
				else
				{
					StandardDescription = "";
					SelectedGuidelineTemplate = null;
					Messenger.Default.Send((ConditionBasedMonitoringParameters?)null, "ConditionBasedMonitoringJob");
				}
			}
		}

		public bool CheckRequiredFieldsfilled()
		{
			return false;
		}

		/// <summary>
		/// Item property changed event handler. Needed to update dirty flag.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventArgs"></param>
		private void Item_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
		{
			RaiseValueChanged();
		}

		private void SetStandardDescriptionBasedOnCBM()
		{
			if (SelectedCbmTest != null)
			{
				if (GuidelineTemplateList != null && GuidelineTemplateList.Any())
				{
					// The template is the one whose Identifier equals the test's TemplateId, or
					// null if none matches; an empty or null list leaves the current template
					// unchanged.
					SelectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == SelectedCbmTest.TemplateId).FirstOrDefault();
				}
				// Writes the backing field and raises the notification by hand rather than going
				// through the StandardDescription setter.
				_standardDescription = SelectedCbmTest.TaskDescription;
				RaisePropertyChanged(() => StandardDescription);
			}

		}

		/// <summary>
		/// Initializes and sets the Category Id and System AreaId.
		/// </summary>
		/// <param name="categoryId"></param>
		private void SetCategoryId(string categoryId)
		{
			// The category id is kept both on the shared job and as the selected system area.
			SharedObject.PgrId = categoryId;
			_selectedSystemAreaId = categoryId;
		}

		/// <summary>
		/// Fetches the dropdown values on opening AddJobs screen
		/// </summary>
		/// <returns></returns>
		private async Task GetDropdownValues()
		{
			AddIsBusy();

			// The previous token is released before a new one is taken, and both loaders below get
			// the same token.
			ReleaseCurrentCancelationToken();

			var token = GetCurrentCancellationToken();

			// The CBM test list is rebuilt from every enum value on each call.
			CBMTestList = new SpecialisedObservableCollection<ConditionBasedMonitoringParameters>();
			CBMTestList.AddRange(EnumsHelper.GetValues<ConditionBasedMonitoringParameters>());

			var tasks = new[]
			{
				GetJobTypes(token),
				GetJobDropDownsBasedOnAttributes(token)
			};

			// Both loads finish before attachments are set up, so job details and dropdowns are in
			// place first. A failed load releases the busy count before the error goes on.
			try
			{
				await Task.WhenAll(tasks);
			}
			catch (Exception)
			{
				RemoveIsBusy();
				throw;
			}
			// The attachment collection is created only once; later calls reuse it and only update
			// its parameters.
			if (Items == null)
			{
				Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
				{
					DocumentSubModule = SubModule.JobComponent,
					Category = DocumentCategory.JobImage,
					EtxId = "GLAS00000084"
				});
			}
			if (Items != null && Items.Parameters != null)
			{
				Items.Parameters.VesselId = _vesselId;
				// SourceId is the job's PjbId, so a new job has no source id.
				Items.Parameters.SourceId = SharedObject?.PjbId;
			}
			Items.Refresh();
			Items.OnRefreshComplete += OnRefreshComplete;

			RemoveIsBusy();
		}

		private void OnRefreshComplete()
		{
			// Change handlers are attached only while OnDocumentCollectionChanged has no
			// subscribers.
			if (Items != null && Items.OnDocumentCollectionChanged == null)
			{
				Items.OnPropertyValuesChanged += RaiseValueChanged;
				Items.CollectionChanged += Items_CollectionChanged;
			}
		}
		private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
		{
			RaiseValueChanged();
		}

		private void RaiseCollectionChanged()
		{
			RaiseValueChanged();
		}

		/// <summary>
		/// Get IntervalType DropDown Values
		/// </summary>
		/// <returns></returns>
		private async Task GetJobDropDownsBasedOnAttributes(CancellationToken token)
		{
			// Lists that are checked below start empty or null, so a cancelled load leaves the
			// matching property untouched.
			List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
			List<Lookup> counterBasedList = new List<Lookup>();
			List<Lookup> calenderBasedList = new List<Lookup>();
			List<Lookup> guidelineList = null;
			List<CBMTask> cbmTypeList = null;
			List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();

			lookupCodes.Add(JobAttributeEnum.Schedule);
			lookupCodes.Add(JobAttributeEnum.IntervalType);
			try
			{
				// The five requests run one after another. If any is cancelled, the remaining ones
				// are skipped and only what was already fetched is applied; any other exception
				// goes up to GetDropdownValues.
				counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
				calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
				jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
				guidelineList = await VMService.DataService.VesselServiceCoreAPI.GetJobDescriptionGuideline(token);
				cbmTypeList = await VMService.DataService.VesselServiceCoreAPI.GetCBMTasks(token);
			}
			catch (OperationCanceledException) { }
			if (cbmTypeList != null)
			{
				// Five CBM task ids are taken out before the list is exposed.
				cbmTypeList.RemoveAll(x => x.CbtId == ConditionBasedMonitoringParameters.EngineJackingTest.GetKeyValue() ||
											 x.CbtId == ConditionBasedMonitoringParameters.FormLessProperBalancing.GetKeyValue() ||
												x.CbtId == ConditionBasedMonitoringParameters.ValveTimingAdjustment.GetKeyValue() ||
												x.CbtId == ConditionBasedMonitoringParameters.AVFAutoTrim.GetKeyValue() ||
															   x.CbtId == ConditionBasedMonitoringParameters.ARFVibrationTest.GetKeyValue());
				CbmTaskTypeList = new SpecialisedObservableCollection<CBMTask>(cbmTypeList);
			}
			if (calenderBasedList != null && calenderBasedList.Any())
			{
				CalendarBasedList = new List<Lookup>(calenderBasedList);
			}
			if (counterBasedList != null && counterBasedList.Any())
			{
				CounterBasedList = new List<Lookup>(counterBasedList);
			}
			if (jobAttributeList != null && jobAttributeList.Any())
			{
				// Attribute lookups are split by LookupCode, and interval types are ordered by
				// SortOrder.
				ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.Schedule.GetKeyValue())).ToList());
				JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.IntervalType.GetKeyValue())).OrderBy(x => x.SortOrder).ToList());
			}
			if (guidelineList != null && guidelineList.Any())
			{
				GuidelineTemplateList = new SpecialisedObservableCollection<Lookup>(guidelineList);
			}
			// Job details are filled only after the lookups are in place, and only when the shared
			// job has a PjbId, which is also true for a copy.
			if ((SharedObject != null) && !string.IsNullOrWhiteSpace(SharedObject.PjbId))
			{
				SetJobDetails();
			}
		}

		/// <summary>
		/// Get Job types.
		/// </summary>
		/// <returns></returns>
		private async Task GetJobTypes(CancellationToken token)
		{
			List<Lookup> jobTypeList = new List<Lookup>();
			try
			{
				// All maintenance types are requested; an empty or cancelled result leaves
				// JobTypeList as it was.
				jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.All, token);
			}
			catch (OperationCanceledException) { }

			if (jobTypeList != null && jobTypeList.Any())
			{
				JobTypeList = new SpecialisedObservableCollection<Lookup>(jobTypeList);
			}
		}

		#endregion

	}
}

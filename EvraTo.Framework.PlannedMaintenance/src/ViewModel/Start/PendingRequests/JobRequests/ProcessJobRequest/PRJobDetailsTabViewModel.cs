/*
 * Backs the job details tab used while processing a pending job request. It wraps the request's
 * edit data in an EditWorkOrderRequestViewModel, loads the job type and interval drop-down lists
 * from the vessel service, passes them to that model, and decides which fields can be edited. The
 * constructor calls OnInitialised, which builds JobDetails at once and then starts GetDetailsAsync
 * without awaiting it, so the lists and enabled flags arrive after construction returns. Changes
 * reported by JobDetails or by the shared PMSRequestViewModel go through MakeTabDirty, which marks
 * the tab dirty and forwards to ExternalChanges. SetSave copies the edited entity back into the
 * shared request, and Cleanup tears down both child objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using JobType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType;
using VesselJobType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
 
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests.ProcessJobRequest
{
	public class PRJobDetailsTabViewModel : TabItemViewModel
	{
		#region Public Properties

		/// <summary>
		/// Callback to the owner, raised by RaiseExternalChanges after this tab marks itself dirty;
		/// it is cleared in Cleanup.
		/// </summary>
		public Action ExternalChanges;

		/// <summary>
		/// Starts false, unlike most of the enabled flags below, which start true until
		/// CheckHistoryAndViewModeEnabilities recomputes them.
		/// </summary>
		private bool _canSelectComponents;

		public bool CanSelectComponents
		{
			get { return _canSelectComponents; }
			set { Set(() => CanSelectComponents, ref _canSelectComponents, value); }
		}


		private bool _isSubIntervalsEnabled = true;
			
		public bool IsSubIntervalsEnabled
		{
			get { return _isSubIntervalsEnabled; }
			set
			{
				Set(() => IsSubIntervalsEnabled, ref _isSubIntervalsEnabled, value);
			}
		}

		private bool _isNameEnabled = true;

		public bool IsNameEnabled
		{
			get
			{
				return _isNameEnabled;
			}
			set
			{
				Set(() => IsNameEnabled, ref _isNameEnabled, value);
			}
		}

		private bool _isJobTypeEnabled = true;

		public bool IsJobTypeEnabled
		{
			get
			{
				return _isJobTypeEnabled;
			}
			set
			{
				Set(() => IsJobTypeEnabled, ref _isJobTypeEnabled, value);
			}
		}

		private bool _isJobIntervalTypeEnabled = true;

		public bool IsJobIntervalTypeEnabled
		{
			get
			{
				return _isJobIntervalTypeEnabled;
			}
			set
			{
				Set(() => IsJobIntervalTypeEnabled, ref _isJobIntervalTypeEnabled, value);
			}
		}

		private bool _isCalendarTypeEnabled = true;

		public bool IsCalendarTypeEnabled
		{
			get { return _isCalendarTypeEnabled; }
			set { Set(() => IsCalendarTypeEnabled, ref _isCalendarTypeEnabled, value); }
		}

		private bool _isInViewMode;

		public bool IsInViewMode
		{
			get { return _isInViewMode; }
			set { Set(() => IsInViewMode, ref _isInViewMode, value); }
		}

		private bool _isInHistoryMode;

		public bool IsInHistoryMode
		{
			get { return _isInHistoryMode; }
			set { Set(() => IsInHistoryMode, ref _isInHistoryMode, value); }
		}

		private PMSRequestViewModel _sharedObject;

		public PMSRequestViewModel SharedObject
		{
			get { return _sharedObject; }
			set { Set(() => SharedObject, ref _sharedObject, value); }
		}

		private EditWorkOrderRequestViewModel _jobDetails;

		public EditWorkOrderRequestViewModel JobDetails
		{
			get { return _jobDetails; }
			set { Set(() => JobDetails, ref _jobDetails, value); }
		}

		private SpecialisedObservableCollection<Lookup> _jobTypeList;

		public SpecialisedObservableCollection<Lookup> JobTypeList
		{
			get { return _jobTypeList; }
			set { Set(() => JobTypeList, ref _jobTypeList, value); }
		}

		private List<Lookup> _calendarBasedList;

		public List<Lookup> CalendarBasedList
		{
			get
			{
				return _calendarBasedList;
			}
			set
			{
				Set(() => CalendarBasedList, ref _calendarBasedList, value);
			}
		}
		
		private List<Lookup> _counterBasedList;

		public List<Lookup> CounterBasedList
		{
			get
			{
				return _counterBasedList;
			}
			set
			{
				Set(() => CounterBasedList, ref _counterBasedList, value);
			}
		}

		private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

		public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
		{
			get { return _jobIntervalTypeList; }
			set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
		}

		/// <summary>
		/// Has no setter, so CheckIsJobIntervalTypeEnabled writes the field directly and raises the
		/// change notification itself.
		/// </summary>
		private bool _canUpdateJobInterval;

		public bool CanUpdateJobInterval
		{
			get
			{
				return _canUpdateJobInterval;
			}
		}

		private bool _isFromAwaitingApprove;

		public bool IsFromAwaitingApprove
		{
			get
			{
				return _isFromAwaitingApprove;
			}
			set
			{
				Set(() => IsFromAwaitingApprove, ref _isFromAwaitingApprove, value);
			}
		}

		private RelayCommand<string> _viewJobDescriptionCommand;

		public RelayCommand<string> ViewJobDescriptionCommand
		{
			get
			{
				// Created lazily on first access and reused after that; Cleanup drops the cached
				// instance.
				return _viewJobDescriptionCommand ?? (_viewJobDescriptionCommand = new RelayCommand<string>(ViewJobDescription));
			}
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Stores the mode flags and the shared request before OnInitialised runs, because that
		/// method reads SharedObject and the later enablement checks read both modes.
		/// </summary>
		public PRJobDetailsTabViewModel(INavigationContext context, bool isInViewMode, bool isInHistoryMode, PMSRequestViewModel sharedObject, bool isFromAwaitingApprove)
			: base(context, "JOB DETAILS", true, true)
		{
			IsInViewMode = isInViewMode;
			SharedObject = sharedObject;
			IsInHistoryMode = isInHistoryMode;
			IsFromAwaitingApprove = isFromAwaitingApprove;
			OnInitialised();
		}

		/// <summary>
		/// Parameterless constructor for the designer; it uses a design-time navigation context and
		/// does not load any data.
		/// </summary>
		public PRJobDetailsTabViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(),
			"JOB DETAILS", false, true)
		{
			if (IsInDesignMode) { }
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Validates the job details first and then the base tab. The non-short-circuit &amp; makes
		/// base.Validate run even when the details are invalid. The combined result is stored in
		/// IsTabValid.
		/// </summary>
		public override bool Validate()
		{
			var valid = true;

			if (_jobDetails != null)
			{
				valid = _jobDetails.Validate();
			}

			IsTabValid = base.Validate() & valid;
			return IsTabValid;
		}
		#endregion
		#region Private Methods

		private void OnInitialised()
		{
			// Must come first so that JobDetails exists before GetDetailsAsync fills in its lists.
			ExtractJobDetails();

			if (SharedObject != null)
			{
				// Routes change notices from the shared request into this tab's dirty handling.
				SharedObject.ExternalChanges = MakeTabDirty;
			}
			
            // The task is held but not awaited, so the constructor returns while the drop-downs
            // are still loading.
            var hold = GetDetailsAsync();
		}

		private void CheckCanSelectComponents()
		{
			// Components can be selected only when the tab is in neither history mode nor view
			// mode.
			CanSelectComponents = !IsInHistoryOrViewMode();

			if (_jobDetails != null)
			{
				_jobDetails.SetViewAndHistoryModeEnability(CanSelectComponents);
			}
		}
		
		/// <summary>
		/// Loads every drop-down, trims two job types from the list, passes the lists and the
		/// history flag to JobDetails, then sets up request details and components. The enabled
		/// flags are computed last, after all awaits.
		/// </summary>
		private async Task GetDetailsAsync()
		{
			await GetDropDowns();

            // Runs only after GetDropDowns has finished, so it trims the freshly loaded list. If
            // the job type load failed, _jobTypeList may still be null, and both removals check
            // for that.
            RemoveCbmFromJobTypes();
            RemoveCertificateFromJobTypes();
            
			if (_jobDetails != null)
			{
				// The lists are assigned before SetProcessRequestDetails is called.
				_jobDetails.CalendarBasedList = CalendarBasedList;
				_jobDetails.JobIntervalTypeList = JobIntervalTypeList;
				_jobDetails.CounterBasedList = CounterBasedList;
				_jobDetails.JobTypeList = JobTypeList;
				_jobDetails.IsInHistoryMode = IsInHistoryMode;

				_jobDetails.SetProcessRequestDetails();

				// The component setup also needs the shared entity, so it is skipped when there is
				// no shared object or entity.
				if (_sharedObject != null && _sharedObject.Entity != null)
				{
					_jobDetails.SetOtherComponents(_sharedObject.Entity.OtherMappedComponents);
					_jobDetails.SetDefaultComponent(_sharedObject.Entity.SourceId);
				}
			}

			CheckHistoryAndViewModeEnabilities();
		}

		private void ExtractJobDetails()
		{
			// Uses the shared request's edit data when there is some; otherwise it creates an
			// empty details model. In both cases, changes from the model reach MakeTabDirty.
			if (_sharedObject != null && _sharedObject.EditRequest != null)
			{
				JobDetails = new EditWorkOrderRequestViewModel(_sharedObject.EditRequest, NavigationContext) { ExternalChanges = MakeTabDirty };
			}
			else
			{
				JobDetails = new EditWorkOrderRequestViewModel(NavigationContext) { ExternalChanges = MakeTabDirty };
			}

			if (JobDetails != null)
			{
				JobDetails.AddApproveRejectValidation();
			}
		}

		private async Task GetDropDowns()
		{
			// Releases the previous token before creating a new one; all four loads below share
			// the new token.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

            // The four loads run concurrently, and each one sets its own property. A load that is
            // cancelled or returns nothing leaves its property as it was.
            await Task.WhenAll(GetJobTypes(token), GetJobIntervalTypeList(token), GetCounterBasedList(token), GetCalendarBasedList(token));
		}

		private async Task GetJobTypes(CancellationToken token)
		{
			// Every load pairs AddIsBusy with a RemoveIsBusy in finally, so the busy count is
			// balanced even when the call throws. Cancellation is swallowed, and any other
			// exception propagates after the finally block.
			AddIsBusy();

			// Starts as an empty list, so after a cancellation the Any check below fails and
			// JobTypeList is not replaced.
			var jobTypeList = new List<Lookup>();

			try
			{
				jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.PlannedMaintenance, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (jobTypeList != null && jobTypeList.Any())
			{
				JobTypeList = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobTypeList);
			}
		}

        private void RemoveCbmFromJobTypes()
        {
            // Removes only the first entry whose Identifier matches the condition monitoring key.
            if (_jobTypeList != null && _jobTypeList.Any(type => type.Identifier == JobType.ConditionMonitoringTask.GetKeyValue()))
            {
                var toRemove = _jobTypeList.FirstOrDefault(type => type.Identifier == JobType.ConditionMonitoringTask.GetKeyValue());
                // Removes the entry from the bound collection in place rather than replacing the
                // collection.
                _jobTypeList.Remove(toRemove);
            }
        }

        private void RemoveCertificateFromJobTypes()
        {
            // Same pattern as RemoveCbmFromJobTypes, but it matches the certificate job type from
            // the vessel enumeration instead of the local one.
            if (_jobTypeList != null && _jobTypeList.Any(type => type.Identifier == VesselJobType.PlannedMaintenanceCertificate.GetKeyValue()))
            {
                var toRemove = _jobTypeList.FirstOrDefault(type => type.Identifier == VesselJobType.PlannedMaintenanceCertificate.GetKeyValue());
                _jobTypeList.Remove(toRemove);
            }
        }


		private async Task GetJobIntervalTypeList(CancellationToken token)
		{
			AddIsBusy();

			List<MaintenanceAttributeLookup> jobAttributeList = null;
			// Requests only the interval type attribute group.
			var lookupCodes = new List<JobAttributeEnum>();

			lookupCodes.Add(JobAttributeEnum.IntervalType);

			try
			{
				jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (jobAttributeList != null && jobAttributeList.Any())
			{
				JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);

				// Filters again by lookup code and orders by SortOrder, so the list appears in
				// sort order and holds only interval type rows.
				foreach (var intervalType in jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.IntervalType.GetKeyValue())).OrderBy(x => x.SortOrder).ToList())
				{
					if (IsRequiredIntervalType(intervalType))
					{
						JobIntervalTypeList.Add(intervalType);
					}
				}
			}
		}

		private bool IsRequiredIntervalType(MaintenanceAttributeLookup intervalType)
		{
			// Keeps only four interval types: Adhoc, EachEvent, Quarterly and Monthly. The
			// grouping parentheses do not change the result, because every term is joined by OR.
			return (
				   intervalType.AttributeId == ScheduleJobIntervalType.Adhoc.GetKeyValue() ||
				   intervalType.AttributeId == ScheduleJobIntervalType.EachEvent.GetKeyValue() ||
				   intervalType.AttributeId == ScheduleJobIntervalType.Quarterly.GetKeyValue())
				   || intervalType.AttributeId == ScheduleJobIntervalType.Monthly.GetKeyValue();
		}

		private async Task GetCounterBasedList(CancellationToken token)
		{
			AddIsBusy();

			List<Lookup> counterBasedList = null;

			try
			{
				// Passing false asks for the counter-based interval types; GetCalendarBasedList
				// passes true to get the calendar-based ones.
				counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}

			if (counterBasedList != null && counterBasedList.Any())
			{
				// Copies the result into a new list before assigning it.
				CounterBasedList = new List<Lookup>(counterBasedList);
				
			}
		}

		private async Task GetCalendarBasedList(CancellationToken token)
		{
			AddIsBusy();

			List<Lookup> calenderBasedList = null;

			try
			{
				calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}

			if (calenderBasedList != null && calenderBasedList.Any())
			{
				CalendarBasedList = new List<Lookup>(calenderBasedList);
			}
		}

		/// <summary>
		/// Shared handler for change notices from JobDetails and SharedObject: it marks this tab
		/// dirty first and then notifies the owner.
		/// </summary>
		private void MakeTabDirty()
		{
			AddIsDirty();
			RaiseExternalChanges();
		}

		private void RaiseExternalChanges()
		{
			if (ExternalChanges != null)
			{
				ExternalChanges();
			}
		}


		#endregion
		#region Public methods

		/// <summary>
		/// Lets JobDetails prepare its save first, then writes its Entity into the shared request's
		/// EditRequest so the owner saves the edited values.
		/// </summary>
		public void SetSave()
		{
			if (_jobDetails != null)
			{
				_jobDetails.SetSave();
			}

			if (_sharedObject != null && _jobDetails != null)
			{
				_sharedObject.Entity.EditRequest = _jobDetails.Entity;
			}
		}

		#endregion
		#region Private methods

		/// <summary>
		/// Recomputes every editable flag from the current history and view modes.
		/// </summary>
		private void CheckHistoryAndViewModeEnabilities()
		{
			CheckCanSelectComponents();
			CheckIsNameEnabled();
			CheckIsJobTypeEnabled();
			CheckIsJobIntervalTypeEnabled();
			CheckIsCalendarTypeEnabled();
			CheckIsSubIntervalsEnabled();
		}

		private void CheckIsSubIntervalsEnabled()
		{
			IsSubIntervalsEnabled = !IsInHistoryOrViewMode();
		}

		private void CheckIsNameEnabled()
		{
			IsNameEnabled = !IsInHistoryOrViewMode();
		}

		private void CheckIsJobTypeEnabled()
		{
			IsJobTypeEnabled = !IsInHistoryOrViewMode();
		}
		
		private void CheckIsJobIntervalTypeEnabled()
		{
			// Starts from the mode check and is then narrowed by the details model. For example,
			// outside history and view mode, with _jobDetails.IsIntervalTypeEnabled false, the
			// result is false.
			IsJobIntervalTypeEnabled = !IsInHistoryOrViewMode();

			if (_jobDetails != null)
			{
				IsJobIntervalTypeEnabled = IsJobIntervalTypeEnabled && _jobDetails.IsIntervalTypeEnabled;
			}

			// Needs both conditions: the tab must not be in history or view mode, and the user
			// must hold the permission from the PlannedMaintenance security key looked up with
			// this identifier.
			_canUpdateJobInterval = !IsInHistoryOrViewMode() && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5D7D13C3-3A0D-46BD-B8A5-104018951703").Permission;

			RaisePropertyChanged(() => CanUpdateJobInterval);
		}

		private void CheckIsCalendarTypeEnabled()
		{
			IsCalendarTypeEnabled = !IsInHistoryOrViewMode();
		}

		private bool IsInHistoryOrViewMode()
		{
			return _isInHistoryMode || _isInViewMode;
		}

        private void ViewJobDescription(string jobDescription)
        {
            // Puts the description text and a fixed dialog title into a navigation parameter and
            // opens the job description dialog in the current navigation context.
            PMSNavigationParameter viewJobDescriptionParam = new PMSNavigationParameter
            {
                JobDescription = jobDescription,
                Title = "Job Description"
            };
            if (viewJobDescriptionParam != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalJobDescriptionDialogView(NavigationContext, viewJobDescriptionParam);
            }
        }

        /// <summary>
        /// Cleans up and releases the shared request and the details model, then clears the owner
        /// callback and the cached command before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
		{
			if (_sharedObject != null)
			{
				_sharedObject.Cleanup();
				_sharedObject = null;
			}

			if (_jobDetails != null)
			{
				_jobDetails.Cleanup();
				_jobDetails = null;
			}

			ExternalChanges = null;


			if (_viewJobDescriptionCommand != null)
			{
				_viewJobDescriptionCommand = null;
			}

			base.Cleanup();
		}

		#endregion
	}
}

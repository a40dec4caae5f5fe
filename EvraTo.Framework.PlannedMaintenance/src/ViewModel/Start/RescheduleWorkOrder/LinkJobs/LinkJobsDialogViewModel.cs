/*
 * Drives a dialog that searches a vessel's job history and sends the jobs the user picks back to
 * whichever view opened it. RefreshAsync first reads the navigation parameters. It then loads the
 * job-type and interval-type lookups, the component hierarchy and the vessel header in parallel
 * under one cancellation token, and only after all four finish does it build or refresh the job
 * list. Each search request combines this dialog's dates with filters held on the list viewmodel.
 * MapJobs broadcasts the selected entities through the messenger and closes the dialog, and
 * Cleanup releases everything so the commands are rebuilt lazily on next use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using CriticalityLevel = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.Criticality;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.LinkJobs
{
	public class LinkJobsDialogViewModel : BaseNavigationViewModel
	{
		string _vesselId;
		string _parentId;
		/// <summary>
		/// Handed to the list viewmodel only when that list is first created.
		/// </summary>
		List<string> _recievedJobIds;
		/// <summary>
		/// Narrows both the hierarchy request and every search request.
		/// </summary>
		string _parentComponentId;
		List<ComponentHierarchyResponse> _componentHierarchy;

		SpecialisedObservableCollection<Lookup> _jobTypes;
		public SpecialisedObservableCollection<Lookup> JobTypes
		{
			get
			{
				return _jobTypes;
			}
			set
			{
				Set(() => JobTypes, ref _jobTypes, value);
			}
		}

		public List<ComponentHierarchyResponse> ComponentHierarchy
		{
			get
			{
				return _componentHierarchy;
			}
			set
			{
				Set(() => ComponentHierarchy, ref _componentHierarchy, value);
			}
		}

		SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypes;
		public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypes
		{
			get
			{
				return _jobIntervalTypes;
			}
			set
			{
				Set(() => JobIntervalTypes, ref _jobIntervalTypes, value);
			}
		}

		SpecialisedObservableCollection<CriticalityLevel> _criticality;
		public SpecialisedObservableCollection<CriticalityLevel> Criticality
		{
			get
			{
				return _criticality;
			}
			set
			{
				Set(() => Criticality, ref _criticality, value);
			}
		}

		LinkJobsCollectionViewModel _linkJobList;
		public LinkJobsCollectionViewModel LinkJobList
		{
			get
			{
				return _linkJobList;
			}
			set
			{
				Set(() => LinkJobList, ref _linkJobList, value);
			}
		}

		DateTime? _fromDate;
		public DateTime? FromDate
		{
			get
			{
				return _fromDate;
			}
			set
			{
				Set(() => FromDate, ref _fromDate, value);
			}
		}

		DateTime? _toDate;
		public DateTime? ToDate
		{
			get
			{
				return _toDate;
			}
			set
			{
				Set(() => ToDate, ref _toDate, value);
			}
		}

		VesselHeaderDetailViewModel _vesselHeaderDetail;
		public VesselHeaderDetailViewModel VesselHeaderDetail
		{
			get
			{
				return _vesselHeaderDetail;
			}
			set
			{
				Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
			}
		}

		RelayCommand _searchCommand;
		public RelayCommand SearchCommand
		{
			get
			{
				return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
			}
		}

		RelayCommand _clearCommand;
		public RelayCommand ClearCommand
		{
			get
			{
				return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
			}
		}

		RelayCommand _mapJobsCommand;
		public RelayCommand MapJobsCommand
		{
			get
			{
				// Whether this command can run depends on item selection, so Job_PropertyChanged
				// asks for CanMapJobs to be checked again whenever a job item changes.
				return _mapJobsCommand ?? (_mapJobsCommand = new RelayCommand(MapJobs, CanMapJobs));
			}
		}

		public LinkJobsDialogViewModel() : base("Link Jobs", "Link jobs dialog view.", null)
		{
			CreateValidations();
		}

		/// <summary>
		/// ExtractParameters must run first, because the loads read _vesselId and
		/// _parentComponentId. All loads share one fresh token, and the job list is built only once
		/// they have all completed.
		/// </summary>
		public async override Task RefreshAsync(object parameter)
		{
			ExtractParameters(parameter);
			InitialiseCriticalityDropDown();

			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();			
			await Task.WhenAll(GetDropDowns(token), GetHierarchyList(token), GetVesselHeaderDetail(token));
			InitialiseJobDescriptionList();
		}

		/// <summary>
		/// The header viewmodel is created once and reused. Only its vessel id is updated on each
		/// refresh.
		/// </summary>
		private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
		{
			if (VesselHeaderDetail == null)
			{
				VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
			}
			VesselHeaderDetail.VesselId = _vesselId;
			AddIsBusy();
			await VesselHeaderDetail.RefreshDetail();
			RemoveIsBusy();
		}

		void CreateValidations()
		{
			// An error is reported only when both dates are set and From is later than To. For
			// example, From 10 Mar and To 1 Mar gives the message, while either date being null
			// gives none.
			AddPropertyValidation<DateTime?>(() => FromDate, () => FromDate != null && ToDate != null && FromDate > ToDate ? "From date cannot be greater than to date." : string.Empty);
		}

		void SetDefaultDates()
		{
			// The time of day is dropped before going back six months. AddMonths clamps to the end
			// of the month: on 31 Aug this yields 28 Feb (or 29 Feb), and the next line then adds
			// one day. On 15 Aug the result is From 16 Feb and To 15 Aug.
			DateTime currentMonthStartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(-6);
			FromDate = currentMonthStartDate.AddDays(1);
			ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
		}

		/// <summary>
		/// VesselId and ParentId are read with the indexer, so a dictionary without them throws.
		/// The other two keys are optional and become null when absent. A JobIdListKey value that
		/// is not a List&lt;string&gt; also becomes null. A non-dictionary parameter leaves the
		/// earlier values in place.
		/// </summary>
		void ExtractParameters(object parameter)
		{
			if (parameter is Dictionary<string, object>)
			{
				var parameterDictionary = parameter as Dictionary<string, object>;
				if (parameterDictionary != null)
				{
					_vesselId = Convert.ToString(parameterDictionary["VesselId"]);
					_parentId = Convert.ToString(parameterDictionary["ParentId"]);
					_recievedJobIds = parameterDictionary.ContainsKey("JobIdListKey") ? parameterDictionary["JobIdListKey"] as List<string> : null;
					_parentComponentId = parameterDictionary.ContainsKey("ParentComponentIdKey") ? Convert.ToString(parameterDictionary["ParentComponentIdKey"]) : null;
				}
			}
		}

		private void InitialiseJobDescriptionList()
		{
			// The list is created and subscribed only once. Later refreshes reuse it, so received
			// job ids are passed to it only at creation.
			if (_linkJobList == null)
			{
				LinkJobList = new LinkJobsCollectionViewModel(NavigationContext, _recievedJobIds);
				LinkJobList.OnRefreshComplete += SetOnSelected;
			}

			LinkJobList.RefreshList(GetSearchRequest());
		}

		/// <summary>
		/// Runs after each list refresh and hooks every loaded item, so that any change to an item
		/// re-evaluates MapJobsCommand.
		/// </summary>
		private void SetOnSelected()
		{
			if (LinkJobList != null && LinkJobList.Any())
			{
				LinkJobList.ToList().ForEach(x => x.PropertyChanged += Job_PropertyChanged);
			}
		}

		private void Job_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
		{
			// The backing field is used here so a notification never creates the command.
			if (_mapJobsCommand != null)
			{
				_mapJobsCommand.RaiseCanExecuteChanged();
			}
		}

		private void RaiseExternalChanges()
		{
			// Reading the property creates the command if it does not exist yet.
			if (MapJobsCommand != null)
			{
			    MapJobsCommand.RaiseCanExecuteChanged();
			}
		}

		void InitialiseCriticalityDropDown()
		{
			if (Criticality == null)
			{				
				// Offers every value of the enum, including None, and is built only once.
				Criticality = new SpecialisedObservableCollection<CriticalityLevel>(NavigationContext, Enum.GetValues(typeof(CriticalityLevel)).OfType<CriticalityLevel>().ToList());
			}
		}

		/// <summary>
		/// Cancellation is swallowed, and the finally block keeps the busy count balanced.
		/// </summary>
		async Task GetDropDowns(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				await Task.WhenAll(GetJobTypeDetail(token), GetJobIntervalTypeDetail(token));
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		async Task GetJobTypeDetail(CancellationToken token)
		{
			// Loaded only once. If the call is cancelled or returns nothing, JobTypes stays null
			// and the next refresh tries again.
			if (JobTypes == null)
			{
				List<Lookup> jobType = null;
				AddIsBusy();
				try
				{
					jobType = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.PlannedMaintenance, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

				if (jobType != null && jobType.Any())
				{
					JobTypes = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobType);
				}
			}
		}

		async Task GetJobIntervalTypeDetail(CancellationToken token)
		{
			if (JobIntervalTypes == null)
			{
				AddIsBusy();

				List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
				List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
				// Only the interval-frequency attribute is requested. As with job types, an empty
				// or cancelled result leaves the collection null so a later refresh retries.
				lookupCodes.Add(JobAttributeEnum.JOB_INTERVAL_FREQUENCY);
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
					JobIntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList);
				}
			}
		}

		async Task GetHierarchyList(CancellationToken token)
		{
			AddIsBusy();
			var areaPathList = new List<ComponentHierarchyResponse>();
			try
			{
				// Without a vessel id, and also on cancellation, the empty list stays and is
				// published as the hierarchy. Only a null result from the service leaves the
				// previous hierarchy untouched.
				if (!String.IsNullOrWhiteSpace(_vesselId))
				{
					areaPathList = await
						VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = _parentComponentId, SystemAreaId = null }, token);
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (areaPathList != null)
			{
				ComponentHierarchy = new List<ComponentHierarchyResponse>(areaPathList);
				// The highest Index comes first, so indexes 0, 1, 2 are shown as 2, 1, 0.
				ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
			}
		}

		void RefreshJobList()
		{
			// Does nothing until the first refresh has created the list. The old items are cleaned
			// up and removed before the reload.
			if (_linkJobList != null)
			{
				_linkJobList.CleanupItems();
				_linkJobList.Clear();
				_linkJobList.RefreshList(GetSearchRequest());
			}
		}

		/// <summary>
		/// Before the list exists, the job name and job type filters are null. A blank job type id
		/// is sent as null rather than as an empty value.
		/// </summary>
		SupportingJobHistoryRequest GetSearchRequest()
		{
			return new SupportingJobHistoryRequest
			{
				VesselId = _vesselId,
				FromDate = FromDate != null ? FromDate : null,
				ToDate = ToDate != null ? ToDate : null,
				JobName = _linkJobList != null ? _linkJobList.JobName : null,
				IsCritical = GetSelectedCriticality(),
				JobTypeId = _linkJobList != null && !String.IsNullOrWhiteSpace(_linkJobList.JobTypeId) ? _linkJobList.JobTypeId : null,
				ParentComponentId = _parentComponentId
			};
		}

		/// <summary>
		/// Maps a three-state choice onto a nullable filter: None gives null (no filter), Critical
		/// gives true, and any other level gives false.
		/// </summary>
		private bool? GetSelectedCriticality()
		{
			if (_linkJobList != null && _linkJobList.SelectedCriticality != CriticalityLevel.None)
			{
				return _linkJobList.SelectedCriticality == CriticalityLevel.Critical;
			}

			return null;
		}

		private void Search()
		{
			// An invalid date range blocks the reload. The error is shown through the property
			// validation instead.
			if (Validate())
			{
				RefreshJobList();
			}
		}

		/// <summary>
		/// Resets the filters without reloading, so the old results stay until Search runs again.
		/// </summary>
		private void Clear()
		{
			FromDate = null;
			ToDate = null;
			if (_linkJobList != null)
			{
				_linkJobList.ClearParameters();
			}
		}

		void MapJobs()
		{
			// Only IsSelected is checked here, whereas CanMapJobs also requires IsJobSelectable.
			if (_linkJobList != null && _linkJobList.Any(x => x.IsSelected))
			{
				// Sends the selected entities as a List, with _parentId as the messenger token, so
				// only recipients registered under that token receive them.
				Messenger.Default.Send(_linkJobList.Where(x => x.IsSelected).Select(x => x.Entity).ToList(), _parentId);
				CloseAfterSave();
			}
		}

		bool CanMapJobs()
		{
			return LinkJobList != null && LinkJobList.Any(x => x.IsSelected && x.IsJobSelectable);
		}

		public override void Cleanup()
		{
			if (_componentHierarchy != null)
			{
				_componentHierarchy.Clear();
				_componentHierarchy = null;
			}
			if (_jobTypes != null)
			{
				_jobTypes.Cleanup();
				_jobTypes = null;
			}
			if (_jobIntervalTypes != null)
			{
				_jobIntervalTypes.Cleanup();
				_jobIntervalTypes = null;
			}
			if (_criticality != null)
			{
				_criticality.Cleanup();
				_criticality = null;
			}
			if (_recievedJobIds != null)
			{
				_recievedJobIds.Clear();
				_recievedJobIds = null;
			}
			if (_linkJobList != null)
			{
				_linkJobList.Cleanup();
				_linkJobList = null;
			}
			if (_vesselHeaderDetail != null)
			{
				_vesselHeaderDetail.Cleanup();
				_vesselHeaderDetail = null;
			}
			// Nulling the command fields lets their getters create new commands if this instance
			// is used again.
			_searchCommand = null;
			_clearCommand = null;
			_mapJobsCommand = null;
			base.Cleanup();
		}
	}
}

/*
 * Drives a dashboard list of inspection and finding activities, filtered by activity type, for one
 * vessel and one category such as open, overdue, due or never done. Navigation supplies the
 * settings and a counts snapshot through OnNavigatedTo. That method picks a filter, relabels the
 * filter items and calls Refresh. Refresh writes the category's counts into every filter and then
 * loads rows through the selected filter's delegate for that category. Vessel-change events also
 * call Refresh. The SelectActivity command runs the selected filter's navigate delegate.
 * _currentContentType picks the branch in counting, loading and navigation, and OnNavigatedFrom
 * and Cleanup set it to null, which makes every one of those switches fall through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Custom.Activities;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations;
using Telerik.Windows.Data;
using Sdcontracts.DtoClasses;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Events;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.List
{
	internal partial class ActivitiesListViewModel : BaseViewModel, INavigationAware
	{
		/// <summary>
		/// Counts and label snapshot taken from the "InspectionCount" navigation parameter;
		/// UpdateFilterCounts reads its counts and SetFilterItemsTitle reads its labels.
		/// </summary>
		private InspectionDashboardDetails _inspectionOverviewCount;
		private readonly IEventAggregator _eventAggregator;
		private readonly ActivitiesHelper _activitiesHelper;
		/// <summary>
		/// One filter per activity type, built once in the constructor. FilterItems holds the same
		/// instances, because Count is assigned through the indexer, which only compiles for a
		/// class. Counts written here therefore show up in FilterItems.
		/// </summary>
		private readonly Dictionary<InspectionActivityType, FilterItemViewModel> _allFilters;

		/// <summary>
		/// Filled by LoadData from TempDataService only while null, so each list is loaded at most
		/// once until Cleanup sets it back to null.
		/// </summary>
		private List<VesselActivity> _overdueActivities;
		private List<VesselActivity> _rescheduledActivities;
		private List<VesselActivity> _forApprovalActivities;
		/// <summary>
		/// The three management flags and _typeId come from navigation parameters and are passed
		/// unchanged to every refresh delegate in FilterData.
		/// </summary>
		private bool _isEnteringMgmt;
		private bool _isLeftMgmt;
		private bool _isLeavingMgmt;
		private int _typeId;
		/// <summary>
		/// Category chosen by navigation; null means no category, and then counting, loading and
		/// navigation all do nothing.
		/// </summary>
		private ActivityCategoryType? _currentContentType;
		private string _currentVesselId;
		private QueryParameterType _paramType;
		private IEnumerable<object> _selectedActivities;
		private List<FilterItemViewModel> _filterItems;
		private FilterItemViewModel _selectedFilterItem;
		private object _selectedActivity;
		private RelayCommand _selectActivityCommand;
		/// <summary>
		/// Incremented by every FilterData call, so only the call holding the latest number may
		/// publish its rows.
		/// </summary>
		private int _filterRequestId;

		public IEnumerable<object> SelectedActivities
		{
			get
			{
				return _selectedActivities;
			}
			set
			{
				Set(ref _selectedActivities, value);
			}
		}

		public List<FilterItemViewModel> FilterItems
		{
			get
			{
				return _filterItems;
			}
			set
			{
				Set(ref _filterItems, value);
			}
		}

		public FilterItemViewModel SelectedFilterItem
		{
			get
			{
				return _selectedFilterItem;
			}
			set
			{
				Set(ref _selectedFilterItem, value);
			}
		}

		public object SelectedActivity
		{
			get
			{
				return _selectedActivity;
			}
			set
			{
				Set(ref _selectedActivity, value);
			}
		}

		public ICommand SelectFilterCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Created on first read and then reused; CanSelectActivity returns true, so the command is
		/// always enabled.
		/// </summary>
		public RelayCommand SelectActivityCommand
		{
			get
			{
				return _selectActivityCommand ?? (_selectActivityCommand = new RelayCommand(
						() => { SelectActivity(); },
						CanSelectActivity));
			}
		}

		/// <summary>
		/// The constructor subscribes to vessel changes, creates the helper, the commands and the
		/// filters, and exposes the filters as FilterItems.
		/// </summary>
		public ActivitiesListViewModel(IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;

			// The clearing call, keyed by this class's name, runs before Subscribe, so it cannot
			// remove the subscription made on the next line.
			_eventAggregator.GetEvent<VesselSelectionChangedEvent>().ClearAllSubscription(nameof(ActivitiesListViewModel));
			var vesselSelectionChanged = _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Subscribe(VesselSelectionChangedHandler);
			// Records the subscription token under the event and class names.
			base.AddEventAggregatorDetails(nameof(VesselSelectionChangedEvent), nameof(ActivitiesListViewModel), vesselSelectionChanged);
			_activitiesHelper = new ActivitiesHelper();
			InitializeCommands();
			_allFilters = CreateAllFilters();
			FilterItems = _allFilters.Values.ToList();
		}

		/// <summary>
		/// Refreshes only when the vessel id actually changes; e.g. receiving "A" while "A" is
		/// current does nothing, and then "B" triggers a refresh.
		/// </summary>
		private void VesselSelectionChangedHandler(string vesselId)
		{
			if (_currentVesselId != vesselId)
			{
				_currentVesselId = vesselId;
				Refresh();
			}
		}

		/// <summary>
		/// Handler for SelectFilterCommand: it selects the clicked filter, reloads the rows and
		/// publishes the selection.
		/// </summary>
		private void SelectFilterExecute(FilterItemViewModel viewModel)
		{
			SelectFilter(viewModel, true, true);
		}

		private void InitializeCommands()
		{
			SelectFilterCommand = new RelayCommand<FilterItemViewModel>(SelectFilterExecute);
		}

		/// <summary>
		/// The busy marker is reset, then raised once for the whole refresh, and the finally block
		/// lowers it even when counting or loading throws. UpdateFilterCounts contains no await, so
		/// it finishes before FilterData starts.
		/// </summary>
		private async Task Refresh()
		{
			ClearIsBusy();
			AddIsBusy();
			try
			{
				UpdateFilterCounts();
				await FilterData();
			}
			catch (Exception)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Each of the three lists is fetched only if it has not been loaded yet, so repeated calls
		/// keep the first results.
		/// </summary>
		private void LoadData()
		{
			var service = new TempDataService();

			if (_overdueActivities == null)
			{
				_overdueActivities = service.LoadOverdueActivities();
			}
			if (_rescheduledActivities == null)
			{
				_rescheduledActivities = service.LoadUpcomingActivities();
			}
			if (_forApprovalActivities == null)
			{
				_forApprovalActivities = service.LoadForReviewActivities();
			}
		}

		/// <summary>
		/// Every count is first reset to zero, so a type whose value is null, or a missing
		/// snapshot, shows 0 rather than a stale number. Each case then copies the snapshot values
		/// for the current category. For example, in OverdueInspections with FlagOverdue = 3 and
		/// CDIOverdue = null, Flag becomes 3 and CDI stays 0. A null category matches no case, so
		/// every count stays 0.
		/// </summary>
		private async Task UpdateFilterCounts()
		{
			foreach (var filter in _allFilters)
			{
				filter.Value.Count = 0;
			}

			var result = _inspectionOverviewCount;

			if (result != null)
			{
				// Each indexer below needs its type to be present in _allFilters, otherwise
				// KeyNotFoundException is thrown.
				switch (_currentContentType)
				{
					case ActivityCategoryType.OpenInspections:
						if (result.InternalAuditsRecent != null) _allFilters[InspectionActivityType.InternalAudit].Count = result.InternalAuditsRecent.Value;
						if (result.ExternalAuditsRecent != null) _allFilters[InspectionActivityType.ExternalAudit].Count = result.ExternalAuditsRecent.Value;
						if (result.FlagRecent != null) _allFilters[InspectionActivityType.Flag].Count = result.FlagRecent.Value;
						if (result.EnvironmentalComplianceRecent != null) _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = result.EnvironmentalComplianceRecent.Value;
						if (result.NavigationAuditRecent != null) _allFilters[InspectionActivityType.Navigation].Count = result.NavigationAuditRecent.Value;
						if (result.PortStateControlRecent != null) _allFilters[InspectionActivityType.PortStateControl].Count = result.PortStateControlRecent.Value;
						if (result.OilMajorVettingRecent != null) _allFilters[InspectionActivityType.OilMajorVetting].Count = result.OilMajorVettingRecent.Value;
						if (result.CDIRecent != null) _allFilters[InspectionActivityType.CDI].Count = result.CDIRecent.Value;
						if (result.CargoAuditsRecent != null) _allFilters[InspectionActivityType.CargoAudit].Count = result.CargoAuditsRecent.Value;
						if (result.CyberSecurityAuditRecent != null) _allFilters[InspectionActivityType.CyberSecurityAudit].Count = result.CyberSecurityAuditRecent.Value;
						if (result.COCRecent != null) _allFilters[InspectionActivityType.COC].Count = result.COCRecent.Value;
						if (result.OtherRecent != null) _allFilters[InspectionActivityType.Other].Count = result.OtherRecent.Value;
						if (result.TotalRecent != null) _allFilters[InspectionActivityType.Total].Count = result.TotalRecent.Value;
						break;
					case ActivityCategoryType.OverdueInspections:
						if (result.InternalAuditsOverdue != null) _allFilters[InspectionActivityType.InternalAudit].Count = result.InternalAuditsOverdue.Value;
						if (result.ExternalAuditsOverdue != null) _allFilters[InspectionActivityType.ExternalAudit].Count = result.ExternalAuditsOverdue.Value;
						if (result.FlagOverdue != null) _allFilters[InspectionActivityType.Flag].Count = result.FlagOverdue.Value;
						if (result.EnvironmentalComplianceOverdue != null) _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = result.EnvironmentalComplianceOverdue.Value;
						if (result.NavigationAuditOverdue != null) _allFilters[InspectionActivityType.Navigation].Count = result.NavigationAuditOverdue.Value;
						if (result.PortStateControlOverdue != null) _allFilters[InspectionActivityType.PortStateControl].Count = result.PortStateControlOverdue.Value;
						if (result.OilMajorVettingOverdue != null) _allFilters[InspectionActivityType.OilMajorVetting].Count = result.OilMajorVettingOverdue.Value;
						if (result.CDIOverdue != null) _allFilters[InspectionActivityType.CDI].Count = result.CDIOverdue.Value;
						if (result.CargoAuditsOverdue != null) _allFilters[InspectionActivityType.CargoAudit].Count = result.CargoAuditsOverdue.Value;
						if (result.CyberSecurityAuditOverdue != null) _allFilters[InspectionActivityType.CyberSecurityAudit].Count = result.CyberSecurityAuditOverdue.Value;
						if (result.COCOverdue != null) _allFilters[InspectionActivityType.COC].Count = result.COCOverdue.Value;
						if (result.OtherOverdue != null) _allFilters[InspectionActivityType.Other].Count = result.OtherOverdue.Value;
						if (result.TotalOverdue != null) _allFilters[InspectionActivityType.Total].Count = result.TotalOverdue.Value;
						break;
					case ActivityCategoryType.OpenFindings:
						if (result.InternalAuditsOpenFindings != null) _allFilters[InspectionActivityType.InternalAudit].Count = result.InternalAuditsOpenFindings.Value;
						if (result.ExternalAuditsOpenFindings != null) _allFilters[InspectionActivityType.ExternalAudit].Count = result.ExternalAuditsOpenFindings.Value;
						if (result.FlagOpenFindings != null) _allFilters[InspectionActivityType.Flag].Count = result.FlagOpenFindings.Value;
						if (result.EnvironmentalComplianceOpenFindings != null) _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = result.EnvironmentalComplianceOpenFindings.Value;
						if (result.NavigationAuditOpenFindings != null) _allFilters[InspectionActivityType.Navigation].Count = result.NavigationAuditOpenFindings.Value;
						if (result.PortStateControlOpenFindings != null) _allFilters[InspectionActivityType.PortStateControl].Count = result.PortStateControlOpenFindings.Value;
						if (result.OilMajorVettingOpenFindings != null) _allFilters[InspectionActivityType.OilMajorVetting].Count = result.OilMajorVettingOpenFindings.Value;
						if (result.CDIOpenFindings != null) _allFilters[InspectionActivityType.CDI].Count = result.CDIOpenFindings.Value;
						if (result.CargoAuditsOpenFindings != null) _allFilters[InspectionActivityType.CargoAudit].Count = result.CargoAuditsOpenFindings.Value;
						if (result.CyberSecurityAuditOpenFindings != null) _allFilters[InspectionActivityType.CyberSecurityAudit].Count = result.CyberSecurityAuditOpenFindings.Value;
						if (result.COCOpenFindings != null) _allFilters[InspectionActivityType.COC].Count = result.COCOpenFindings.Value;
						if (result.OtherOpenFindings != null) _allFilters[InspectionActivityType.Other].Count = result.OtherOpenFindings.Value;
						if (result.TotalOpenFindings != null) _allFilters[InspectionActivityType.Total].Count = result.TotalOpenFindings.Value;
						break;
					case ActivityCategoryType.OverdueFindings:
						if (result.InternalAuditsOverdueFindings != null) _allFilters[InspectionActivityType.InternalAudit].Count = result.InternalAuditsOverdueFindings.Value;
						if (result.ExternalAuditsOverdueFindings != null) _allFilters[InspectionActivityType.ExternalAudit].Count = result.ExternalAuditsOverdueFindings.Value;
						if (result.FlagOverdueFindings != null) _allFilters[InspectionActivityType.Flag].Count = result.FlagOverdueFindings.Value;
						if (result.EnvironmentalComplianceOverdueFindings != null) _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = result.EnvironmentalComplianceOverdueFindings.Value;
						if (result.NavigationAuditOverdueFindings != null) _allFilters[InspectionActivityType.Navigation].Count = result.NavigationAuditOverdueFindings.Value;
						if (result.PortStateControlOverdueFindings != null) _allFilters[InspectionActivityType.PortStateControl].Count = result.PortStateControlOverdueFindings.Value;
						if (result.OilMajorVettingOverdueFindings != null) _allFilters[InspectionActivityType.OilMajorVetting].Count = result.OilMajorVettingOverdueFindings.Value;
						if (result.CDIOverdueFindings != null) _allFilters[InspectionActivityType.CDI].Count = result.CDIOverdueFindings.Value;
						if (result.CargoAuditsOverdueFindings != null) _allFilters[InspectionActivityType.CargoAudit].Count = result.CargoAuditsOverdueFindings.Value;
						if (result.CyberSecurityAuditOverdueFindings != null) _allFilters[InspectionActivityType.CyberSecurityAudit].Count = result.CyberSecurityAuditOverdueFindings.Value;
						if (result.COCOverdueFindings != null) _allFilters[InspectionActivityType.COC].Count = result.COCOverdueFindings.Value;
						if (result.OtherOverdueFindings != null) _allFilters[InspectionActivityType.Other].Count = result.OtherOverdueFindings.Value;
						if (result.TotalOverdueFindings != null) _allFilters[InspectionActivityType.Total].Count = result.TotalOverdueFindings.Value;
						break;
					case ActivityCategoryType.NeverDone:
						if (result.InternalAuditsNeverDone != null) _allFilters[InspectionActivityType.InternalAudit].Count = result.InternalAuditsNeverDone.Value;
						if (result.ExternalAuditsNeverDone != null) _allFilters[InspectionActivityType.ExternalAudit].Count = result.ExternalAuditsNeverDone.Value;
						if (result.FlagNeverDone != null) _allFilters[InspectionActivityType.Flag].Count = result.FlagNeverDone.Value;
						if (result.EnvironmentalComplianceNeverDone != null) _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = result.EnvironmentalComplianceNeverDone.Value;
						if (result.NavigationAuditNeverDone != null) _allFilters[InspectionActivityType.Navigation].Count = result.NavigationAuditNeverDone.Value;
						if (result.PortStateControlNeverDone != null) _allFilters[InspectionActivityType.PortStateControl].Count = result.PortStateControlNeverDone.Value;
						if (result.OilMajorVettingNeverDone != null) _allFilters[InspectionActivityType.OilMajorVetting].Count = result.OilMajorVettingNeverDone.Value;
						if (result.CDIOverdueNeverDone != null) _allFilters[InspectionActivityType.CDI].Count = result.CDIOverdueNeverDone.Value;
						if (result.COCNeverDone != null) _allFilters[InspectionActivityType.COC].Count = result.COCNeverDone.Value;
						if (result.CargoAuditsNeverDone != null) _allFilters[InspectionActivityType.CargoAudit].Count = result.CargoAuditsNeverDone.Value;
						if (result.CyberSecurityAuditNeverDone != null) _allFilters[InspectionActivityType.CyberSecurityAudit].Count = result.CyberSecurityAuditNeverDone.Value;
						if (result.OtherNeverDone != null) _allFilters[InspectionActivityType.Other].Count = result.OtherNeverDone.Value;
						if (result.TotalNeverDone != null) _allFilters[InspectionActivityType.Total].Count = result.TotalNeverDone.Value;
						break;
					case ActivityCategoryType.DueInspections:
						if (result.InternalAuditsDue != null) _allFilters[InspectionActivityType.InternalAudit].Count = result.InternalAuditsDue.Value;
						if (result.ExternalAuditsDue != null) _allFilters[InspectionActivityType.ExternalAudit].Count = result.ExternalAuditsDue.Value;
						if (result.FlagDue != null) _allFilters[InspectionActivityType.Flag].Count = result.FlagDue.Value;
						if (result.EnvironmentalComplianceDue != null) _allFilters[InspectionActivityType.EnvironmentalCompliance].Count = result.EnvironmentalComplianceDue.Value;
						if (result.NavigationAuditDue != null) _allFilters[InspectionActivityType.Navigation].Count = result.NavigationAuditDue.Value;
						if (result.PortStateControlDue != null) _allFilters[InspectionActivityType.PortStateControl].Count = result.PortStateControlDue.Value;
						if (result.OilMajorVettingDue != null) _allFilters[InspectionActivityType.OilMajorVetting].Count = result.OilMajorVettingDue.Value;
						if (result.CDIDue != null) _allFilters[InspectionActivityType.CDI].Count = result.CDIDue.Value;
						if (result.COCDue != null) _allFilters[InspectionActivityType.COC].Count = result.COCDue.Value;
						if (result.CargoAuditsDue != null) _allFilters[InspectionActivityType.CargoAudit].Count = result.CargoAuditsDue.Value;
						if (result.CyberSecurityAuditDue != null) _allFilters[InspectionActivityType.CyberSecurityAudit].Count = result.CyberSecurityAuditDue.Value;
						if (result.OtherDue != null) _allFilters[InspectionActivityType.Other].Count = result.OtherDue.Value;
						if (result.TotalDue != null) _allFilters[InspectionActivityType.Total].Count = result.TotalDue.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Publishes the types of every item in FilterItems, in list order.
		/// </summary>
		private void PublishEnabledFiltersChanged()
		{
			_eventAggregator.GetEvent<EnabledFiltersChangedEvent>().Publish(FilterItems.Select(item => item.FilterItemType));
		}

		/// <summary>
		/// Reads SelectedFilterItem without a null check; its caller SelectFilter assigns a
		/// non-null item just before calling it.
		/// </summary>
		private void PublishListFilterSelectionChanged()
		{
			_eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Publish(SelectedFilterItem.FilterItemType);
		}

		/// <summary>
		/// Looks the filter up by type, which throws if the type is not in _allFilters. It then
		/// selects the filter with publishing on and no reload, leaving the rows to the caller
		/// (OnNavigatedTo calls Refresh next).
		/// </summary>
		private void SelectFilter(InspectionActivityType filterType, bool publish = true)
		{
			var filter = _allFilters[filterType];
			SelectFilter(filter, true, false);
		}

		/// <summary>
		/// A null view model makes this a no-op. When the requested type is not in FilterItems, the
		/// first item is selected instead and publishing is forced, so listeners learn which filter
		/// was actually chosen. FilterItems[0] throws if the list is empty.
		/// </summary>
		private void SelectFilter(FilterItemViewModel filterViewModel, bool publish = true, bool filter = false)
		{
			if (filterViewModel != null)
			{
				ClearIsBusy();
				if (FilterItems.All(filterItem => filterItem.FilterItemType != filterViewModel.FilterItemType))
				{
					filterViewModel = FilterItems[0];
					publish = true;
				}

				SelectedFilterItem = filterViewModel;
				// Updates the selection state of every item in FilterItems so that only the chosen
				// one is shown as selected.
				_activitiesHelper.UpdateCollectionSelectionStates(FilterItems, filterViewModel);

				// Starts loading without awaiting it; the request-id check in FilterData keeps
				// overlapping loads from overwriting newer rows.
				if (filter) FilterData();

				if (publish)
				{
					PublishListFilterSelectionChanged();
				}
			}
		}

		/// <summary>
		/// With no selected filter, the first item of FilterItems is used; First throws on an empty
		/// list. The rows are set to null before loading, so the list stays empty while data is
		/// fetched. A null delegate for the category, or a null category, leaves activities null.
		/// For example, call 1 takes id 1 and call 2 takes id 2; if call 1 ends last, it sees 1 !=
		/// 2 and drops its rows.
		/// </summary>
		private async Task FilterData()
		{
			var filter = SelectedFilterItem != null ? SelectedFilterItem : FilterItems.First();
			var requestId = ++_filterRequestId;
			IEnumerable<object> activities = null;
			SelectedActivities = null;
			AddIsBusy();
			// Each category uses its own refresh delegate on the filter, and all of them get the
			// same type id, management flags and vessel id.
			switch (_currentContentType)
			{
				case ActivityCategoryType.OpenInspections:
					if (filter.RefreshOpenInspections != null) activities = await filter.RefreshOpenInspections(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
					break;
				case ActivityCategoryType.OverdueInspections:
					if (filter.RefreshOverdueInspections != null) activities = await filter.RefreshOverdueInspections(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
					break;
				case ActivityCategoryType.OpenFindings:
					if (filter.RefreshOpenFindings != null) activities = await filter.RefreshOpenFindings(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
					break;
				case ActivityCategoryType.OverdueFindings:
					if (filter.RefreshOverdueFindings != null) activities = await filter.RefreshOverdueFindings(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
					break;
				case ActivityCategoryType.NeverDone:
					if (filter.RefreshNeverDone != null) activities = await filter.RefreshNeverDone(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
					break;
				case ActivityCategoryType.DueInspections:
					if (filter.RefreshDueInspection != null) activities = await filter.RefreshDueInspection(_typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _currentVesselId);
					break;
			}
			// Only the most recent call sets the list, so an older load finishing last does not
			// overwrite it.
			if (requestId == _filterRequestId)
				SelectedActivities = activities;
			// Pairs with the AddIsBusy above.
			RemoveIsBusy();
		}

		private bool CanSelectActivity()
		{
			return true;
		}

		/// <summary>
		/// Needs both a selected activity and a selected filter. The selected filter's navigate
		/// delegate for the current category does the navigation. NeverDone and a null category
		/// have no case here, so selecting such a row does nothing.
		/// </summary>
		private void SelectActivity()
		{
			if (SelectedActivity != null && SelectedFilterItem != null)
			{
				switch (_currentContentType)
				{
					case ActivityCategoryType.OpenInspections:
						if (SelectedFilterItem.NavigateOpenInspections != null) SelectedFilterItem.NavigateOpenInspections();
						break;
					case ActivityCategoryType.OverdueInspections:
						if (SelectedFilterItem.NavigateOverdueInspections != null) SelectedFilterItem.NavigateOverdueInspections();
						break;
					case ActivityCategoryType.OpenFindings:
						if (SelectedFilterItem.NavigateOpenFindings != null) SelectedFilterItem.NavigateOpenFindings();
						break;
					case ActivityCategoryType.OverdueFindings:
						if (SelectedFilterItem.NavigateOverdueFindings != null) SelectedFilterItem.NavigateOverdueFindings();
						break;
					case ActivityCategoryType.DueInspections:
						if (SelectedFilterItem.NavigateDueInspections != null) SelectedFilterItem.NavigateDueInspections();
						break;
				}
			}
		}

		/// <summary>
		/// Needs SelectedActivity to be an InspectionsSummary, since the property reads that follow
		/// assume the cast succeeded. A null DateTo falls back to DateFrom, so the range is a
		/// single day: DateFrom X with no DateTo gives X to X. The inspection id opens that
		/// inspection, with empty strings for the two trailing arguments.
		/// </summary>
		private void NavigateToOpenInspection()
		{
			var selectedActivity = SelectedActivity as InspectionsSummary;
			UserMenuItem table = new UserMenuItem
			{
				UserMenuItemType = UserMenuItemType.Vessel,
				DisplayText = selectedActivity.VesselName,
				Identifier = selectedActivity.VesselId
			};

			InspectionsStartParameters pareter = new InspectionsStartParameters(
				selectedActivity.DateFrom,
				selectedActivity.DateTo != null ? selectedActivity.DateTo : selectedActivity.DateFrom,
				selectedActivity.VesselId,
				selectedActivity.InspectionId,
				InspectionsFilter.OnDate,
				table, "", "");

			base.VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(pareter);
		}

		/// <summary>
		/// Needs an InspectionDueDetail. A row with no LastOccuredEnd returns before navigating.
		/// Otherwise the range runs from the end of the last occurrence to NextDue, and the last
		/// occurrence's inspection id is opened.
		/// </summary>
		private void NavigateToDueInspections()
		{
			var selectedActivity = SelectedActivity as InspectionDueDetail;
			if (selectedActivity.LastOccuredEnd == null) return;

			UserMenuItem table = new UserMenuItem
			{
				UserMenuItemType = UserMenuItemType.Vessel,
				DisplayText = selectedActivity.VesselName,
				Identifier = selectedActivity.VesselId
			};

			InspectionsStartParameters pareter = new InspectionsStartParameters(
				selectedActivity.LastOccuredEnd,
				selectedActivity.NextDue,
				selectedActivity.VesselId,
				selectedActivity.LastOccurranceInspectionId,
				InspectionsFilter.OnDate,
				table, "", "");

			base.VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(pareter);
		}

		/// <summary>
		/// Same flow as NavigateToDueInspections, but for InspectionsDueSummary rows. It uses
		/// LastOccured as the start date and skips rows where that date is null.
		/// </summary>
		private void NavigateToInspections()
		{
			var selectedActivity = SelectedActivity as InspectionsDueSummary;
			if (selectedActivity.LastOccured == null) return;

			UserMenuItem table = new UserMenuItem
			{
				UserMenuItemType = UserMenuItemType.Vessel,
				DisplayText = selectedActivity.VesselName,
				Identifier = selectedActivity.VesselId
			};

			InspectionsStartParameters pareter = new InspectionsStartParameters(
				selectedActivity.LastOccured,
				selectedActivity.NextDue,
				selectedActivity.VesselId,
				selectedActivity.LastOccurranceInspectionId,
				InspectionsFilter.OnDate,
				table, "", "");

			base.VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(pareter);
		}

		/// <summary>
		/// Needs a FindingSummary. Unlike the inspection targets, it passes "FindingsTabViewModel"
		/// and the finding's DefId as the two trailing arguments, with the range running from
		/// InspectionDate to DueDate.
		/// </summary>
		private void NavigateToFindings()
		{
			FindingSummary activity = SelectedActivity as FindingSummary;
			UserMenuItem table = new UserMenuItem
			{
				UserMenuItemType = UserMenuItemType.Vessel,
				DisplayText = activity.VesselName,
				Identifier = activity.VesId
			};

			InspectionsStartParameters pareter = new InspectionsStartParameters(
				activity.InspectionDate,
				activity.DueDate,
				activity.VesId,
				activity.VstId,
				InspectionsFilter.OnDate,
				table, "FindingsTabViewModel", activity.DefId);

			base.VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(pareter);
		}

		/// <summary>
		/// Returning true lets the region reuse this instance for every navigation request, so
		/// state carries over between visits until OnNavigatedTo overwrites it.
		/// </summary>
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			return true;
		}

		/// <summary>
		/// Clearing the category means a vessel-change refresh while away zeroes the counts and
		/// loads no rows.
		/// </summary>
		public void OnNavigatedFrom(NavigationContext navigationContext)
		{			
			_currentContentType = null;
        }

		/// <summary>
		/// Each parameter is cast directly, so TypeId and the three flags must be present with
		/// exactly those types, or the unboxing throws. Every value is stored before the view-key
		/// check, so they change even when the check fails. Only the
		/// "HSEQManagerActivitiesListView" key starts selection, relabelling and refresh. The
		/// filter is selected before Refresh so that FilterData loads with it.
		/// </summary>
		public async void OnNavigatedTo(NavigationContext navigationContext)
		{
			var filterTypes = (IList<InspectionActivityType>)navigationContext.Parameters["FilterItemViewModel"];
			_currentContentType = (ActivityCategoryType?)navigationContext.Parameters["ContentTabItemViewModel"];
			var selectedVessel = navigationContext.Parameters["SelectedVessel"] as string;
			_paramType = (QueryParameterType)navigationContext.Parameters["ParameterType"];
			_currentVesselId = selectedVessel;
			_typeId = (int)navigationContext.Parameters["TypeId"];
			_isEnteringMgmt = (bool)navigationContext.Parameters["IsEnteringMgmt"];
			_isLeftMgmt = (bool)navigationContext.Parameters["IsLeftMgmt"];
			_isLeavingMgmt = (bool)navigationContext.Parameters["IsLeavingMgmt"];
			var viewKeys = (string)navigationContext.Parameters["ViewKeys"];
			_inspectionOverviewCount = (InspectionDashboardDetails)navigationContext.Parameters["InspectionCount"];

			if (!string.IsNullOrWhiteSpace(viewKeys) && viewKeys.Equals("HSEQManagerActivitiesListView"))
			{
				// The first requested type is selected; First throws if the list is empty.
				var filterType = filterTypes.First();
				SelectFilter(filterType, (filterTypes.Count > 1));
				SetFilterItemsTitle(_inspectionOverviewCount);
				Refresh();
			}
		}

		/// <summary>
		/// Nine types get their text from non-empty snapshot labels. Any other type, an empty label
		/// or a null snapshot leaves the existing text unchanged.
		/// </summary>
		private void SetFilterItemsTitle(InspectionDashboardDetails inspectionOverviewCount)
		{
			if (inspectionOverviewCount != null && FilterItems != null && FilterItems.Any())
			{
				foreach (var item in FilterItems)
				{
					if (item.FilterItemType == InspectionActivityType.Flag && !string.IsNullOrEmpty(inspectionOverviewCount.FlagLabel))
					{
						item.Text = inspectionOverviewCount.FlagLabel;
					}

					if (item.FilterItemType == InspectionActivityType.EnvironmentalCompliance && !string.IsNullOrEmpty(inspectionOverviewCount.EnvComplianceLabel))
					{
						item.Text = inspectionOverviewCount.EnvComplianceLabel;
					}

					if (item.FilterItemType == InspectionActivityType.Navigation && !string.IsNullOrEmpty(inspectionOverviewCount.NavigationLabel))
					{
						item.Text = inspectionOverviewCount.NavigationLabel;
					}

					if (item.FilterItemType == InspectionActivityType.PortStateControl && !string.IsNullOrEmpty(inspectionOverviewCount.PortStateCallLabel))
					{
						item.Text = inspectionOverviewCount.PortStateCallLabel;
					}

					if (item.FilterItemType == InspectionActivityType.OilMajorVetting && !string.IsNullOrEmpty(inspectionOverviewCount.OilMajorvettingLabel))
					{
						item.Text = inspectionOverviewCount.OilMajorvettingLabel;
					}

					if (item.FilterItemType == InspectionActivityType.CDI && !string.IsNullOrEmpty(inspectionOverviewCount.CDIInspectionLabel))
					{
						item.Text = inspectionOverviewCount.CDIInspectionLabel;
					}

					if (item.FilterItemType == InspectionActivityType.COC && !string.IsNullOrEmpty(inspectionOverviewCount.CoCLabel))
					{
						item.Text = inspectionOverviewCount.CoCLabel;
					}

					if (item.FilterItemType == InspectionActivityType.CyberSecurityAudit && !string.IsNullOrEmpty(inspectionOverviewCount.CyberSecurityLabel))
					{
						item.Text = inspectionOverviewCount.CyberSecurityLabel;
					}

					if (item.FilterItemType == InspectionActivityType.CargoAudit && !string.IsNullOrEmpty(inspectionOverviewCount.CargoAuditLabel))
					{
						item.Text = inspectionOverviewCount.CargoAuditLabel;
					}
				}
			}
		}

		/// <summary>
		/// Unsubscribes by handler, then releases the collections. _filterItems and
		/// _selectedFilterItem are cleared through their fields, so no change notification is
		/// raised for them. SelectedActivities and SelectedActivity go through their setters.
		/// base.Cleanup runs last.
		/// </summary>
		public override void Cleanup()
		{
			_eventAggregator.GetEvent<VesselSelectionChangedEvent>().Unsubscribe(VesselSelectionChangedHandler);
			_currentContentType = null;

			if (_allFilters != null)
			{
				// This only removes the entries. The filter objects are shared with _filterItems,
				// and only the selected one gets its own Cleanup call below.
				_allFilters.Clear();
			}
			if (_overdueActivities != null)
			{
				_overdueActivities.Clear();
				_overdueActivities = null;
			}
			if (_rescheduledActivities != null)
			{
				_rescheduledActivities.Clear();
				_rescheduledActivities = null;
			}
			if (_forApprovalActivities != null)
			{
				_forApprovalActivities.Clear();
				_forApprovalActivities = null;
			}
			if (SelectedActivities != null)
			{
				SelectedActivities = null;
			}
			if (_filterItems != null)
			{
				_filterItems.Clear();
				_filterItems = null;
			}
			if (_selectedFilterItem != null)
			{
				_selectedFilterItem.Cleanup();
				_selectedFilterItem = null;
			}

			SelectedActivity = null;
			_currentContentType = null;
			// Both commands are dropped; reading SelectActivityCommand after this would create a
			// new one.
			SelectFilterCommand = null;
			_selectActivityCommand = null;

			base.Cleanup();
		}
	}
}

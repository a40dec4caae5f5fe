/*
 * Holds the activities view for a vessel dashboard: it offers filter sets of activity types
 * (overdue, upcoming, for review) and opens the selected activity in its own module. One filter
 * object per activity type is built once in the constructor and kept in _allFilters.
 * LoadOverdueFilters, LoadUpcomingFilters and LoadForReviewFilters each publish a subset of those
 * shared objects through FilterItems. SelectFilterCommand goes through SelectFilter, which needs
 * FilterItems to be loaded first, and then FilterData. Refresh, run from OnNavigatedTo, zeroes the
 * shared counts before filtering. Each Navigate method casts SelectedActivity to its own summary
 * type and hands a request built from it to VMService.ModuleNavigationService.
 */
using EvraTo.DataServices.Shared.Enumerations;
namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using EvraTo.Contracts.Enums;
    using GalaSoft.MvvmLight.Command;
    using Microsoft.Practices.Prism.PubSubEvents;
    using Sdcontracts.Custom.Activities;
    using Sdcontracts.DtoClasses;
    using Sdcontracts.Enums.Activities;
    using EvraTo.Contracts.Custom.DefectManager;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ModuleNavigation.Certificates;
    using EvraTo.Framework.Common.ModuleNavigation.Inspection;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Activities;
    using InspectionSummary = EvraTo.Contracts.DtoClasses.InspectionSummary;
    using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;

    public partial class ActivitiesViewModel : BaseNavigationViewModel
    {
        #region Commands

        /// <summary>
        /// Receives the clicked FilterItemViewModel as its parameter and runs SelectFilter with
        /// filter set to true, so a click both changes the selection and reruns FilterData.
        /// </summary>
        public ICommand SelectFilterCommand { get; private set; }

        #endregion

        #region Private Fields

        private readonly IEventAggregator _eventAggregator;

        private readonly Dictionary<ActivityType, Type> _activityTypeMap;

        /// <summary>
        /// Holds one filter object per activity type, created once in the constructor. Every list
        /// that GetOverdueFilters, GetUpcomingFilters and GetForReviewFilters returns points at
        /// these same instances rather than at copies.
        /// </summary>
        private readonly Dictionary<ActivityType, FilterItemViewModel> _allFilters;

        /// <summary>
        /// Cleared to null by FilterData each time it runs.
        /// </summary>
        private IEnumerable<object> _selectedActivities;
        private readonly string _currentVesselId;

        /// <summary>
        /// Holds the subset of _allFilters on offer now. It is replaced as a whole list by the Load
        /// methods, so change notification fires on a swap and not on a change to an item.
        /// </summary>
        private List<FilterItemViewModel> _filterItems;

        private FilterItemViewModel _selectedFilterItem;

        /// <summary>
        /// Set from outside. Each Navigate method expects it to hold the summary type that method
        /// casts to.
        /// </summary>
        private object _selectedActivity;
        #endregion
        public IEnumerable<object> SelectedActivities
        {
            get { return _selectedActivities; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when the new value
            // differs from the old one.
            set { Set(ref _selectedActivities, value, nameof(SelectedActivities)); }
        }
        public object SelectedActivity
        {
            get { return _selectedActivity; }
            set
            {
                Set(ref _selectedActivity, value, nameof(SelectedActivity));
            }
        }

        public List<FilterItemViewModel> FilterItems
        {
            get { return _filterItems; }
            set { Set(ref _filterItems, value, nameof(FilterItems)); }
        }

        public FilterItemViewModel SelectedFilterItem
        {
            get { return _selectedFilterItem; }
            set { Set(ref _selectedFilterItem, value, nameof(SelectedFilterItem)); }
        }

        #region Constructor

        /// <summary>
        /// _allFilters must exist before any Get or Load filter method runs, because those methods
        /// index it directly.
        /// </summary>
        public ActivitiesViewModel() : base("", "", null)
        {
            InitializeCommands();
            _activityTypeMap = CreateActivityTypeMap();
            _allFilters = CreateAllFilters();
        }

        #endregion

        #region Methods

        private void InitializeCommands()
        {
            SelectFilterCommand = new RelayCommand<FilterItemViewModel>(SelectFilterExecute);
        }
        private void SelectFilterExecute(FilterItemViewModel viewModel)
        {
            SelectFilter(viewModel, filter: true);
        }

        /// <summary>
        /// Refreshes
        /// </summary>
        private void Refresh()
        {
            // Clearing the busy state before adding it resets any earlier marks, so one
            // RemoveIsBusy ends this busy period. UpdateFilterCounts and FilterData both catch
            // their own exceptions, so RemoveIsBusy is still reached.
            ClearIsBusy();
            AddIsBusy();
            UpdateFilterCounts();
            FilterData();
            RemoveIsBusy();
        }
        #region Data Load

        private void LoadData()
        {
            TempDataService tempDataService = new TempDataService();
        }

        #endregion

        /// <summary>
        /// Updates the filter counts
        /// </summary>
        private void UpdateFilterCounts()
        {
            try
            {
                // Each filter object is shared by every list, so zeroing the seven entries here
                // resets the counts that all three filter sets show.
                foreach (var keyValuePair in _allFilters)
                {
                    keyValuePair.Value.Count = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the activity type map
        /// </summary>
        /// <returns>dictionary</returns>
        private Dictionary<ActivityType, Type> CreateActivityTypeMap()
        {
            return null;
        }

        /// <summary>
        /// Creates the filters of every activity type the overdue, upcoming and for-review lists
        /// offer; the lists share these objects, so their counts are shared.
        /// </summary>
        /// <returns>dictionary</returns>
        private Dictionary<ActivityType, FilterItemViewModel> CreateAllFilters()
        {
            // Seven entries, each keyed by its own FilterItemType. A dictionary initializer throws
            // ArgumentException if a key repeats, so a new type needs a key that is not already
            // present.
            return new Dictionary<ActivityType, FilterItemViewModel>
            {
                {ActivityType.PlannedMaintenance, new FilterItemViewModel
                {
                    FilterItemType = ActivityType.PlannedMaintenance,
                    IsEnabled = true,
                    Text = "Planned Maintenance"
                }},
                {ActivityType.Inspections, new FilterItemViewModel
                {
                    FilterItemType = ActivityType.Inspections,
                    IsEnabled = true,
                    Text = "Inspections"
                }},
                {ActivityType.Certificates, new FilterItemViewModel
                {
                    FilterItemType = ActivityType.Certificates,
                    IsEnabled = true,
                    Text = "Certificates"
                }},
                {ActivityType.Defects, new FilterItemViewModel
                {
                    FilterItemType = ActivityType.Defects,
                    IsEnabled = true,
                    Text = "Defects"
                }},
                {ActivityType.JobSafetyAnalysis, new FilterItemViewModel
                {
                    FilterItemType = ActivityType.JobSafetyAnalysis,
                    IsEnabled = true,
                    Text = "Job Safety Analysis"
                }},
                {ActivityType.Findings, new FilterItemViewModel
                {
                    FilterItemType = ActivityType.Findings,
                    IsEnabled = true,
                    Text = "Findings"
                }},
                {ActivityType.Approvalinspections, new FilterItemViewModel
                {
                    FilterItemType = ActivityType.Approvalinspections,
                    IsEnabled = true,
                    Text = "Approval Inspections"
                }}
            };
        }

        /// <summary>
        /// Gets the overdue filters
        /// </summary>
        /// <returns>overdue filters</returns>
        private List<FilterItemViewModel> GetOverdueFilters()
        {
            // Six entries: every type except Approvalinspections.
            return new List<FilterItemViewModel>()
            {
                _allFilters[ActivityType.PlannedMaintenance], _allFilters[ActivityType.Inspections], _allFilters[ActivityType.Certificates],
                _allFilters[ActivityType.Defects], _allFilters[ActivityType.JobSafetyAnalysis],_allFilters[ActivityType.Findings]
            };
        }
        /// <summary>
        /// Gets the upcoming filters
        /// </summary>
        /// <returns>upcoming filters</returns>
        private List<FilterItemViewModel> GetUpcomingFilters()
        {
            // Three entries: Planned Maintenance, Inspections and Job Safety Analysis.
            return new List<FilterItemViewModel>()
            {
                _allFilters[ActivityType.PlannedMaintenance], _allFilters[ActivityType.Inspections], _allFilters[ActivityType.JobSafetyAnalysis]
            };
        }

        /// <summary>
        /// Gets the for review filters
        /// </summary>
        /// <returns>for review filters</returns>
        private List<FilterItemViewModel> GetForReviewFilters()
        {
            // Four entries: Planned Maintenance, Inspections, Certificates and Approval
            // Inspections.
            return new List<FilterItemViewModel>()
            {
                _allFilters[ActivityType.PlannedMaintenance], _allFilters[ActivityType.Inspections],_allFilters[ActivityType.Certificates],_allFilters[ActivityType.Approvalinspections]
            };
        }

        /// <summary>
        /// Selects the filter
        /// </summary>
        /// <param name="filterType">type of the filter</param>
        /// <param name="publish">
        /// The publish.
        /// </param>
        private void SelectFilter(ActivityType filterType, bool publish = true)
        {
            // The indexer throws KeyNotFoundException for a type that CreateAllFilters did not
            // add. The call passes filter false, so the selection changes but FilterData does not
            // run.
            var filter = _allFilters[filterType];
            SelectFilter(filter, filter: false);
        }

        /// <summary>
        /// Selects the filter
        /// </summary>
        /// <param name="filterViewModel">The filter view model.</param>
        /// <param name="publish">
        /// The publish.
        /// </param>
        private void SelectFilter(FilterItemViewModel filterViewModel, bool publish = true, bool filter = false)
        {
            if (filterViewModel != null)
            {
                // Resets the busy state, since the selection change below may start new work.
                ClearIsBusy();

                // check if the filter to be selected exists on the lists of selectable filters, otherwise select the first one
                if (FilterItems.All(filterItem => filterItem.FilterItemType != filterViewModel.FilterItemType))
                {
                    filterViewModel = FilterItems[0];
                    publish = true;
                }
                SelectedFilterItem = filterViewModel;

                // Only the command path passes true. Selecting by type only moves the highlight.
                if (filter)
                {
                    FilterData();
                }
            }
        }

        private void LoadOverdueFilters()
        {
            // Gives a new list holding the shared filter objects. Call one of the Load methods
            // before SelectFilter, which reads FilterItems.
            FilterItems = GetOverdueFilters();
        }

        private void LoadUpcomingFilters()
        {
            FilterItems = GetUpcomingFilters();
        }

        private void LoadForReviewFilters()
        {
            FilterItems = GetForReviewFilters();
        }

        private void FilterData()
        {
            try
            {
                // With no selection, this falls back to the first offered filter. The catch below
                // also absorbs the exception First() throws on an empty or null FilterItems.
                var currentFilter = SelectedFilterItem != null ? SelectedFilterItem : FilterItems.First();

                SelectedActivities = null;
            }
            catch (System.Exception)
            {
            }
        }
        #region Navigate

        private void NavigateToMaintenance()
        {
            // SelectedActivity must be a WorkBasketDetail. The as cast gives null for any other
            // type, and the DueDate read below would then throw.
            var workBasketDetail = SelectedActivity as WorkBasketDetail;

            DateTime currentDate = DateTime.Now;

            // The window runs from one month before the due date to one day short of a month after
            // it. A due date on the 15th gives the 15th of the previous month through the 14th of
            // the following month.
            DateTime threeMonthBackDate = workBasketDetail.DueDate.AddMonths(-1);
            DateTime fromDate = threeMonthBackDate;
            DateTime toDate = workBasketDetail.DueDate.AddMonths(1).AddDays(-1);
            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = workBasketDetail.VesselName,
                Identifier = workBasketDetail.VesselId
            };

            var workBasketDetailRequest = new WorkBasketDetailRequest
            {
                FromDate = fromDate,
                ToDate = toDate,
                VesselId = workBasketDetail.VesselId,
                ShowCurrentMonthOverdue = true,
                ShowPreviousMonthsOverdue = true,
            };

            // The request carries the string keys of four job statuses, converted by
            // EnumsHelper.GetKeyValue: Open, PendingUE, SQCompleted and AUCompleted.
            var workOrderStatusKeys = new List<string>();
            workOrderStatusKeys.Add(EnumsHelper.GetKeyValue(JobStatus.Open));
            workOrderStatusKeys.Add(EnumsHelper.GetKeyValue(JobStatus.PendingUE));
            workOrderStatusKeys.Add(EnumsHelper.GetKeyValue(JobStatus.SQCompleted));
            workOrderStatusKeys.Add(EnumsHelper.GetKeyValue(JobStatus.AUCompleted));
            workBasketDetailRequest.WorkOrderStatusIds = workOrderStatusKeys;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(userMenuItem, workBasketDetailRequest,workBasketDetail.WorkOrderId,false,false);
        }

        private void NavigateToCriticalMaintenance()
        {
            // Builds the same date window, status keys and work-basket navigation as
            // NavigateToMaintenance, from a WorkBasketDetail selection.
            var workBasketDetail = SelectedActivity as WorkBasketDetail;
            DateTime currentDate = DateTime.Now;

            DateTime threeMonthBackDate = workBasketDetail.DueDate.AddMonths(-1);
            DateTime fromDate = threeMonthBackDate;
            DateTime toDate = workBasketDetail.DueDate.AddMonths(1).AddDays(-1);
            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = workBasketDetail.VesselName,
                Identifier = workBasketDetail.VesselId
            };

            var workBasketDetailRequest = new WorkBasketDetailRequest
            {
                FromDate = fromDate,
                ToDate = toDate,
                VesselId = workBasketDetail.VesselId,
                ShowCurrentMonthOverdue = true,
                ShowPreviousMonthsOverdue = true,
            };

            var workOrderStatusKeys = new List<string>();
            workOrderStatusKeys.Add(EnumsHelper.GetKeyValue(JobStatus.Open));
            workOrderStatusKeys.Add(EnumsHelper.GetKeyValue(JobStatus.PendingUE));
            workOrderStatusKeys.Add(EnumsHelper.GetKeyValue(JobStatus.SQCompleted));
            workOrderStatusKeys.Add(EnumsHelper.GetKeyValue(JobStatus.AUCompleted));
            workBasketDetailRequest.WorkOrderStatusIds = workOrderStatusKeys;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(userMenuItem, workBasketDetailRequest, workBasketDetail.WorkOrderId, false, false);
        }

        private void NavigateToInspections()
        {
            var inspectionDueSummary = SelectedActivity as InspectionsDueSummary;

            // Without a last occurrence there is no date to open, so navigation is skipped.
            if (!inspectionDueSummary.LastOccured.HasValue)
                return;
            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = inspectionDueSummary.VesselName,
                Identifier = inspectionDueSummary.VesselId
            };
            // LastOccured is passed as both the start date and the end date, so the inspection
            // module opens on that single date for that inspection.
            var inspectionsStartParameters = new InspectionsStartParameters(inspectionDueSummary.LastOccured, inspectionDueSummary.LastOccured, inspectionDueSummary.VesselId, inspectionDueSummary.LastOccurranceInspectionId,null,userMenuItem);

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStart(inspectionsStartParameters);
        }

        private void NavigateToApprovalInspections()
        {
            // Expects an InspectionSummary selection. DateFrom serves as both date bounds, and
            // VstId is passed in the position where NavigateToInspections passes the last
            // inspection id.
            var inspectionSummary = SelectedActivity as InspectionSummary;
            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = inspectionSummary.VesselName,
                Identifier = inspectionSummary.VesId
            };
            var inspectionsStartParameters = new InspectionsStartParameters(inspectionSummary.DateFrom,
               inspectionSummary.DateFrom, inspectionSummary.VesId, inspectionSummary.VstId, null, userMenuItem);

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStart(inspectionsStartParameters);
        }

        private void NavigateToFindings()
        {
            var findingSummary = SelectedActivity as FindingSummary;
            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = findingSummary.VesselName,
                Identifier = findingSummary.VesId
            };
            // Same call shape as NavigateToApprovalInspections, using the inspection date as both
            // bounds, plus an extra trailing string argument.
            var inspectionsStartParameters = new InspectionsStartParameters(findingSummary.InspectionDate,
                findingSummary.InspectionDate, findingSummary.VesId, findingSummary.VstId, null, userMenuItem, "FindingsTabViewModel");

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStart(inspectionsStartParameters);
        }

        private void NavigateToDefects()
        {
            var defectSummary = SelectedActivity as DefectSummary;
            DateTime currentDate = DateTime.Now;

            // Start of the current month. The ToDate below, the first of the next month minus one
            // day, is its last day; for example, a 30-day month gives the 1st through the 30th.
            DateTime currentMonthDate = new DateTime(currentDate.Year, currentDate.Month, 1);

            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = defectSummary.VesselName,
                Identifier = defectSummary.VesId
            };

            // Unlike the maintenance window, this window follows today's month and not the
            // selected defect's date.
            var defectWorkBasketResquest = new DefectWorkBasketResquest
            {
                FromDate = currentMonthDate,
                ToDate = currentMonthDate.AddMonths(1).AddDays(-1),
                VesselId = defectSummary.VesId
            };


            // These guards ensure AddRange below has a list to append to, however the request type
            // initialises Status and Category.
            if (defectWorkBasketResquest.Status == null)
            {
                defectWorkBasketResquest.Status = new List<string>();
            }
            if (defectWorkBasketResquest.Category == null)
            {
                defectWorkBasketResquest.Category = new List<string>();
            }

            defectWorkBasketResquest.IsOverdue = true;

            // Three fixed status codes are appended to whatever Status already holds.
            var statusList = new List<string>();
            statusList.Add("DWO");
            statusList.Add("RS");
            statusList.Add("CA");

            defectWorkBasketResquest.Status.AddRange(statusList);
            VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(userMenuItem, defectWorkBasketResquest, defectSummary.DwoId);
        }
        private void NavigateToCertification()
        {
            // Expects a CertificateDetails selection. ScrId is what goes into VesselCertificateId
            // here.
            var certificate = SelectedActivity as CertificateDetails;
            var certificatesStartParameter = new CertificatesStartParameter();
            certificatesStartParameter.VesselCertificateId = certificate.ScrId;
            certificatesStartParameter.IsFromVesselDashboard = true;
            // Filter is dereferenced directly, so it must already exist on a new
            // CertificatesStartParameter.
            certificatesStartParameter.Filter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
            {
                Identifier = certificate.VesselId,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(certificatesStartParameter);
        }

        private void NavigateToJobSafetyAnalysis()
        {
            var jobSafetyDetail = SelectedActivity as JobSafetyDetail;

            // All values are boxed into object under fixed string keys. Dictionary.Add would throw
            // on a repeated key, so each key appears once.
            var passingData = new Dictionary<string, object>();
            passingData.Add("VesselId", jobSafetyDetail.VesselId);
            passingData.Add("IsVesselClickedKey", false);
            passingData.Add("VesselName", jobSafetyDetail.VesselName);
            passingData.Add("IsFromVesselDashboard", true);
            passingData.Add("JobId", jobSafetyDetail.Id);
            passingData.Add("FromDate", jobSafetyDetail.StartDateTime);
            passingData.Add("ToDate", jobSafetyDetail.EndDateTime);

            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(passingData);
        }


        #endregion

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Reports true for every navigation context.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public async void OnNavigatedTo(INavigationContext navigationContext, Dictionary<string, object> parameters)
        {
            try
            {
                // This method is async void, so an exception escaping it could not be observed by
                // the caller. The catch keeps any failure from Refresh inside this method.
                Refresh();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}

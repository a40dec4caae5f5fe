/*
 * Drives an inspection-activity calendar that shows a daily, weekly, bi-weekly or monthly view for
 * one vessel or, when the vessel id is empty, for all vessels. Navigation supplies the view type
 * and the chosen activity types. FilterData then works out the date range, and GetAllActivities
 * fetches each activity type's summaries in parallel through its filter's RefreshDue delegate. The
 * per-period builders turn the flat summaries into dictionaries keyed by vessel id, with the key
 * "" holding all vessels, and the entry for the current vessel is assigned to the bound list for
 * that view. A version counter drops results from fetches that have since been superseded.
 */
using System;
using System.Collections.Concurrent;
using EvraTo.Framework.Common.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Custom;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Events;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar
{
    /// <summary>
    /// The view model stays subscribed to vessel-change and select-today events for its lifetime,
    /// and it is reused on every navigation because IsNavigationTarget returns true.
    /// </summary>
    internal class ActivitiesCalendarViewModel : BaseViewModel, INavigationAware
    {
        private readonly ActivitiesHelper _activitiesHelper;
        /// <summary>
        /// Holds the full set of eight activity-type filters, built once on the first navigation.
        /// _filters is either this same dictionary or a subset of it.
        /// </summary>
        private Dictionary<InspectionActivityType, FilterItemViewModel> _allFilters;
        private Dictionary<InspectionActivityType, FilterItemViewModel> _filters;
        private List<VesselDetailEventViewModel> _dailyEvents;
        private List<VesselActivityCountEventViewModel> _weeklyEvents;
        private List<TotalActivityCountEventViewModel> _monthlyEvents;
        /// <summary>
        /// Starts as "", which the builders use as the key for the all-vessels aggregate. A
        /// selected vessel id replaces it.
        /// </summary>
        private string _currentVesselId;
        private DateTime? _selectDay;
        private CalendarFilterItemType _selectedCalendarType;
        private IList<InspectionActivityType> _selectedFilters;
        private DateTime? _currentDate;
        private RelayCommand _currentDateChangeCommand;
        /// <summary>
        /// Incremented at the start of every FilterData call. A call whose captured value no longer
        /// matches after its await has been superseded and discards its results.
        /// </summary>
        private int _filterVersion;

        public ActivitiesCalendarViewModel(IEventAggregator eventAggregator)
        {
            _activitiesHelper = new ActivitiesHelper();
            _currentVesselId = "";
            // Each event gets the same treatment: ClearAllSubscriptions is called with this
            // class's name, the handler is subscribed, and the token is recorded with
            // AddEventAggregatorDetails under the event and class names.
            eventAggregator.GetEvent<VesselSelectionChangedEvent>().ClearAllSubscriptions("ActivitiesCalendarViewModel");
            var vesselSelectionSubscribeToken = eventAggregator.GetEvent<VesselSelectionChangedEvent>()
                .Subscribe(VesselSelectionChangedHandler);
            AddEventAggregatorDetails("VesselSelectionChangedEvent", "ActivitiesCalendarViewModel", vesselSelectionSubscribeToken);

            eventAggregator.GetEvent<SelectCurrentDayEvent>().ClearAllSubscriptions("ActivitiesCalendarViewModel");
            var selectCurrentDaySubscribeToken = eventAggregator.GetEvent<SelectCurrentDayEvent>()
                .Subscribe(SelectCurrentDayHandler);
            AddEventAggregatorDetails("SelectCurrentDayEvent", "ActivitiesCalendarViewModel", selectCurrentDaySubscribeToken);

            SelectDay = DateTime.Today;
            LoadData();
        }

        public DateTime? SelectDay
        {
            get => _selectDay;
            set => Set(ref _selectDay, value);
        }

        public CalendarFilterItemType SelectedCalendarType
        {
            get => _selectedCalendarType;
            set => Set(ref _selectedCalendarType, value);
        }

        public List<VesselDetailEventViewModel> DailyEvents
        {
            get => _dailyEvents;
            set => Set(ref _dailyEvents, value);
        }

        public List<VesselActivityCountEventViewModel> WeeklyEvents
        {
            get => _weeklyEvents;
            set => Set(ref _weeklyEvents, value);
        }

        public List<TotalActivityCountEventViewModel> MonthlyEvents
        {
            get => _monthlyEvents;
            set => Set(ref _monthlyEvents, value);
        }

        public DateTime? CurrentDate
        {
            get => _currentDate;
            set => Set(ref _currentDate, value);
        }

        /// <summary>
        /// Created lazily on first access and cached. Cleanup nulls the field, so a later access
        /// builds a new command.
        /// </summary>
        public RelayCommand CurrentDateChangeCommand =>
            _currentDateChangeCommand ?? (_currentDateChangeCommand = new RelayCommand(CurrentDateChange, CanCurrentDateChange));

        /// <summary>
        /// Re-queries for the current vessel, view type and filter subset. It relies on CurrentDate
        /// having been moved already and on _filters having been set by OnNavigatedTo.
        /// </summary>
        public void CurrentDateChange()
        {
            FilterData(_currentVesselId, SelectedCalendarType, _filters);
        }

        public bool CanCurrentDateChange()
        {
            return true;
        }

        private void VesselSelectionChangedHandler(string vesselId)
        {
            // The id is stored before filtering because AddtoActivities reads _currentVesselId
            // rather than taking the id as a parameter.
            _currentVesselId = vesselId;
            FilterData(_currentVesselId, SelectedCalendarType, _filters);
        }

        private void SelectCurrentDayHandler(object obj)
        {
            // SelectDay is set to today and then cleared, so the next request to select today is
            // again a change from null.
            SelectDay = DateTime.Today;
            // Reset day to make sure correct CurrentDate is still changeable by user
            SelectDay = null;
        }

        private void CreateAllFilters()
        {
            // Each filter is keyed by its own activity type, and every one starts enabled. The
            // Text values are the display labels.
            _allFilters = new Dictionary<InspectionActivityType, FilterItemViewModel>
            {
                {InspectionActivityType.InternalAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.InternalAudit,
                    IsEnabled = true,
                    Text = "Internal Audit"
                }},
                {InspectionActivityType.ExternalAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.ExternalAudit,
                    IsEnabled = true,
                    Text = "External Audit"
                }},
                {InspectionActivityType.Flag, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Flag,
                    IsEnabled = true,
                    Text = "Flag"
                }},
                {InspectionActivityType.EnvironmentalCompliance, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.EnvironmentalCompliance,
                    IsEnabled = true,
                    Text = "Env. Compliance"
                }},
                {InspectionActivityType.Navigation, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Navigation,
                    IsEnabled = true,
                    Text = "Navigation"
                }},
                {InspectionActivityType.PortState, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.PortState,
                    IsEnabled = true,
                    Text = "PSC"
                }},
                {InspectionActivityType.OilMajorVetting, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.OilMajorVetting,
                    IsEnabled = true,
                    Text = "OMV"
                }},
                {InspectionActivityType.CDI, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.CDI,
                    IsEnabled = true,
                    Text = "CDI"
                }}
            };
        }

        private void LoadData()
        {
        }

        private Dictionary<string, List<VesselDetailEventViewModel>> CreateAllDailyEvents(
            List<InspectionActivitySummary> activities)
        {
            // Dates are truncated to midnight so that they match the per-date comparison
            // activity.Date.Date == date in CreateDailyEventsById.
            var allVessels = activities.Select(activity => activity.VesselId).Distinct();
            var allDates = activities.Select(activity => activity.Date.Date).Distinct().ToList();
            var dailyEvents = new Dictionary<string, List<VesselDetailEventViewModel>>();
            foreach (var vesselId in allVessels)
            {
                // Each vessel is scanned against every date in the batch. Dates on which the
                // vessel has no activity produce no entry, because CreateDailyEventsById skips
                // empty days.
                dailyEvents.Add(vesselId, CreateDailyEventsById(vesselId, activities, allDates));
            }

            var dailyAllEvents = new List<VesselDetailEventViewModel>();
            foreach (var dailyEvent in dailyEvents)
            {
                dailyAllEvents.AddRange(dailyEvent.Value);
            }

            // The "" key holds the concatenation of every vessel's daily entries, so the
            // all-vessels view lists per-vessel cards rather than merged totals.
            dailyEvents.Add("", dailyAllEvents);
            return dailyEvents;
        }

        private Dictionary<string, List<VesselActivityCountEventViewModel>> CreateAllWeeklyEvents(List<InspectionActivitySummary> activities)
        {
            var allVessels = activities.GroupBy(x => x.VesselId).Select(x => x.Key).ToList();
            // As in the daily path, these dates are normalized to midnight, which the per-date
            // builders need because they compare activity.Date.Date == date.
            var allDates = activities.GroupBy(x => x.Date.Date).Select(x => x.Key).ToList();

            // The "" entry is built by CreateWeeklyEventsById with counts across all vessels and
            // no Description. Each vessel entry then counts only that vessel's activities and
            // carries its name.
            var weeklyEvents = new Dictionary<string, List<VesselActivityCountEventViewModel>>
            {
                {"", CreateWeeklyEventsById("", activities, allDates)}
            };
            foreach (var vesselId in allVessels)
            {
                weeklyEvents.Add(vesselId, CreateWeeklyEventsById(vesselId, activities, allDates));
            }

            return weeklyEvents;
        }

        private Dictionary<string, List<TotalActivityCountEventViewModel>> CreateAllMonthlyEvents(List<InspectionActivitySummary> activities)
        {
            var allVessels = activities.GroupBy(x => x.VesselId).Select(x => x.Key).ToList();
            // Same midnight-normalized grouping as the weekly builder.
            var allDates = activities.GroupBy(x => x.Date.Date).Select(x => x.Key).ToList();

            var monthlyEvents = new Dictionary<string, List<TotalActivityCountEventViewModel>>
            {
                {"", CreateMonthlyEventsById("", activities, allDates)}
            };
            foreach (var vesselId in allVessels)
            {
                monthlyEvents.Add(vesselId, CreateMonthlyEventsById(vesselId, activities, allDates));
            }

            return monthlyEvents;
        }

        /// <summary>
        /// Derives monthly totals from already built weekly entries. For each key it groups the
        /// entries by day, and ActivityCount is the number of weekly entries on that day, not the
        /// sum of their counts. For example, InternalAudit with a count of 3 plus Flag with a count
        /// of 1 on the same day gives an ActivityCount of 2. A null input returns an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, List<TotalActivityCountEventViewModel>> CreateAllMonthlyEvents(
            Dictionary<string, List<VesselActivityCountEventViewModel>> allWeeklyEvents)
        {
            var allmonthlyEvents = new Dictionary<string, List<TotalActivityCountEventViewModel>>();
            if (allWeeklyEvents != null)
            {
                foreach (var vesselWeeklyEventsPair in allWeeklyEvents)
                {
                    var monthlyEvents = new List<TotalActivityCountEventViewModel>();
                    var monthlyEventDays = vesselWeeklyEventsPair.Value.GroupBy(evt => evt.Date.Date);
                    foreach (var activitiesGroup in monthlyEventDays)
                    {
                        monthlyEvents.Add(new TotalActivityCountEventViewModel
                        {
                            Date = activitiesGroup.Key,
                            ActivityCount = activitiesGroup.Count(),
                            VesselEvents = activitiesGroup.ToList()
                        });
                    }

                    allmonthlyEvents.Add(vesselWeeklyEventsPair.Key, monthlyEvents);
                }
            }

            return allmonthlyEvents;
        }

        /// <summary>
        /// Produces at most one entry per date for this vessel. Each entry holds one
        /// VesselActivityDetailViewModel per activity type, listing the Id and Details of each
        /// matching activity. With a null activities or dates argument the result is an empty list.
        /// </summary>
        private List<VesselDetailEventViewModel> CreateDailyEventsById(string vesselId, List<InspectionActivitySummary> activities,
            IEnumerable<DateTime> dates)
        {
            var dailyEvents = new List<VesselDetailEventViewModel>();
            if (activities != null && dates != null)
            {
                foreach (var date in dates)
                {
                    var newVessel = new VesselDetailEventViewModel
                    {
                        Date = date.Date,
                        VesselActivityDetails = new List<VesselActivityDetailViewModel>()
                    };
                    var filteredActivities = activities.Where(activity => activity.Date.Date == date && activity.VesselId == vesselId);
                    var groupedByActivityTypes = filteredActivities.GroupBy(activity => activity.ActivityType);
                    foreach (var activityTypeGroup in groupedByActivityTypes)
                    {
                        var newVesselActivity = new VesselActivityDetailViewModel
                        {
                            ActivityType = activityTypeGroup.Key,
                            Activities = activityTypeGroup.Select(typeGroupItem => new ActivityDetailViewModel()
                            {
                                Id = typeGroupItem.Id,
                                Description = typeGroupItem.Details
                            }).ToList()
                        };
                        newVessel.VesselActivityDetails.Add(newVesselActivity);
                    }

                    // The vessel name is looked up only when the day has details, so
                    // FirstOrDefault is sure to find a matching activity at that point and the
                    // property access cannot hit null.
                    if (newVessel.VesselActivityDetails.Count > 0)
                    {
                        newVessel.VesselName = activities.FirstOrDefault(activity => activity.VesselId == vesselId).VesselName;
                        dailyEvents.Add(newVessel);
                    }
                }
            }

            return dailyEvents;
        }

        /// <summary>
        /// Yields one count entry per date and activity type. With a vessel id of "", the count
        /// covers every vessel. Otherwise it covers only that vessel's activities and uses its name
        /// as the Description. Groups left with a count of zero are dropped, so the list holds only
        /// non-empty cells.
        /// </summary>
        private List<VesselActivityCountEventViewModel> CreateWeeklyEventsById(string vesselId, List<InspectionActivitySummary> activities,
            IEnumerable<DateTime> dates)
        {
            var weeklyEvents = new List<VesselActivityCountEventViewModel>();
            if (activities != null && dates != null)
            {
                foreach (var date in dates)
                {
                    // The activities list is scanned again for every date, so the work grows with
                    // dates times activities.
                    var activitiesTypeByDate = activities.Where(activity => activity.Date.Date == date).GroupBy(activity => activity.ActivityType);
                    foreach (var activitiesTypeByDateGroup in activitiesTypeByDate)
                    {
                        var activityTypeByDateGroup = new VesselActivityCountEventViewModel()
                        {
                            ActivityType = activitiesTypeByDateGroup.Key,
                            Date = date
                        };
                        if (vesselId == "")
                        {
                            activityTypeByDateGroup.ActivityCount = activitiesTypeByDateGroup.Count();
                        }
                        else
                        {
                            var filteredItems = activitiesTypeByDateGroup.Where(item => item.VesselId == vesselId).ToList();
                            if (filteredItems != null && filteredItems.Count > 0)
                            {
                                activityTypeByDateGroup.ActivityCount = filteredItems.Count;
                                activityTypeByDateGroup.Description = filteredItems[0].VesselName;
                            }
                        }

                        if (activityTypeByDateGroup.ActivityCount > 0)
                        {
                            weeklyEvents.Add(activityTypeByDateGroup);
                        }
                    }
                }
            }

            return weeklyEvents;
        }

        /// <summary>
        /// Builds one entry per date and activity type, not per date. Each VesselEvents child
        /// covers only the selected vessel's activities and carries that vessel's count.
        /// </summary>
        private List<TotalActivityCountEventViewModel> CreateMonthlyEventsById(string vesselId, List<InspectionActivitySummary> activities,
            IEnumerable<DateTime> dates)
        {
            var monthlyEvents = new List<TotalActivityCountEventViewModel>();
            if (activities != null && dates != null)
            {
                foreach (var date in dates)
                {
                    var activitiesTypeByDate = activities.Where(activity => activity.Date.Date == date).GroupBy(activity => activity.ActivityType);
                    foreach (var activitiesTypeByDateGroup in activitiesTypeByDate)
                    {
                        var activityTypeByDateGroup = new TotalActivityCountEventViewModel()
                        {
                            Date = date
                        };
                        if (vesselId == "")
                        {
                            activityTypeByDateGroup.ActivityCount = activitiesTypeByDateGroup.Count();
                        }
                        else
                        {
                            var filteredItems = activitiesTypeByDateGroup.Where(item => item.VesselId == vesselId).ToList();
                            if (filteredItems != null && filteredItems.Count > 0)
                            {
                                activityTypeByDateGroup.ActivityCount = filteredItems.Count;
                            }
                        }

                        // Children use the raw activity timestamp, not the midnight-normalized
                        // date, and each child repeats the group's count. For example, a day with
                        // three InternalAudit activities, two of them on vessel A, gives an ""
                        // entry with count 3 and three children showing 3, and an A entry with
                        // count 2 and two children showing 2.
                        activityTypeByDateGroup.VesselEvents = activitiesTypeByDateGroup.Where(x => vesselId == "" || x.VesselId == vesselId).Select(x =>
                                                                   new VesselActivityCountEventViewModel()
                                                                   {
                                                                       Date = x.Date,
                                                                       Description = x.Details,
                                                                       ActivityType = x.ActivityType,
                                                                       ActivityCount = activityTypeByDateGroup.ActivityCount
                                                                   })
                                                               .ToList();
                        if (activityTypeByDateGroup.ActivityCount > 0)
                        {
                            monthlyEvents.Add(activityTypeByDateGroup);
                        }
                    }
                }
            }

            return monthlyEvents;
        }

        /// <summary>
        /// Called fire-and-forget from the command, the event handler and navigation, so
        /// overlapping calls can finish out of order; only the most recent call sets the bound
        /// lists.
        /// </summary>
        private async Task FilterData(string vesselId, CalendarFilterItemType calendarType,
            Dictionary<InspectionActivityType, FilterItemViewModel> filters)
        {
            // MinValue and MaxValue are only initial values. Every handled view type overwrites
            // both before the fetch, and any other type leaves all bound lists untouched.
            var from = DateTime.MinValue;
            var to = DateTime.MaxValue;
            var version = ++_filterVersion;

            switch (calendarType)
            {
                case CalendarFilterItemType.Daily:
                    // CurrentDate.Value throws if CurrentDate is null, so OnNavigatedTo must
                    // default it before any filtering. The range runs from that instant to one
                    // second before the next day, which is 00:00:00 through 23:59:59 when
                    // CurrentDate is at midnight.
                    from = CurrentDate.Value;
                    to = CurrentDate.Value.AddDays(1).AddSeconds(-1);
                    var dailyActivities = await GetAllActivities(filters, from, to);
                    // This check comes after the await, so a stale call returns before it builds
                    // or assigns anything. Only the list for the chosen view type is replaced, and
                    // the other lists keep whatever earlier calls set.
                    if (version != _filterVersion) return;
                    var dailyEvents = CreateAllDailyEvents(dailyActivities);
                    DailyEvents = dailyEvents.TryGetValue(vesselId, out var vesselDailyEvents)
                        ? vesselDailyEvents
                        : new List<VesselDetailEventViewModel>();
                    break;
                case CalendarFilterItemType.Weekly:
                {
                    // The range starts at the date StartOfWeek returns for Sunday and spans seven
                    // days less one second. From a midnight Sunday, that covers Sunday 00:00:00
                    // through Saturday 23:59:59.
                    var sunday = CurrentDate.Value.StartOfWeek(DayOfWeek.Sunday);
                    from = sunday;
                    to = sunday.AddDays(7);
                    to = to.AddSeconds(-1);
                    var activities = await GetAllActivities(filters, from, to);
                    if (version != _filterVersion) return;
                    var weeklyEvents = CreateAllWeeklyEvents(activities);
                    var vesselWeeklyEvents = weeklyEvents.TryGetValue(vesselId, out var weeklyFound)
                        ? weeklyFound
                        : new List<VesselActivityCountEventViewModel>();
                    // The result is restricted again to the selected filter types, although the
                    // fetch already asked only for those types.
                    WeeklyEvents = vesselWeeklyEvents.Where(item => filters.Keys.Contains(item.ActivityType)).ToList();
                    break;
                }
                case CalendarFilterItemType.BiWeekly:
                {
                    // The bi-weekly view uses the same Sunday start with a fourteen-day span, and
                    // it writes into WeeklyEvents like the weekly view does.
                    var sunday = CurrentDate.Value.StartOfWeek(DayOfWeek.Sunday);
                    from = sunday;
                    to = sunday.AddDays(14);
                    to = to.AddSeconds(-1);
                    var activities = await GetAllActivities(filters, from, to);
                    if (version != _filterVersion) return;
                    var weeklyEvents = CreateAllWeeklyEvents(activities);
                    var vesselWeeklyEvents = weeklyEvents.TryGetValue(vesselId, out var weeklyFound)
                        ? weeklyFound
                        : new List<VesselActivityCountEventViewModel>();
                    WeeklyEvents = vesselWeeklyEvents.Where(item => filters.Keys.Contains(item.ActivityType)).ToList();
                    break;
                }
                case CalendarFilterItemType.Monthly:
                    // The range covers the whole calendar month of CurrentDate, from the 1st at
                    // 00:00:00 to one second before the next month begins. For a 30-day month,
                    // that ends on the 30th at 23:59:59.
                    from = new DateTime(CurrentDate.Value.Year, CurrentDate.Value.Month, 1);
                    to = from.AddMonths(1);
                    to = to.AddSeconds(-1);
                    var monthlyActivities = await GetAllActivities(filters, from, to);
                    if (version != _filterVersion) return;
                    var monthlyEvents = CreateAllMonthlyEvents(monthlyActivities);
                    MonthlyEvents = monthlyEvents.TryGetValue(vesselId, out var vesselMonthlyEvents)
                        ? vesselMonthlyEvents
                        : new List<TotalActivityCountEventViewModel>();
                    break;
            }
        }

        /// <summary>
        /// Starts one AddtoActivities task per filter without awaiting it. It then polls every 50
        /// ms until the bag holds one list per filter, or until 200 polls have passed, which is
        /// about ten seconds. A filter whose fetch throws adds nothing to the bag, so the loop then
        /// runs until the poll limit.
        /// </summary>
        private async Task<List<InspectionActivitySummary>> GetAllActivities(Dictionary<InspectionActivityType, FilterItemViewModel> filters,
            DateTime from, DateTime to)
        {
            var bag = new ConcurrentBag<List<InspectionActivitySummary>>();
            var activities = new List<InspectionActivitySummary>();
            foreach (var filter in filters)
            {
                AddtoActivities(filter, bag, from, to);
            }

            var counter = 0;
            while (bag.Count < filters.Count && counter < 200)
            {
                await Task.Delay(50);
                counter++;
            }

            // Enumerating a ConcurrentBag takes a snapshot, so lists added after the wait ends are
            // not included. The order of the lists, and therefore of the merged activities, is not
            // fixed.
            foreach (var col in bag)
            {
                activities.AddRange(col);
            }

            return activities;
        }

        /// <summary>
        /// Adds exactly one list to the bag on a normal outcome. A filter with no value or no
        /// RefreshDue contributes an empty list, so the completion count in GetAllActivities can
        /// still reach filters.Count.
        /// </summary>
        private async Task AddtoActivities(KeyValuePair<InspectionActivityType, FilterItemViewModel> filter,
            ConcurrentBag<List<InspectionActivitySummary>> bag, DateTime from, DateTime to)
        {
            try
            {
                if (filter.Value != null && filter.Value.RefreshDue != null)
                {
                    // RefreshDue receives the field _currentVesselId at the moment it is called,
                    // not the vesselId that was passed to FilterData.
                    var activities = await filter.Value.RefreshDue(_currentVesselId, from, to);
                    bag.Add(activities);
                }
                else
                {
                    bag.Add(new List<InspectionActivitySummary>());
                }
            }
            catch
            {
                // ignored
            }
        }

        #region INavigationAware
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// The steps run in a required order: filters are created and CurrentDate is defaulted
        /// before FilterData reads them. The navigation parameters must hold a
        /// CalendarFilterItemType and an IList of activity types under the keys shown.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (DailyEvents == null || WeeklyEvents == null)
                LoadData();
            if (_allFilters == null) CreateAllFilters();
            if (!CurrentDate.HasValue) CurrentDate = DateTime.Today;
            var selectedCalendarItem = (CalendarFilterItemType) navigationContext.Parameters["CalendarFilterItemViewModel"];
            _selectedFilters = (IList<InspectionActivityType>) navigationContext.Parameters["FilterItemViewModel"];
            // An empty selection means all filter types. Otherwise _filters is a new dictionary
            // that shares the same FilterItemViewModel instances with _allFilters.
            _filters = _selectedFilters.Any()
                ? _allFilters.Where(x => _selectedFilters.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value)
                : _allFilters;
            // The fetch is given the incoming view type directly, because SelectedCalendarType is
            // only updated on the next line. FilterData runs synchronously up to its first await,
            // so the fetches start before the view-type change is announced.
            FilterData(_currentVesselId, selectedCalendarItem, _filters);

            SelectedCalendarType = selectedCalendarItem;
        }

        /// <summary>
        /// Each collection is cleared before it is dropped. _selectedFilters is the same list
        /// object taken from the navigation parameters, so clearing it also empties the caller's
        /// list. When _filters is _allFilters, the second Clear operates on a dictionary that is
        /// already empty.
        /// </summary>
        public override void Cleanup()
        {
            if (_allFilters != null)
            {
                _allFilters.Clear();
                _allFilters = null;
            }

            if (_filters != null)
            {
                _filters.Clear();
                _filters = null;
            }

            if (_dailyEvents != null)
            {
                _dailyEvents.Clear();
                _dailyEvents = null;
            }

            if (_weeklyEvents != null)
            {
                _weeklyEvents.Clear();
                _weeklyEvents = null;
            }

            if (_monthlyEvents != null)
            {
                _monthlyEvents.Clear();
                _monthlyEvents = null;
            }

            if (_selectedFilters != null)
            {
                _selectedFilters.Clear();
                _selectedFilters = null;
            }

            _currentDateChangeCommand = null;
            base.Cleanup();
        }
        #endregion INavigationAware
    }
}

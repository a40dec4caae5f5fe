/*
 * Backs a screen for viewing or editing the latest counter reading of a vessel component, shown
 * alongside the component hierarchy, header details and a dated graph of past readings.
 * RefreshAsync reads the ids from a navigation dictionary and loads the vessel header, hierarchy,
 * component details and counter detail concurrently. Only then does it build the editable
 * CounterComponent from the loaded counter detail, so that step must follow the load. It then
 * creates the scrolling history list and selects the first period, whose setter computes a date
 * window and fetches the graph points. Edits to the detail, the reading or any fuel reading
 * re-evaluate SaveCommand, and a successful save sends a message keyed by the parent id and closes
 * the view.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    using System;
    using System.Threading;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.ComponentModel;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Telerik.Windows.Controls.ChartView;
    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

    /// <summary>
    /// View model for a navigable screen titled "Edit" or "View". IsViewMode comes from the
    /// navigation parameter and decides both the title and whether the reading date may be edited.
    /// </summary>
    public class ComponentCounterEditViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Ids read from the navigation parameter in RefreshAsync. They stay null until then, and
        /// each loader skips its service call when its id is blank.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Identifies the counter record. It is used to load the counter detail, the scrolling
        /// history and the graph points, and it is the payload of the message sent after a save.
        /// </summary>
        private string _componentRunTimeId;
        /// <summary>
        /// Used only as the Messenger token after a successful save, so only recipients registered
        /// with that token receive the run-time id.
        /// </summary>
        private string _parentId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        /// <summary>
        /// Holds every value of the period enum; RefreshAsync selects the first one on each
        /// refresh.
        /// </summary>
        private List<ComponentCounterHistoryPeriod> _periods;
        /// <summary>
        /// Nullable so Cleanup can clear it; a null period stops OnSelectedPeriodChange from
        /// loading the graph.
        /// </summary>
        private ComponentCounterHistoryPeriod? _selectedPeriod;
        private SearchCounterHistoryResponseViewModel _selectedDataPoint;
        private ComponentCounterDetailViewModel _componentCounterDetail;
        private ComponentCounterHistoryScrollCollectionViewModel _componentHistoryList;
        private ComponentCounterReadingViewModel _counterComponent;
        /// <summary>
        /// Choices for the history list size: key 1 loads the top 50 entries and key 2 loads all of
        /// them.
        /// </summary>
        private Dictionary<int, string> _viewHistory;
        /// <summary>
        /// Key into _viewHistory. A value of 1 maps to RefreshHistory(false) and any other value
        /// maps to RefreshHistory(true).
        /// </summary>
        private int _selectedItem;
        /// <summary>
        /// Upper limit chosen from the counter's interval type. It keeps its previous value (0 at
        /// first) for any interval type other than hours, events or revolutions.
        /// </summary>
        private int _maximumValue;
        /// <summary>
        /// Date window for the graph: _maxDate is the counter's reading date and _minDate lies one
        /// selected period before it.
        /// </summary>
        private DateTime _minDate;
        private DateTime? _maxDate;

        /// <summary>
        /// Points shown on the chart. The collection is replaced as a whole on each period change
        /// and left null when the service returns nothing.
        /// </summary>
        private SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> _componentHistoryListForGraph;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the vessel header detail</summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// getter and setter for component Hierarchy.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        /// <summary>
        /// getter and setter for component Details.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        /// <summary>
        /// getter and setter for periods
        /// </summary>
        public List<ComponentCounterHistoryPeriod> Periods
        {
            get => _periods;
            set => Set(() => Periods, ref _periods, value);
        }
        /// <summary>
        /// getter and setter for selected period
        /// </summary>
        public ComponentCounterHistoryPeriod? SelectedPeriod
        {
            get => _selectedPeriod;
            set
            {
                // Set returns false when the value is unchanged, so reselecting the same period
                // does not refetch the graph. For the same reason, RefreshAsync reloads the graph
                // only when the first period was not already selected.
                if (Set(() => SelectedPeriod, ref _selectedPeriod, value))
                {
                    OnSelectedPeriodChange();
                }
            }
        }
        /// <summary>
        /// getter and setter for selected datapoint
        /// </summary>
        public SearchCounterHistoryResponseViewModel SelectedDataPoint
        {
            get => _selectedDataPoint;
            set => Set(() => SelectedDataPoint, ref _selectedDataPoint, value);
        }

        /// <summary>
        /// Getter and Setter for Component Counter Detail
        /// </summary>
        public ComponentCounterDetailViewModel ComponentCounterDetail
        {
            get => _componentCounterDetail;
            set => Set(() => ComponentCounterDetail, ref _componentCounterDetail, value);
        }

        /// <summary>
        /// getter and setter for the component history
        /// </summary>       
        public ComponentCounterHistoryScrollCollectionViewModel ComponentHistoryList
        {
            get => _componentHistoryList;
            set
            {
                Set(() => ComponentHistoryList, ref _componentHistoryList, value);
            }
        }

        /// <summary>
        /// getter and setter for the counter component
        /// </summary>
        public ComponentCounterReadingViewModel CounterComponent
        {
            get => _counterComponent;
            set => Set(() => CounterComponent, ref _counterComponent, value);
        }

        /// <summary>
        /// Gets or sets the view history.
        /// </summary>
        /// <value>The view history.</value>
        public Dictionary<int, string> ViewHistory
        {
            get { return _viewHistory; }
            set
            {
                Set(() => ViewHistory, ref _viewHistory, value);
            }
        }
        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public int SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Switching between Top 50 and View All reloads the scrolling history. In the
                // constructor the list does not exist yet, so the first assignment only stores the
                // value.
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    OnSelectedItemChange();
                }
            }
        }

        /// <summary>
        /// getter and setter for maximum value
        /// </summary>       
        public int MaximumValue
        {
            get => _maximumValue;
            set
            {
                Set(() => MaximumValue, ref _maximumValue, value);
            }
        }

        /// <summary>
        /// getter and setter for Min Date
        /// </summary>     
        public DateTime MinDate
        {
            get => _minDate;
            set
            {
                Set(() => MinDate, ref _minDate, value);
            }
        }
        /// <summary>
        /// getter and setter for Max Date
        /// </summary>
        public DateTime? MaxDate
        {
            get => _maxDate;
            set
            {
                Set(() => MaxDate, ref _maxDate, value);
            }
        }
        /// <summary>
        /// getter and setter for history list for graph
        /// </summary>       
        public SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> ComponentHistoryListForGraph
        {
            get => _componentHistoryListForGraph;
            set
            {
                Set(() => ComponentHistoryListForGraph, ref _componentHistoryListForGraph, value);
            }
        }

        /// <summary>
        /// getter and setter for isviewmode
        /// </summary>       
        public bool IsViewMode
        {
            get => _isViewMode;
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// getter for CumulativeColumnHeaderName
        /// </summary>       
        public string CumulativeColumnHeaderName
        {
            get
            {
                // Has no setter; GetComponentCounterDetail writes the field and raises the change
                // notification by hand.
                return _cumulativeColumnHeaderName;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the Navigation Command
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // The commands are created on first access and nulled in Cleanup, so any access
                // after cleanup builds a new instance.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        /// <summary>
        /// Gets the Navigation Command
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        /// <summary>
        /// Gets the save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is re-queried whenever RaiseCommandChanges runs. The detail, the reading
                // and each fuel reading trigger that on any property change.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        /// <summary>
        /// Gets the trackball info update command
        /// </summary>
        public RelayCommand<TrackBallInfoEventArgs> TrackBallInfoUpdateCommand
        {
            // Bound to the chart's trackball; each update sets SelectedDataPoint to the nearest
            // point's item.
            get { return _trackBallInfoUpdateCommand ?? (_trackBallInfoUpdateCommand = new RelayCommand<TrackBallInfoEventArgs>(DisplayDataPointInfo)); }
        }

        #endregion

        #region Private member variables
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _saveCommand;
        private bool _isViewMode;
        private string _cumulativeColumnHeaderName;
        private RelayCommand<TrackBallInfoEventArgs> _trackBallInfoUpdateCommand;
        #endregion

        #region Constructors

        public ComponentCounterEditViewModel()
           : base("Edit", "Edit", new ResourceIcon(""))
        {
            ViewHistory = new Dictionary<int, string>();
            ViewHistory.Add(1, "Top 50");
            ViewHistory.Add(2, "View All");
            // The value changes from 0 to 1, so the setter runs OnSelectedItemChange, which
            // returns at once because ComponentHistoryList is still null.
            SelectedItem = 1;
            // Lists all values of the enum; the design-mode branch below overwrites this with four
            // fixed periods.
            Periods = Enum.GetValues(typeof(ComponentCounterHistoryPeriod)).OfType<ComponentCounterHistoryPeriod>().ToList();

            // Design-time sample data only; at run time the view stays empty until RefreshAsync
            // supplies the ids.
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();

                //Component Hierarchy
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Main Engine"
                    }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Cylinder Units"
                    }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Cylinder Cover"
                    }, context)
                };

                //Component Details

                ComponentDetails = new ComponentSearchResponseViewModel(context)
                {
                    ComponentCode = "ME01",
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                //Period Components
                ComponentHistoryList = new ComponentCounterHistoryScrollCollectionViewModel();

                Periods = new List<ComponentCounterHistoryPeriod>()
                {
                    ComponentCounterHistoryPeriod.SixMonths,
                    ComponentCounterHistoryPeriod.TwelveMonths,
                    ComponentCounterHistoryPeriod.TwoYears,
                    ComponentCounterHistoryPeriod.ThreeYears
                };
                SelectedPeriod = Periods.FirstOrDefault();
                ConvertComponentDetailToComponentCounterReading();
            }
        }

        #endregion

        public override async Task RefreshAsync(object parameter)
        {
            // Expects a dictionary with the keys VesselId, ComponentId, ComponentRunTimeId,
            // ParentId and IsViewMode. A missing key throws KeyNotFoundException and a null value
            // throws on ToString. Any other kind of parameter keeps the ids from the previous
            // refresh.
            var entity = parameter as Dictionary<string, object>;
            if (entity != null)
            {
                _vesselId = entity["VesselId"].ToString();
                _componentId = entity["ComponentId"].ToString();
                _componentRunTimeId = entity["ComponentRunTimeId"].ToString();
                _parentId = entity["ParentId"].ToString();
                // Convert.ToBoolean accepts a bool or a string such as "True"; a null value gives
                // false, which means edit mode.
                IsViewMode = Convert.ToBoolean(entity["IsViewMode"]);
            }
            Title = IsViewMode ? "View" : "Edit";
            // Awaited first because GetPreviousComponentReading builds the editable reading from
            // ComponentCounterDetail, which this load sets.
            await GetViewDataAsync();
            GetPreviousComponentReading();

            // A new history list is created on each refresh with the current run-time id, and its
            // refresh-complete callback is routed back through OnAllDataLoaded.
            ComponentHistoryList = new ComponentCounterHistoryScrollCollectionViewModel(NavigationContext, _componentRunTimeId)
            {
                OnRefreshComplete = OnAllDataLoaded
            };
            // Top 50 (key 1) passes false; View All passes true.
            ComponentHistoryList.RefreshHistory(SelectedItem == 1 ? false : true);

            if (Periods != null)
            {
                // Selecting a period triggers OnSelectedPeriodChange, which needs the
                // ComponentCounterDetail loaded above to compute the date window.
                SelectedPeriod = Periods.FirstOrDefault();
            }
        }

        private void OnAllDataLoaded()
        {
            // The list is null once Cleanup has run, so the callback checks it before forwarding.
            if (ComponentHistoryList != null)
                ComponentHistoryList.OnAllDataLoaded();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field rather than the property so that notifying does not create the
            // command.
            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // The view may close only once a reading has been built and while that reading reports
            // it is not busy. Until RefreshAsync has built it, CounterComponent is null and
            // closing is refused.
            return CounterComponent != null && !CounterComponent.IsBusy;
        }

        public override bool Validate()
        {
            bool isValid = true;

            if (CounterComponent != null && CounterComponent.ComponentFuelCounterReadings != null)
            {
                if (CounterComponent.ComponentFuelCounterReadings.Any())
                {
                    // The &= operator does not short-circuit, so each fuel reading runs its own
                    // validation even after one fails. For example, results true, false, true
                    // leave isValid false with all three checked.
                    CounterComponent.ComponentFuelCounterReadings.ToList().ForEach(x => isValid &= x.Validate());
                }
            }

            // The base validation result is combined with the fuel readings' result, so either one
            // failing blocks the save.
            return base.Validate() && isValid;
        }

        #region Data
        /// <summary>
        /// getting the view data asynchornously
        /// </summary>
        private async Task GetViewDataAsync()
        {
            AddIsBusy();

            // Cancels any load still running from an earlier refresh before a new token is made
            // for this one.
            ReleaseCurrentCancelationToken();

            var cancellationToken = CreateCurrentCancelationToken();
            try
            {
                // The four loads run concurrently. The vessel header load takes no token, so
                // cancellation does not stop it.
                await Task.WhenAll(GetVesselHeaderDetail(),
                                  GetComponentHierarchy(cancellationToken),
                                  GetComponentDetails(cancellationToken),
                                  GetComponentCounterDetail(cancellationToken));
            }
            finally
            {
                // In finally so the busy count drops even when a load throws.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method for getting vessel details
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // Reused across refreshes; only its vessel id changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Method for getting component Hierarchy
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // Both ids are needed. If either is blank, the list stays empty and the hierarchy
                // is cleared below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId
                    }, cancelToken);
                }

            }
            catch (OperationCanceledException) { }

            // A cancelled load, a blank id or an empty result sets ComponentHierarchy to null
            // rather than to an empty list.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorted by descending Index, so indexes 0, 1, 2 show as 2, 1, 0. The property is
                // assigned twice, so it raises two change notifications.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
                ComponentHierarchy = null;
        }
        /// <summary>
        /// Method for getting component Details
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // After a cancellation, a blank id or a null result, the previous ComponentDetails
            // stay in place.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Method for getting the counter Details
        /// </summary>
        private async Task GetComponentCounterDetail(CancellationToken cancellationToken)
        {
            ComponentCounterDetail componentCounterDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentRunTimeId))
                {
                    componentCounterDetail = await VMService.DataService.VesselPMSService.GetComponentCounterDetailById(_componentRunTimeId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (componentCounterDetail != null)
            {
                ComponentCounterDetail = new ComponentCounterDetailViewModel(componentCounterDetail, NavigationContext);
                // Hours, events and revolutions each use their own maximum constant; other
                // interval types leave MaximumValue unchanged.
                if (componentCounterDetail.IntervalTypeId == JobIntervalType.Hours.GetKeyValue())
                {
                    MaximumValue = CommonModuleConstants.MaximumRunningHours;
                }
                else if (componentCounterDetail.IntervalTypeId == JobIntervalType.Events.GetKeyValue())
                {
                    MaximumValue = CommonModuleConstants.MaximumEvents;
                }
                else if (componentCounterDetail.IntervalTypeId == JobIntervalType.Revolutions.GetKeyValue())
                {
                    MaximumValue = CommonModuleConstants.MaximumRevolutions;
                }
                if (!String.IsNullOrWhiteSpace(componentCounterDetail.IntervalType))
                {
                    // The char adds a single space, so an IntervalType of "Hours" gives the header
                    // "CUMULATIVE HOURS". A blank interval type leaves the previous header.
                    _cumulativeColumnHeaderName = "CUMULATIVE" + ' ' + componentCounterDetail.IntervalType.ToUpper();
                    RaisePropertyChanged(() => CumulativeColumnHeaderName);
                }
                // Any edit to the detail re-evaluates SaveCommand through CanSave.
                ComponentCounterDetail.PropertyChanged += (sender, e) =>
                {
                    RaiseCommandChanges();
                };
                // Runs once now so the save button reflects the freshly loaded detail.
                RaiseCommandChanges();
            }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Navigates to vessel summary
        /// </summary>
        private void NavigateVessel()
        {
            // Without a vessel id there is nothing to navigate to, so the command does nothing.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        /// <summary>
        /// Navigates to Component Details
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!String.IsNullOrWhiteSpace(_componentId))
            {
                // Carries the vessel id and, when the header has loaded, the vessel name;
                // otherwise DisplayText is null.
                var userMenuItem = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId,  null,
                                                                          userMenuItem, null, true, false);
            }
        }

        /// <summary>
        /// Method to return datapoint info
        /// </summary>
        private void DisplayDataPointInfo(TrackBallInfoEventArgs input)
        {
            // Each link of the chain is checked because the trackball may report no nearest point
            // or no data point.
            if (input != null && input.Context != null && input.Context.ClosestDataPoint != null && input.Context.ClosestDataPoint.DataPoint != null)
            {
                // The as cast yields null when the chart item is of another type, which clears the
                // selection.
                SelectedDataPoint = input.Context.ClosestDataPoint.DataPoint.DataItem as SearchCounterHistoryResponseViewModel;
            }
        }
        
        /// <summary>
        /// Method to reflect changes in combo has been done by user
        /// </summary>
        private void OnSelectedPeriodChange()
        {
            // Nothing loads until both a period and the counter detail exist, so the null
            // assignment made in Cleanup falls through here.
            if (SelectedPeriod != null && ComponentCounterDetail != null)
            {
                if (ComponentCounterDetail.ReadingDate != null)
                {
                    // Replaces the trackball selection with an empty item so no point from the
                    // previous window stays displayed.
                    SelectedDataPoint = new SearchCounterHistoryResponseViewModel(NavigationContext);
                    GetMinDate();
                    // Started without awaiting. The task handles its own busy state and assigns
                    // the graph collection when it finishes.
                    var task = GetComponentHistory(_componentRunTimeId, CreateCurrentCancelationToken());
                }
            }
        }

        /// <summary>
        /// Gets the minimum  date  based on the selected period
        /// </summary>
        private void GetMinDate()
        {
            // The window ends at the counter's reading date.
            MaxDate = ComponentCounterDetail.ReadingDate;
            if (SelectedPeriod == ComponentCounterHistoryPeriod.SixMonths)
            {
                // AddMonths and AddYears clamp to the last valid day, so a reading on the 31st
                // with SixMonths lands on the 30th or earlier when the month six months back is
                // shorter. A period other than these four leaves MinDate as it was.
                MinDate = Convert.ToDateTime(MaxDate).AddMonths(-6);
            }
            else if (SelectedPeriod == ComponentCounterHistoryPeriod.TwelveMonths)
            {
                MinDate = Convert.ToDateTime(MaxDate).AddYears(-1);
            }
            else if (SelectedPeriod == ComponentCounterHistoryPeriod.TwoYears)
            {
                MinDate = Convert.ToDateTime(MaxDate).AddYears(-2);
            }
            else if (SelectedPeriod == ComponentCounterHistoryPeriod.ThreeYears)
            {
                MinDate = Convert.ToDateTime(MaxDate).AddYears(-3);
            }
        }

        /// <summary>
        /// Fetch component history
        /// </summary>
        private async Task GetComponentHistory(string componentRunTimeId, CancellationToken cancellationToken)
        {
            AddIsBusy();
            List<SearchCounterHistoryResponse> componentHistory = null;
            // The old collection is emptied and released before the request, so the chart shows
            // nothing while the new points load.
            if (ComponentHistoryListForGraph != null)
            {
                ComponentHistoryListForGraph.CleanupItems();
                ComponentHistoryListForGraph.Clear();
                ComponentHistoryListForGraph.Cleanup();
                ComponentHistoryListForGraph = null;
            }
            try
            {
                if (!string.IsNullOrWhiteSpace(componentRunTimeId))
                {
                    // MaxDate is not null here because OnSelectedPeriodChange checked the reading
                    // date before GetMinDate copied it.
                    componentHistory = await VMService.DataService.VesselPMSService.GetComponentCounterForGraph(componentRunTimeId, MinDate, Convert.ToDateTime(MaxDate), cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy is released before the result is applied, whether the call succeeded, was
                // cancelled or threw.
                RemoveIsBusy();
            }


            // A cancelled, blank-id or empty result leaves the graph collection null.
            if (componentHistory != null && componentHistory.Any())
            {
                ComponentHistoryListForGraph = new SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel>(NavigationContext,
                                                                                                      componentHistory.Select(history => new SearchCounterHistoryResponseViewModel(history, NavigationContext)));
            }
        }
        /// <summary>
        /// Method to handle event after component counter is getting saved
        /// </summary>
        private void CounterComponent_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Data carries the save outcome; a failed save leaves the view open.
            if (eventArgs != null && eventArgs.Data)
            {
                // Sends the run-time id with the parent id as token, so only recipients registered
                // for that token are notified, and then closes the view.
                Messenger.Default.Send<string>(_componentRunTimeId, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Method to reflect changes in combo has been done by user
        /// </summary>
        private void OnSelectedItemChange()
        {
            if (ComponentHistoryList != null)
                ComponentHistoryList.RefreshHistory(SelectedItem == 1 ? false : true);
        }

        #region Get Save and Other Actions on Save
        /// <summary>
        /// Runs after the loads because the reading is built from ComponentCounterDetail. If that
        /// load produced nothing, CounterComponent stays null and CanClose refuses to close.
        /// </summary>
        private void GetPreviousComponentReading()
        {
            AddIsBusy();

            if (ComponentCounterDetail != null)
            {
                ConvertComponentDetailToComponentCounterReading();
            }

            RemoveIsBusy();
        }

        private void ConvertComponentDetailToComponentCounterReading()
        {
            // Copies the loaded detail into a reading DTO. The fuel readings come from the
            // detail's entity when there is one; otherwise there are none.
            var counterReadingEntityDto = new ComponentCounterReading
              {
                  ForecastedRunTime = Convert.ToInt32(ComponentCounterDetail.ForecastAverage),
                  HistoryDate = Convert.ToDateTime(ComponentCounterDetail.ReadingDate),
                  PprId = ComponentCounterDetail.ComponentRunTimeId,
                  PrhId = ComponentCounterDetail.ComponentHistoryId,
                  RunningHours = Convert.ToInt32(ComponentCounterDetail.RunningHours),
                  TotalRunningHours = Convert.ToInt32(ComponentCounterDetail.TotalRunningHours),
                  UpdateRemarks = ComponentCounterDetail.UpdateRemarks,
                  TotalMeterReading = ComponentCounterDetail.TotalMeterReading,
                  MeterConditionId = ComponentCounterDetail.MeterConditionId,
                  ComponentFuelCounterReadings = ComponentCounterDetail.Entity != null ? ComponentCounterDetail.Entity.ComponentFuelCounterReadings : null
              };
            CounterComponent = new ComponentCounterReadingViewModel(counterReadingEntityDto, NavigationContext)
            {
                IntervalType = ComponentCounterDetail.IntervalType,
                IntervalTypeId = ComponentCounterDetail.IntervalTypeId,
                IsMeterBroken = ComponentCounterDetail.MeterConditionId == ComponentMeterCondition.Broken.GetKeyValue() || ComponentCounterDetail.MeterConditionId == ComponentMeterCondition.Faulty.GetKeyValue(),
                IsMeterCalibrated = ComponentCounterDetail.MeterConditionId == ComponentMeterCondition.Working.GetKeyValue() || ComponentCounterDetail.MeterConditionId == ComponentMeterCondition.Replaced.GetKeyValue()
            };
            // Reading-date editing stays on only if the reading already allows it, the screen is
            // in edit mode and the meter is not calibrated.
            CounterComponent.IsReadingDateEdit = CounterComponent.IsReadingDateEdit && !IsViewMode && !CounterComponent.IsMeterCalibrated;

            // The previous reading comes from the detail's entity; without an entity,
            // LastCounterReading is null.
            CounterComponent.LastCounterReading = ComponentCounterDetail.Entity != null ? new SearchCounterHistoryResponseViewModel(ComponentCounterDetail.Entity.PreviousReadingDetail, NavigationContext) : null;
            if (CounterComponent.ComponentFuelCounterReadings != null)
            {
                if (CounterComponent.ComponentFuelCounterReadings.Any())
                {
                    // Each fuel reading re-evaluates SaveCommand on any change, so editing a
                    // single fuel reading can enable Save by itself.
                    CounterComponent.ComponentFuelCounterReadings.ToList().ForEach(x =>
                    {
                        x.PropertyChanged += (sender, e) => RaiseCommandChanges();
                    });
                }
            }
            CounterComponent.PropertyChanged += (sender, e) => RaiseCommandChanges();
            // Detached again in Cleanup; the handler closes the view after a successful save.
            CounterComponent.SaveExecuted += CounterComponent_SaveExecuted;
            RaiseCommandChanges();
        }
        #endregion

        #region Save
        /// <summary>
        /// determinines whether the operation can be saved
        /// </summary>
        private bool CanSave()
        {
            // Save is enabled when the detail, the reading or at least one fuel reading is dirty;
            // with nothing loaded it stays disabled.
            return ((ComponentCounterDetail != null && ComponentCounterDetail.IsDirty) ||
                    (CounterComponent != null && (CounterComponent.IsDirty || (CounterComponent.ComponentFuelCounterReadings != null && CounterComponent.ComponentFuelCounterReadings.Any(x => x.IsDirty)))));
        }

        /// <summary>
        /// Method for Save Command
        /// </summary>
        private void Save()
        {
            // Invalid input stops the save before anything is sent.
            if (Validate())
            {
                // Must run before the save so the entity carries only the changed fuel readings.
                SetSave();
                // Not awaited; the outcome arrives through SaveExecuted and is handled by
                // CounterComponent_SaveExecuted.
                var task = SaveComponentCounterReadingAsync();
            }
        }

        /// <summary>
        /// Saves the counter reading
        /// </summary>
        private async Task SaveComponentCounterReadingAsync()
        {
            AddIsBusy();
            // The busy state wraps the service save, so the view reports busy until the save
            // completes.
            await CounterComponent.Save();
            RemoveIsBusy();
        }

        /// <summary>
        /// Setting the viewModel to Save
        /// </summary>
        private void SetSave()
        {
            if (CounterComponent != null && CounterComponent.ComponentFuelCounterReadings != null)
            {
                // Replaces the entity's list with the entities of dirty fuel readings only, so
                // three readings with one edited send one. If none is dirty, the list becomes
                // empty.
                if (CounterComponent.ComponentFuelCounterReadings.Any() && CounterComponent.Entity != null)
                    CounterComponent.Entity.ComponentFuelCounterReadings = CounterComponent.ComponentFuelCounterReadings.Where(x => x.IsDirty).Select(x => x.Entity).ToList();
            }
        }
        #endregion

        #endregion

        #region Cleanup

        /// <summary>
        /// Does all the cleaning up for the child view model
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up and then released; the properties raise change
            // notifications as they are set to null.
            if (ComponentCounterDetail != null)
            {
                ComponentCounterDetail.Cleanup();
                ComponentCounterDetail = null;
            }
            if (ComponentHistoryList != null)
            {
                ComponentHistoryList.CleanupItems();
                ComponentHistoryList.Clear();
                ComponentHistoryList.Cleanup();
                ComponentHistoryList = null;
            }
            if (ComponentHistoryListForGraph != null)
            {
                ComponentHistoryListForGraph.CleanupItems();
                ComponentHistoryListForGraph.Clear();
                ComponentHistoryListForGraph.Cleanup();
                ComponentHistoryListForGraph = null;
            }
            if (CounterComponent != null)
            {
                // The save handler is detached before cleanup so a late save result cannot close a
                // view that has already been cleaned up.
                CounterComponent.SaveExecuted -= CounterComponent_SaveExecuted;
                CounterComponent.Cleanup();
                CounterComponent = null;
            }
            if (ViewHistory != null)
            {
                ViewHistory.Clear();
                ViewHistory = null;
            }
            if (Periods != null)
            {
                Periods.Clear();
                Periods = null;
            }
            if (SelectedPeriod != null)
            {
                // Goes through the setter; with a null period, OnSelectedPeriodChange does
                // nothing.
                SelectedPeriod = null;
            }
            if (SelectedDataPoint != null)
            {
                SelectedDataPoint.Cleanup();
                SelectedDataPoint = null;
            }
            // These are cleared through their fields, so no change notifications are raised for
            // them.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {                
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            // Dropping the command fields lets the next property access create new commands.
            _saveCommand = null;
            _trackBallInfoUpdateCommand = null;
            _navigateVesselCommand = null;
            _navigateComponentDetailCommand = null;
            // Base cleanup runs last, after all children have been released.
            base.Cleanup();
        }

        #endregion
    }
}

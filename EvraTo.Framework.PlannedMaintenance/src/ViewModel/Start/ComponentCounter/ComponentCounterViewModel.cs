/*
 * Runs a planned-maintenance counter-readings screen. It finds a vessel from navigation
 * parameters, the vessel dashboard or a side-list filter, loads that vessel's tree of counter
 * categories and shows the counter rows of the selected category in a scrollable list. Loading a
 * vessel closes the vessel list, resets the reading date to today, then loads the vessel header
 * and the category tree in turn. Selecting a category works out the reading label, refreshes its
 * child components and requests rows as of the end of the reading date. Lazily built commands open
 * reading-update screens or a list report, or export PDF reports, and are re-evaluated whenever
 * the vessel, category or row selection changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using Enums = EvraTo.DataServices.Shared.Enumerations;
using ReportCommon = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    /// <summary>
    /// Refresh below is the entry point each time the screen is navigated to, and Cleanup is the
    /// exit point; both override BaseNavigationViewModel members.
    /// </summary>
    public class ComponentCounterViewModel : BaseNavigationViewModel
    {
        #region [Fields]

        /// <summary>
        /// Vessel id read in Refresh, either from the navigation dictionary or from the module's
        /// vessel details, and copied into the UserMenuItem built as the selected vessel; later
        /// loading reads SelectedVessel.Identifier instead.
        /// </summary>
        private string _vesselId;
        private ProgressIndicator _progress;
        private ComponentCounterSideListFilterViewModel _sideListFilter;
        /// <summary>
        /// Backing field of SelectedVessel. Refresh writes it directly, which skips the change
        /// notification and the RaiseCommandChanges call that the property setter performs.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Top level of the counter category tree. GetIntervalTypesAsync empties the old instance
        /// and assigns a new collection on every vessel load.
        /// </summary>
        private SpecialisedObservableCollection<CounterComponentTreeResponseViewModel> _categoryComponent;
        private CounterComponentTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// Scrollable list of counter rows for the selected category. It is created once by
        /// InitialiseComponentCounter and is emptied rather than replaced on each vessel load.
        /// </summary>
        private ComponentCounterScrollCollectionViewModel _componentCounterDetails;
        /// <summary>
        /// Has no setter. OnSelectedVesselComponentChange recomputes it from the category's
        /// interval type and raises its change notification by hand.
        /// </summary>
        private string _counterReadingLabel;
        /// <summary>
        /// Date the user picks for the readings; it is reset to today's midnight on every vessel
        /// load and by ClearCommand.
        /// </summary>
        private DateTime? _counterReadingDate;
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Detail pane view model, created once in Refresh and offered as a source of one context
        /// menu entry.
        /// </summary>
        private ComponentCounterDetailsViewModel _componentCounterDetail;
        /// <summary>
        /// Interval type text of the selected counter row, set in OnRefreshComplete and passed on
        /// to the running list report.
        /// </summary>
        private string _intervalType;
        /// <summary>
        /// Sent as IsShowAll in every row request and report. Each vessel load sets it to true and
        /// ClearCommand sets it to false.
        /// </summary>
        private bool _showAllComponents;
        /// <summary>
        /// Reading date that the reports use. It is copied from CounterReadingDate on search or on
        /// a category change, so editing the date alone does not affect a report until one of those
        /// happens.
        /// </summary>
        private DateTime? _asonDate;
        private MenuItem _updateReadingActions;
        private MenuItem _printReportList;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// The system/area tree starts open; nothing in this class changes it apart from the bound
        /// setter.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;
        private string _componentName;
        private string _componentPosition;
        /// <summary>
        /// Has no setter; true only when the selected category's interval type key equals the
        /// RunningHours key, recomputed together with the label.
        /// </summary>
        private bool _isRunningHoursCounter;
        /// <summary>
        /// Each command field is created on the first read of its property and set to null in
        /// Cleanup. RaiseCommandChanges tests these fields rather than the properties so that it
        /// never creates a command nobody has bound.
        /// </summary>
        private RelayCommand _updateRunningHoursReadingsCommand;
        private RelayCommand _updateRevolutionReadingsCommand;
        private RelayCommand _updateEventsReadingsCommand;
        private RelayCommand _printRunningListReportCommand;
        private RelayCommand _printRunningDetailsReportCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _printMeterBrokenReportCommand; 
        #endregion

        #region [Constructor]

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentCounterViewModel"/> class.
        /// Setup the default mode.
        /// </summary>
        public ComponentCounterViewModel()
            : base("Counter Readings", "Counter Readings", new ResourceIcon("ComponentCounterGeometry"))
        {
            // Fills sample data for the designer only; at run time the constructor does nothing
            // beyond the base call.
            if (IsInDesignMode)
            {
                CategoryComponent = new SpecialisedObservableCollection<CounterComponentTreeResponseViewModel>();
                var runningHours = new CounterComponentTreeResponseViewModel(new CounterComponentTreeResponse() { Name = "Running Hours" }, NavigationContext);
                this.SelectedCategoryComponent = runningHours;
                runningHours.ChildCategoryComponent = new SpecialisedObservableCollection<CounterComponentTreeResponseViewModel>();
                runningHours.ChildCategoryComponent.Add(new CounterComponentTreeResponseViewModel(new CounterComponentTreeResponse() { ComponentId="GLAS000001", Name = "Main Engine" }, NavigationContext));
                runningHours.ChildCategoryComponent.Add(new CounterComponentTreeResponseViewModel(new CounterComponentTreeResponse() { ComponentId = "GLAS000002", Name = "Engine1" }, NavigationContext));

                // The sample tree has one "Running Hours" category with two child components.
                CategoryComponent.Add(runningHours);

                CounterReadingDate = DateTime.Now;
                SideListFilter = new ComponentCounterSideListFilterViewModel();

                var runningHourDetails = new ComponentCounterScrollCollectionViewModel();
                runningHourDetails.Add(new SearchCounterResponseViewModel(Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    ActualAverage=454,
                    ComponentName="Main Engine",
                    ComponentPosition="GE 1",
                    ForecastedRunTime=514,
                    LastRunTime=26520,
                    LastRunTimeDate=DateTime.Now.AddDays(10),
                    RunningHours=145,
                    StartDate=DateTime.Now.AddDays(10),
                    StartRunTime=26520,
                    IntervalType="Running Hours"
                });
               
                runningHourDetails.Add(new SearchCounterResponseViewModel(Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    ActualAverage = 34,
                    ComponentName = "Engine1",
                    ComponentPosition = "ER",
                    ForecastedRunTime = 500,
                    LastRunTime = 1517,
                    LastRunTimeDate = DateTime.Now.AddDays(10),
                    RunningHours = 145,
                    StartDate = DateTime.Now.AddDays(10),
                    StartRunTime = 1517,
                    IntervalType = "Running Hours"
                });

                // Two sample counter rows so the designer shows a populated list.
                ComponentCounterDetails = runningHourDetails;

                // Both sample rows carry "Running Hours", so Distinct leaves that single value and
                // IntervalType becomes "Running Hours".
                IntervalType = (ComponentCounterDetails.Select(x => x.IntervalType).Distinct()).FirstOrDefault();
            }
        } 
        #endregion

        #region [Properties]

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public ComponentCounterSideListFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }

        /// <summary>
        /// Gets or sets the selected vessel.
        /// </summary>
        /// <value>The selected vessel.</value>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns true only when the value actually changes. Every update and print
                // guard reads SelectedVessel, so all commands are re-evaluated here.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        
        public SpecialisedObservableCollection<CounterComponentTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public CounterComponentTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // A new category triggers the label recompute and a reload of child components and
                // rows. Assigning the same instance again does nothing.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedVesselComponentChange();
                }
            }
        }

        public ComponentCounterScrollCollectionViewModel ComponentCounterDetails
        {
            get { return _componentCounterDetails; }
            set
            {
                // Replacing the list does not move the OnSelectedItemChanges and OnRefreshComplete
                // handlers; InitialiseComponentCounter only hooks them on the instance it creates.
                Set(() => ComponentCounterDetails, ref _componentCounterDetails, value);

            }
        }

        public string CounterReadingLabel
        {
            get { return _counterReadingLabel; }

        }

        public DateTime? CounterReadingDate
        {
            get { return _counterReadingDate; }
            set
            {
                if (Set(() => CounterReadingDate, ref _counterReadingDate, value))
                {
                    // Tests the field so that the search command is not created just to be
                    // notified. CanSearch depends only on this date being set.
                    if (_searchCommand != null)
                    {
                        SearchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }
        public List<MenuItem> ContextMenu
        {
            // Built on first read and then cached. The Edit and Reset Meter items are included
            // only if ComponentCounterDetails existed at that moment, and Cleanup discards the
            // cache.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        public ComponentCounterDetailsViewModel ComponentCounterDetail
        {
            get { return _componentCounterDetail; }
            set { Set(() => ComponentCounterDetail, ref _componentCounterDetail, value); }
        }

        public string IntervalType
        {
            get { return _intervalType; }
            set
            {
                Set(() => IntervalType, ref _intervalType, value);
            }
        }

        public bool ShowAllComponents
        {
            get { return _showAllComponents; }
            set
            {
                Set(() => ShowAllComponents, ref _showAllComponents, value);
            }
        }



        public DateTime? AsOnDate
        {
            get { return _asonDate; }
            set
            {
                Set(() => AsOnDate, ref _asonDate, value);
            }
        }


        public MenuItem UpdateReadingActions
        {
            get
            {
                // Built once on first read. Its three entries are bound to the update commands, so
                // their enabled state follows CanUpdateReadings.
                return _updateReadingActions ?? (_updateReadingActions = CreateActions());
            }
        }

        public MenuItem PrintReportList
        {
            get
            {
                // Built once on first read. Its entries are bound to the list and meter-broken
                // print commands, so they enable only when a vessel and a category are both
                // selected.
                return _printReportList ?? (_printReportList = CreatePrintReportList());
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }


        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }

        public string ComponentPosition
        {
            get { return _componentPosition; }
            set
            {
                Set(() => ComponentPosition, ref _componentPosition, value);
            }
        }

        public bool IsRunningHoursCounter
        {
            get { return _isRunningHoursCounter; }
        }

        #region [Commands]
        public RelayCommand UpdateRunningHoursReadingsCommand
        {
            get
            {
                return _updateRunningHoursReadingsCommand ?? (_updateRunningHoursReadingsCommand = new RelayCommand(UpdateRunningHoursReadings, CanUpdateReadings));
            }
        }

        public RelayCommand UpdateRevolutionReadingsCommand
        {
            get
            {
                return _updateRevolutionReadingsCommand ?? (_updateRevolutionReadingsCommand = new RelayCommand(UpdateRevolutionReadings, CanUpdateReadings));
            }
        }

        public RelayCommand UpdateEventsReadingsCommand
        {
            get
            {
                return _updateEventsReadingsCommand ?? (_updateEventsReadingsCommand = new RelayCommand(UpdateEventsReadings, CanUpdateReadings));
            }
        }

        public RelayCommand PrintRunningListReportCommand
        {
            get
            {
                return _printRunningListReportCommand ?? (_printRunningListReportCommand = new RelayCommand(PrintRunningListReport, CanPrintRunningListReport));
            }
        }

        public RelayCommand PrintRunningDetailsReportCommand
        {
            get
            {
                return _printRunningDetailsReportCommand ?? (_printRunningDetailsReportCommand = new RelayCommand(PrintRunningDetailsReport, CanPrintRunningDetailsReport));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchRunningHourDetails, CanSearch));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchParameters));
            }
        }

        public RelayCommand PrintMeterBrokenReportCommand
        {
            get
            {
                return _printMeterBrokenReportCommand ?? (_printMeterBrokenReportCommand = new RelayCommand(PrintMeterBrokenReport, CanPrintMeterBrokenReport));
            }
        }
        #endregion
        #endregion

        #region [Methods]

        /// <summary>
        /// Refreshes with specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // Starts as null and is filled further down, either with a new default parameter or
            // with the existing filter's parameter.
            PlannedMaintenanceStartParameter componentCounterParameter=null;
            UserMenuItem userMenuItem=null;
            var paramData = parameter as Dictionary<string, object>;
            // In vessel view the vessel comes from the navigation dictionary (daughter-craft case)
            // or from the dashboard's vessel details; otherwise a UserMenuItem may arrive under
            // "UserMenuItemParam".
            if (IsVesselView)
            {
                if (IsDaughterCraftApplicable && paramData != null)
                {
                    // A missing "VesselId" key, or a value that is not a string, leaves the id
                    // null, but a UserMenuItem is still built around it.
                    _vesselId = paramData.ContainsKey("VesselId") ? paramData["VesselId"] as string : default;
                    _selectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.VslVessel
                    };
                    userMenuItem = _selectedVessel;
                }
                else //=> Navigation from Vessel Dashboard
                {
                    if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                    {
                        _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                        _selectedVessel = new UserMenuItem()
                        {
                            Identifier = _vesselId,
                            UserMenuItemType = UserMenuItemType.VslVessel
                        };
                        // Reads the property, which returns the _selectedVessel that was just
                        // assigned.
                        userMenuItem = SelectedVessel;
                    }
                }

                // On the first Refresh SideListFilter is still null, so this call returns at its
                // guard without loading; the call further down runs after the filter exists.
                GetVesselComponentCounterDetails(null);
            }
            else
            {               
                if (paramData != null)
                {
                    userMenuItem = paramData.ContainsKey("UserMenuItemParam") ? paramData["UserMenuItemParam"] as UserMenuItem : default;
                }
            }

            // The filter is created once per view model, and its ApplyFilterAction is wired to the
            // vessel load. Later refreshes reuse it and take its current Filter as the parameter.
            if (SideListFilter == null)
            {
                if (componentCounterParameter == null)
                {
                    componentCounterParameter = new PlannedMaintenanceStartParameter();
                }

                SideListFilter = new ComponentCounterSideListFilterViewModel(componentCounterParameter, NavigationContext);
                SideListFilter.ApplyFilterAction += GetVesselComponentCounterDetails;
            }
            else
            {
                componentCounterParameter = SideListFilter.Filter;
            }

            if(componentCounterParameter != null)
            {
                // Attaches the vessel found above to the filter parameter; a null userMenuItem
                // also clears any previous one.
                componentCounterParameter.MenuItem = userMenuItem;
            }

            // With a known vessel the data loads straight away. Without one, the side list's
            // vessel panel is opened outside vessel view so the user can pick a vessel.
            if(userMenuItem != null)
            {
                GetVesselComponentCounterDetails(null);
            }
            else
            {
                SideListFilter.IsVesselsOpen = !IsVesselView;
            }
            // The filter refresh runs after the vessel load has been started, with the parameter
            // that now carries the menu item.
            SideListFilter.Refresh(componentCounterParameter);

            if (ComponentCounterDetail == null)
            {
                ComponentCounterDetail = new ComponentCounterDetailsViewModel(NavigationContext, false);

            }

        }

        /// <summary>
        /// Raise the commands CanExecute.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Only commands already created are notified, because reading a property would create
            // a command just to raise its event.
            if (_updateRunningHoursReadingsCommand != null)
            {
                UpdateRunningHoursReadingsCommand.RaiseCanExecuteChanged();
            }

            if (_updateRevolutionReadingsCommand != null)
            {
                UpdateRevolutionReadingsCommand.RaiseCanExecuteChanged();
            }

            if (_updateEventsReadingsCommand != null)
            {
                UpdateEventsReadingsCommand.RaiseCanExecuteChanged();
            }

            if (_printRunningListReportCommand != null)
            {
                _printRunningListReportCommand.RaiseCanExecuteChanged();
            }

            if (_printRunningDetailsReportCommand != null)
            {
                _printRunningDetailsReportCommand.RaiseCanExecuteChanged();
            }

            if (_printMeterBrokenReportCommand != null)
            {
                _printMeterBrokenReportCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Edit and Reset Meter delegate to commands owned by the counter list. The detail pane
        /// contributes only the first item of its ShowDetailsMenu.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            var menus = new List<MenuItem>();

            if (ComponentCounterDetails != null)
            {
                menus.AddRange(new List<MenuItem>()
                {
                    new MenuItem() { Label = "Edit", Command = ComponentCounterDetails.EditCommand,Icon = new ResourceIcon("EditGeometry"),EllipseSize = 15d },
                    new MenuItem() { Label = "Reset Meter", Command = ComponentCounterDetails.ResetCounterMeterCommand, Icon=new ResourceIcon("ResetToMeterGeometry")},
                });
            }


            if (ComponentCounterDetail != null && ComponentCounterDetail.ShowDetailsMenu != null)
            {
                menus.Add(ComponentCounterDetail.ShowDetailsMenu.FirstOrDefault());
            }

            return menus;
        }

        /// <summary>
        /// Gets the vessel component counter details.
        /// </summary>
        private void GetVesselComponentCounterDetails(PlannedMaintenanceStartParameter parameter)
        {
            // Also serves as the filter's ApplyFilterAction handler. The parameter is ignored, and
            // the vessel is read from SideListFilter.Filter instead.
            ShowAllComponents = true;
            // Loading needs a filter that has either a vessel list or a daughter-craft tree.
            // Otherwise nothing is reset or loaded.
            if (SideListFilter != null && (SideListFilter.Vessels != null || SideListFilter.DaughterTree!=null))
            {
                SideListFilter.IsVesselsOpen = false;

                if (SideListFilter.Filter != null)
                {
                    // Goes through the property setter, so all commands are re-evaluated for the
                    // new vessel.
                    SelectedVessel = SideListFilter.Filter.MenuItem;
                }

                // Drops the time part, so a load at 14:35 sets the reading date to 00:00 of the
                // same day; this also re-evaluates SearchCommand.
                CounterReadingDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
               
                // Old rows are released and removed first, and the list is created on the first
                // load only, so event handlers are attached once.
                ClearComponentCounters();
                InitialiseComponentCounter();

                if (SelectedVessel != null)
                {
                    ComponentCounterDetails.VesselId = SelectedVessel.Identifier;
                }

                // Started without awaiting, so the vessel header and category tree arrive after
                // this method returns; it reads SelectedVessel.Identifier and so relies on a
                // vessel being set by now.
                var s = GetVesselComponentCounterDetailsAsync();
            }
        }

        private async System.Threading.Tasks.Task GetVesselComponentCounterDetailsAsync()
        {
            // Releases any earlier token before taking a new one, so a load that is still running
            // for a previously chosen vessel can be cancelled.
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();
            // The header is awaited before the category tree, so the two requests run one after
            // the other.
            await GetVesselHeaderDetail(SelectedVessel.Identifier, cancelToken);
            await GetIntervalTypesAsync(cancelToken);
        }


        /// <summary>
        /// Initialises the component counter.
        /// </summary>
        private void InitialiseComponentCounter()
        {
            // Creates the list once and hooks its selection and refresh-complete events; Cleanup
            // unhooks them before dropping the list.
            if (ComponentCounterDetails == null)
            {
                ComponentCounterDetails = new ComponentCounterScrollCollectionViewModel(NavigationContext);
                ComponentCounterDetails.OnSelectedItemChanges += OnSelectedComponentCounterChange;
                ComponentCounterDetails.OnRefreshComplete += OnRefreshComplete;
            }
        }

        /// <summary>
        /// Clears the vessel counters.
        /// </summary>
        private void ClearComponentCounters()
        {
            if (ComponentCounterDetails != null)
            {
                // Item-level cleanup runs before the items are removed, while they can still be
                // reached.
                ComponentCounterDetails.CleanupItems();
                ComponentCounterDetails.Clear();
            }
        }

        /// <summary>
        /// Called when [refresh complete].
        /// </summary>
        private void OnRefreshComplete()
        {

            if (ComponentCounterDetails != null)
            {
                // Tells the list that all data is loaded, then copies the selected row's interval
                // type. With no selected row, IntervalType becomes null and the report gets an
                // empty interval name.
                ComponentCounterDetails.OnAllDataLoaded();

                if (ComponentCounterDetails.SelectedItem != null)
                {
                    IntervalType = ComponentCounterDetails.SelectedItem.IntervalType;

                }
                else
                {
                    IntervalType = null;
                }
            }
        }


        /// <summary>
        /// Gets the interval types.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        private async System.Threading.Tasks.Task GetIntervalTypesAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Busy state is removed in finally, so it is released even if the request is
            // cancelled.
            AddIsBusy();
            List<CounterComponentTreeResponse> components = null;
            SearchCounterRequest searchParameter = new SearchCounterRequest()
            {
                VesselId = SelectedVessel.Identifier
            };

            try
            {
                // The request carries only the vessel id and returns the whole category tree for
                // that vessel.
                components = await VMService.DataService.VesselPMSService.GetCounterComponentTree(searchParameter, cancellationToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }


            if (CategoryComponent != null)
            {
                // Clearing the selection runs OnSelectedVesselComponentChange with null, which
                // clears the reading label and skips any row reload.
                SelectedCategoryComponent = null;
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
            }

            // A new collection replaces the old one, so existing bindings see a fresh instance.
            // The selection was cleared with the old list, so the first new category is picked.
            if (components != null && components.Any())
            {
                CategoryComponent = new SpecialisedObservableCollection<CounterComponentTreeResponseViewModel>(NavigationContext, components.Select(component => new CounterComponentTreeResponseViewModel(component, NavigationContext)));
                if (SelectedCategoryComponent == null)
                {
                    // Selecting the first category runs the full change handler, which loads its
                    // child components and counter rows.
                    SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                }
            }
            else
            {
                CategoryComponent = new SpecialisedObservableCollection<CounterComponentTreeResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Gets the child vessel components.
        /// </summary>
        private async System.Threading.Tasks.Task GetChildVesselComponents()
        {
            // Does nothing without a selected category or vessel. Any previous token is released
            // first so an older load can be cancelled.
            if(SelectedCategoryComponent != null)
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = GetCurrentCancellationToken();

                if (SelectedVessel != null)
                {
                    // While the category's child components refresh, the request carries only the
                    // vessel id, interval type id and run-time id; the date and filters are added
                    // after that await.
                    var searchParameter = new SearchCounterRequest()
                    {
                        VesselId = SelectedVessel.Identifier,
                        IntervalTypeId =SelectedCategoryComponent.IntervalTypeId,
                        ComponentRunTimeId = SelectedCategoryComponent.ComponentRunTimeId
                    };

                    if (SelectedCategoryComponent != null)
                    {
                        await System.Threading.Tasks.Task.WhenAll(new[]
                        {
                            SelectedCategoryComponent.RefreshVesselComponents(searchParameter,cancelToken)
                        });

                        // Show the reporting details as of the end of the selected day instead of the current date time.
                        searchParameter.RunningHoursDate =new DateTime(CounterReadingDate.Value.Year, CounterReadingDate.Value.Month, CounterReadingDate.Value.Day, 23, 59, 59);


                        // Row filters come from the screen: show-all flag, component name and
                        // component position.
                        searchParameter.IsShowAll = ShowAllComponents;
                        searchParameter.ComponentName = ComponentName;
                        searchParameter.ComponentPosition = ComponentPosition;
                        // The row request uses the category's interval type and run-time ids
                        // together with the end-of-day reading date.
                        ComponentCounterDetails.RefereshRunningHourDetails(searchParameter);
                    }
                }
            }
        }

        /// <summary>
        /// Bound to SearchCommand, which enables only when CounterReadingDate has a value, so the
        /// Value reads below have a date to work with.
        /// </summary>
        private void SearchRunningHourDetails()
        {
            if(CounterReadingDate.HasValue)
            {
                // Reports read AsOnDate, so searching also moves the report date to the searched
                // date.
                AsOnDate = CounterReadingDate;
            }

            if (SelectedCategoryComponent != null)
            {
                // Builds the same request as GetChildVesselComponents but refreshes only the rows,
                // not the category's child components.
                var searchParameter = new SearchCounterRequest()
                {
                    VesselId = SelectedVessel.Identifier,
                    IntervalTypeId = SelectedCategoryComponent.IntervalTypeId,
                    ComponentRunTimeId = SelectedCategoryComponent.ComponentRunTimeId
                };

                // Show the reporting details as of the end of the selected day instead of the current date time.
                searchParameter.RunningHoursDate = new DateTime(CounterReadingDate.Value.Year, CounterReadingDate.Value.Month, CounterReadingDate.Value.Day, 23, 59, 59);

                searchParameter.IsShowAll = ShowAllComponents;
                searchParameter.ComponentName = ComponentName;
                searchParameter.ComponentPosition = ComponentPosition;
                ComponentCounterDetails.RefereshRunningHourDetails(searchParameter);
            }

        }

        /// <summary>
        /// Called when [selected vessel component change].
        /// </summary>
        private void OnSelectedVesselComponentChange()
        {
            // Keeps the report date in step with the reading date whenever the category changes.
            if (CounterReadingDate.HasValue)//=> setting the CounterReadingDate to AsOnDate
            {
                AsOnDate = CounterReadingDate;
            }

            // Label and flag are reset first, so a null category or a blank interval type id
            // leaves no label and a false flag.
            _counterReadingLabel = null;
            _isRunningHoursCounter = false;
            if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.IntervalTypeId))
            {
                // Converts the category's interval type key into a JobIntervalType through
                // EnumsHelper and shows that member's description as the label.
                var intervalType = (JobIntervalType)Enum.Parse(typeof(JobIntervalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JobIntervalType), SelectedCategoryComponent.IntervalTypeId));
                _counterReadingLabel = EnumsHelper.GetDescription(intervalType);

                _isRunningHoursCounter = SelectedCategoryComponent.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours);
            }

            RaisePropertyChanged(() => CounterReadingLabel);
            RaisePropertyChanged(() => IsRunningHoursCounter);
            // Runs without being awaited; rows for the new category load after this handler
            // returns.
            var s = GetChildVesselComponents();

            // Notifies the list report command directly; reading the property here creates it if
            // it does not exist yet, before RaiseCommandChanges notifies every created command.
            PrintRunningListReportCommand.RaiseCanExecuteChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called when [selected component change].
        /// </summary>
        private void OnSelectedComponentCounterChange()
        {
            // Broadcasts the selected row's entity, or null when nothing is selected, tagged with
            // this navigation context's id so listeners can match messages to this screen.
            if (ComponentCounterDetails != null)
            {
                if (ComponentCounterDetails.SelectedItem != null)
                {
                    Messenger.Default.Send(new SelectionMessage<SearchCounterResponse>(ComponentCounterDetails.SelectedItem.Entity, NavigationContext.ID));
                }
                else
                {
                    Messenger.Default.Send(new SelectionMessage<SearchCounterResponse>(null, NavigationContext.ID));
                }
            }


            // CanPrintRunningDetailsReport depends on the selected row, so the commands are
            // re-evaluated.
            RaiseCommandChanges();
        }
        private bool CanUpdateReadings()
        {
            // Every update command only needs a vessel with a non-blank identifier; the category
            // and rows do not matter.
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private bool CanPrintRunningListReport()
        {
            return SelectedCategoryComponent != null && SelectedVessel != null;
        }

        private bool CanPrintRunningDetailsReport()
        {
            // The details report needs a selected row that has a run-time id.
            return ComponentCounterDetails != null && ComponentCounterDetails.SelectedItem != null && !string.IsNullOrWhiteSpace(ComponentCounterDetails.SelectedItem.ComponentRunTimeId);
        }

        private bool CanSearch()
        {
            return CounterReadingDate != null;
        }

        private void UpdateRunningHoursReadings()
        {
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                // Opens the update-readings screen for the vessel with the running-hours interval
                // key; the list's ID is passed, or null if the list has not been created.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentCounterUpdateReadings(NavigationContext, SelectedVessel.Identifier, Enums.EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours),ComponentCounterDetails?.ID);
            }
        }

        private void UpdateRevolutionReadings()
        {
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                // Same navigation as for running hours, but with the revolution interval key.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentCounterUpdateReadings(NavigationContext, SelectedVessel.Identifier, Enums.EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution), ComponentCounterDetails?.ID);
            }
        }

        private void UpdateEventsReadings()
        {
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                // Same navigation as for running hours, but with the events interval key.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentCounterUpdateReadings(NavigationContext, SelectedVessel.Identifier, Enums.EnumsHelper.GetKeyValue(CounterIntervalTypes.Events), ComponentCounterDetails?.ID);
            }

        }

        private void PrintRunningListReport()
        {
            if (SelectedCategoryComponent != null)
            {
                // Parameters for the report screen, keyed by name. AsOnDate and IntervalType come
                // from the last search or category change and from the selected row.
                var paramete = new Dictionary<string, object>()
                {
                    {"VesselId",SelectedVessel.Identifier},
                    {"IntervalTypeId",SelectedCategoryComponent.IntervalTypeId},
                    {"IntervalType",IntervalType},
                    {"ComponentRunTimeId",SelectedCategoryComponent.ComponentRunTimeId},
                    {"AsOnDate",AsOnDate},
                    {"ShowAllComponents",ShowAllComponents}
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToComponentCounterReport(NavigationContext, paramete);
            }
        }

        private async System.Threading.Tasks.Task PrintRunningListReportAsync()
        {
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Fetches the report definition by the key of the component running list report; a
                // null result shows an information alert instead of exporting.
                var reportLight = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportCommon.ReportMaster.ComponentRunningListReport), token);
                
                if (reportLight != null)
                {
                    reportLight.ReportFormat = ReportExportTypes.Pdf;

                    // Parameters are matched by substring in an if/else chain, so a name that
                    // contains several keys gets only the first matching value.
                    foreach (var p in reportLight.ReportParameters)
                    {
                        if (p.ParameterName.Contains("@sVES_ID"))
                        {
                            p.ValueToSet = new List<object>() { SelectedVessel.Identifier };
                        }
                        else if (p.ParameterName.Contains("@sPjiId"))
                        {
                            p.ValueToSet = new List<object>() { SelectedCategoryComponent.IntervalTypeId };
                        }
                        else if (p.ParameterName.Contains("IntervalName"))
                        {
                            p.ValueToSet = new List<object>() { (!string.IsNullOrWhiteSpace(IntervalType) ? IntervalType : string.Empty) };
                        }
                        else if (p.ParameterName.Contains("@sParentPprId"))
                        {
                            p.ValueToSet = new List<object>() { SelectedCategoryComponent.ComponentRunTimeId };
                        }
                        else if (p.ParameterName.Contains("@sReadingDate"))
                        {
                            // Keeps only the calendar date and marks it Unspecified; for example,
                            // 23:59:59 on some day becomes 00:00:00 of that day with no time zone
                            // kind.
                            p.ValueToSet = new List<object>() { new DateTime(AsOnDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        else if (p.ParameterName.Contains("@sIsSelectAll"))
                        {
                            p.ValueToSet = new List<object>() { ShowAllComponents };
                        }
                    }

                    // The progress indicator is created only if none exists, and it is released
                    // both on ProgressComplete and in finally.
                    CreateProgess();
                    var vesselReportServices = new VesselReportServices();
                    await vesselReportServices.ExportVesselReport(reportLight, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs after success, cancellation or a missing report alike, so busy state and
                // progress never outlive the export.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void PrintRunningDetailsReport()
        {
            var t = PrintRunningDetailsReportAsync();
        }

        /// <summary>
        /// Bound to PrintRunningDetailsReportCommand, which enables only with a selected row that
        /// has a run-time id.
        /// </summary>
        private async System.Threading.Tasks.Task PrintRunningDetailsReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportCommon.ReportMaster.RunningHoursListReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Unlike the other reports, names are matched exactly and in two
                        // independent checks; only the component id and vessel id are filled here.
                        if (reportParameter.ParameterName.Equals("@sPTR_ID"))
                        {
                            // Sends the selected row's component id, not the run-time id that the
                            // enabling check tests.
                            reportParameter.ValueToSet = new List<object>() { ComponentCounterDetails.SelectedItem.ComponentId };
                        }
                        if (reportParameter.ParameterName.Equals("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedVessel.Identifier };
                        }
                    }

                    CreateProgess();
                    var vesselReportServices = new VesselReportServices();
                    await vesselReportServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "No details found");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates the progess.
        /// </summary>
        private void CreateProgess()
        {
            // Reuses an existing indicator, so overlapping exports share one indicator and a
            // single completion handler.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion releases the indicator; the finally blocks of the export methods do the
            // same if completion is never raised.
            CleanupProgess();
        }
        private MenuItem CreateActions()
        {
            MenuItem updateReadings = new MenuItem();
            var readings = new List<MenuItem>();
            readings.Add(new MenuItem("Running Hours", "Running Hours", new ResourceIcon("PlusGeometry"), UpdateRunningHoursReadingsCommand));
            readings.Add(new MenuItem("Revolution", "Revolution", new ResourceIcon("PlusGeometry"), UpdateRevolutionReadingsCommand));
            readings.Add(new MenuItem("Events", "Events", new ResourceIcon("PlusGeometry"), UpdateEventsReadingsCommand));


            // One drop-down holds all three reading types, shown with both icon and text, inside
            // an otherwise empty container item.
            var updateReadingDropDown = new MenuItemDropDownButton("Update Readings", "PlusGeometry", readings.ToArray());
            updateReadingDropDown.DisplaySize = DisplaySize.Both;

            updateReadings.Items.Add(updateReadingDropDown);

            return updateReadings;
        }

        private MenuItem CreatePrintReportList()
        {
            MenuItem report = new MenuItem();
            MenuItemDropDownButton printReportDropDown = null;

            // The drop-down groups the list report and the meter-broken report; each entry is
            // bound to its command.
            printReportDropDown = new MenuItemDropDownButton("Counter Reading", "PrintGeometry",
                new MenuItem("Running Hours List Report", "Running Hours List Report", null, PrintRunningListReportCommand, null),
                new MenuItem("Running Hours Meter Broken Report", "Running Hours Meter Broken Report", null, PrintMeterBrokenReportCommand, null));
            printReportDropDown.DisplaySize = DisplaySize.Both;
            printReportDropDown.EllipseSize = 18d;
            report.Items.Add(printReportDropDown);

            return report;
        }


        private async System.Threading.Tasks.Task GetVesselHeaderDetail(string vesselId, System.Threading.CancellationToken cancelToken)
        {
            // The header view model is created once and then pointed at each new vessel before it
            // refreshes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            VesselHeaderDetail.ShowCraftDetails = true;
            // Craft selection in the header is forwarded to the side-list filter through
            // OnSelectedCraftChanged.
            VesselHeaderDetail.SelectedVesselChanged = new Action<EvraTo.Framework.Common.Module.ViewModel.DaughterCraft.CraftHeaderDetailsResponseViewModel>(OnSelectedCraftChanged);
            AddIsBusy();
            // Busy state is removed after the await, but not in a finally block, so an exception
            // from RefreshDetail would leave it set.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
            // Only fills a blank display text; a vessel that already has one keeps it.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        private void OnSelectedCraftChanged(EvraTo.Framework.Common.Module.ViewModel.DaughterCraft.CraftHeaderDetailsResponseViewModel vessel)
        {
            // Null crafts and a missing filter are ignored.
            if (SideListFilter != null && vessel != null)
            {
                SideListFilter.OnSelectedCraftChanged(vessel);
            }
        }

        /// <summary>
        /// Resets the search inputs only; rows are not reloaded until the next search, category
        /// change or vessel load.
        /// </summary>
        private void ClearSearchParameters()
        {
            ComponentName = null;
            ComponentPosition = null;
            ShowAllComponents = false;
            // Resets to today's midnight, which keeps SearchCommand enabled.
            CounterReadingDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        }

        /// <summary>
        /// Determines whether this instance [can print meter broken report].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can print meter broken report; otherwise, <c>false</c>.
        /// </returns>
        private bool CanPrintMeterBrokenReport()
        {
            // Same condition as the running list report: both a category and a vessel must be
            // selected.
            return ((SelectedCategoryComponent != null) && (SelectedVessel != null));
        }
        /// <summary>
        /// Prints the meter broken report.
        /// </summary>
        private void PrintMeterBrokenReport()
        {
            var t = PrintMeterBrokenReportAsync();
        }

        private async System.Threading.Tasks.Task PrintMeterBrokenReportAsync()
        {
            // The busy state is added and the token created before the try block, and finally
            // releases both busy state and progress.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportCommon.ReportMaster.PMSMeterBroken), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;

                    // Uses the same substring matching and order as the running list report, but
                    // substitutes empty strings when the vessel or category is missing.
                    foreach (var p in reportRequest.ReportParameters)
                    {
                        if (p.ParameterName.Contains("@sVES_ID"))
                        {
                            p.ValueToSet = new List<object>() { SelectedVessel != null ? SelectedVessel.Identifier : string.Empty };
                        }
                        else if (p.ParameterName.Contains("@sPjiId"))
                        {
                            p.ValueToSet = new List<object>() { SelectedCategoryComponent != null ? SelectedCategoryComponent.IntervalTypeId : string.Empty };
                        }
                        else if (p.ParameterName.Contains("IntervalName"))
                        {
                            p.ValueToSet = new List<object>() { (!string.IsNullOrWhiteSpace(IntervalType) ? IntervalType : string.Empty) };
                        }
                        else if (p.ParameterName.Contains("@sParentPprId"))
                        {
                            p.ValueToSet = new List<object>() { SelectedCategoryComponent != null ? SelectedCategoryComponent.ComponentRunTimeId : string.Empty };
                        }
                        else if (p.ParameterName.Contains("@sReadingDate"))
                        {
                            // AsOnDate is set on every category change that has a reading date; it
                            // is trimmed to the calendar date with Unspecified kind.
                            p.ValueToSet = new List<object>() { new DateTime(AsOnDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        else if (p.ParameterName.Contains("@sIsSelectAll"))
                        {
                            p.ValueToSet = new List<object>() { ShowAllComponents };
                        }
                    }

                    CreateProgess();
                    var vesselReportServices = new VesselReportServices();
                    await vesselReportServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Report details not found.");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribes before dropping the reference, so a later completion event cannot
                // run this handler again.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion

        #region [Exit Handlers]
        public override void Cleanup()
        {
            // List events are unhooked before the list is cleaned up and dropped.
            if (ComponentCounterDetails != null)
            {
                ComponentCounterDetails.OnSelectedItemChanges -= OnSelectedComponentCounterChange;
                ComponentCounterDetails.OnRefreshComplete -= OnRefreshComplete;
                ComponentCounterDetails.Cleanup();
                ComponentCounterDetails = null;
            }

            if (CategoryComponent != null)
            {
                // Items are cleaned up and removed before the collection itself is cleaned up.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if(SideListFilter != null)
            {
                SideListFilter.Cleanup();
                SideListFilter = null;
            }

            // Setting the property to null also notifies every command that has been created.
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (SelectedCategoryComponent != null)
            {
                // Setting this to null runs OnSelectedVesselComponentChange one last time, which
                // clears the label and notifies the commands before their fields are set to null
                // below.
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }

            if (ComponentCounterDetail != null)
            {
                ComponentCounterDetail.Cleanup();
                ComponentCounterDetail = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            
            // Dropping the command fields means that any later read of a command property creates
            // a new command.
            _printRunningListReportCommand = null;
            _printRunningDetailsReportCommand = null;
            _updateRunningHoursReadingsCommand = null;
            _updateRevolutionReadingsCommand = null;
            _updateEventsReadingsCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _printMeterBrokenReportCommand = null;

            // Progress is released last, before the base class cleans up.
            CleanupProgess();
            base.Cleanup();
        }

        #endregion

    }
}

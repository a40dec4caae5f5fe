/*
 * Loads the survey-type work basket rows for one vessel and shows each row as a Gantt-chart bar
 * spanning the calendar month of its due date, next to a vessel header, vessel positions on the
 * time ruler and, outside vessel view, a side filter. RefreshAsync reads the vessel id from the
 * navigation parameters and rebuilds the positions and timeline behaviours. It then settles which
 * vessel is shown (from the parameters, the module's vessel details or the filter) and calls
 * RefreshDetails. RefreshDetails runs the paged work basket fetch and the header fetch together
 * under a new cancellation token, and the filter's apply action calls it again. The fields
 * _vesselId and _workBasketList are shared by loading, chart building, navigation and printing.
 * Every load ends with RaiseCommandChanges so the view and print commands re-check their
 * conditions.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.Scheduling;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket;

public class SurveyScheduleViewModel : BaseNavigationViewModel
{
    #region Properties

    /// <summary>
    /// Set from the navigation parameters, the module's vessel details or the filter's vessel
    /// choice; it feeds the data request, the header, navigation and the report's vessel parameter,
    /// and an empty value keeps printing disabled.
    /// </summary>
    string _vesselId;
    /// <summary>
    /// Read from the "IsComponentCounterUpdated" parameter in RefreshAsync; a missing value or one
    /// that is not a bool becomes false through the nullable cast and GetValueOrDefault.
    /// </summary>
    bool _isCounterReadingUpdated;
    /// <summary>
    /// Holds every page returned by the last fetch, so SetupGanttCharts can rebuild WorkOrders (for
    /// example when the chart is shown again) without calling the service again; it is cleared at
    /// the start of each fetch.
    /// </summary>
    List<WorkBasketDetailResponse> _workBasketList;
    /// <summary>
    /// Seed range handed to a newly built SideFilterViewModel; it is replaced each time the filter
    /// is rebuilt.
    /// </summary>
    private PlannedMaintenanceStartParameter _sideViewParam;
    UserMenuItem _selectedVessel;
    VesselHeaderDetailViewModel _vesselHeaderDetail;
    public VesselHeaderDetailViewModel VesselHeaderDetail
    {
        get { return _vesselHeaderDetail; }
        set
        {
            Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
    }

    private SpecialisedObservableCollection<WorkBasketJobDetailViewModel> _workOrders;
    public SpecialisedObservableCollection<WorkBasketJobDetailViewModel> WorkOrders
    {
        get { return _workOrders; }
        set { Set(() => WorkOrders, ref _workOrders, value); }
    }

    WorkBasketJobDetailViewModel _selectedWorkOrder;
    public WorkBasketJobDetailViewModel SelectedWorkOrder
    {
        get { return _selectedWorkOrder; }
        set
        {
            // Set returns true only when the reference actually changes, so the commands are
            // re-queried only then; the view command depends on a row being selected.
            if (Set(() => SelectedWorkOrder, ref _selectedWorkOrder, value))
            {
                RaiseCommandChanges();
            }
        }
    }

    /// <summary>
    /// Its Start and End are overwritten on every fetch from the filter dates or the defaults. They
    /// are also passed to each bar view model and to each TimeLineRecurrenceBehavior, so those are
    /// rebuilt after the range changes.
    /// </summary>
    GanttChartVisibleRange _visibleRange;
    public GanttChartVisibleRange VisibleRange
    {
        get { return _visibleRange; }
        set { Set(() => VisibleRange, ref _visibleRange, value); }
    }

    TimeSpan _pixelLength;
    public TimeSpan PixelLength
    {
        get { return _pixelLength; }
        set { Set(() => PixelLength, ref _pixelLength, value); }
    }
    ITimeLineVisualizationBehavior _timeLineRecurrenceBehavior;
    public ITimeLineVisualizationBehavior TimeLineRecurrenceBehavior
    {
        get { return _timeLineRecurrenceBehavior; }
        set
        {
            // Assigning the same behaviour instance again returns before Set, so no change
            // notification is raised.
            if (_timeLineRecurrenceBehavior == value)
            {
                return;
            }
            Set(() => TimeLineRecurrenceBehavior, ref _timeLineRecurrenceBehavior, value);
        }
    }

    /// <summary>
    /// Created once, in the first RefreshAsync with parameters, from the vessel id and visible
    /// range of that moment; later refreshes only call Refresh on it.
    /// </summary>
    VesselPostionCollection _positions;
    public VesselPostionCollection Positions
    {
        get { return _positions; }
        set { Set(() => Positions, ref _positions, value); }
    }

    /// <summary>
    /// The ruler behaviour captures the position list when it is built, so it is rebuilt whenever
    /// Positions is replaced; in the constructor Positions is still null outside design mode.
    /// </summary>
    ITimeRulerVisualizationBehavior _timeRulerCustomBehavior;
    public ITimeRulerVisualizationBehavior TimeRulerCustomBehavior
    {
        get { return _timeRulerCustomBehavior; }
        set
        {
            Set(() => TimeRulerCustomBehavior, ref _timeRulerCustomBehavior, value);
        }
    }

    ProgressIndicator _progress;

    public ProgressIndicator Progress
    {
        get { return _progress; }
        set { Set(() => Progress, ref _progress, value); }
    }

    /// <summary>
    /// Has no setter; it is written only by the ShowGanttChart setter, which raises its change
    /// notification by hand.
    /// </summary>
    private string _toggleGanntChartLabel;
    public string ToggleGanntChartLabel
    {
        get { return _toggleGanntChartLabel; }
    }

    private bool _showGanttChart;
    public bool ShowGanttChart
    {
        get { return _showGanttChart; }
        set
        {
            if (Set(() => ShowGanttChart, ref _showGanttChart, value))
            {
                // The label names the action the toggle will perform next, so it reads the
                // opposite of the current state.
                if (value == false)
                {
                    _toggleGanntChartLabel = "Show Gantt Chart";
                }
                else
                {
                    _toggleGanntChartLabel = "Hide Gantt Chart";
                }
                RaisePropertyChanged(() => ToggleGanntChartLabel);
                RaiseCommandChanges();
            }
        }
    }

    /// <summary>
    /// Built only outside vessel view. Its Filter start and end dates drive the visible range, the
    /// request's date range and the print report's date parameters.
    /// </summary>
    SideFilterViewModel _workBasketFilterView;
    public SideFilterViewModel WorkBasketFilterView
    {
        get { return _workBasketFilterView; }
        set { Set(() => WorkBasketFilterView, ref _workBasketFilterView, value); }
    }

    bool _isVesselSelected;
    public bool IsVesselSelected
    {
        get { return _isVesselSelected; }
        set { Set(() => IsVesselSelected, ref _isVesselSelected, value); }
    }

    private RelayCommand _viewWorkOrderCommand;

    /// <summary>
    /// The command is created lazily with its CanExecute check; Cleanup clears the field, so the
    /// next access builds a fresh one.
    /// </summary>
    public RelayCommand ViewWorkOrderCommand
    {
        get
        {
            return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder,
                 CanNavigateViewWorkOrder));
        }
    }

    private RelayCommand _printWorkBasketSurveyCommand;

    public RelayCommand PrintWorkBasketSurveyCommand
    {
        get
        {
            return _printWorkBasketSurveyCommand ?? (_printWorkBasketSurveyCommand = new RelayCommand(
                PrintWorkBasketSurvey,
                CanPrintWorkBasketSurvey));
        }
    }

    private RelayCommand _toggleGanttChartCommand;
    public RelayCommand ToggleGanttChartCommand
    {
        get
        {
            return _toggleGanttChartCommand ?? (_toggleGanttChartCommand = new RelayCommand(
                ToggleGanttChart,
                CanToggleGanttChart));
        }
    }

    #endregion

    #region Constructor
    /// <summary>
    /// Starts with a range from today at midnight to the same day five years on, and builds the
    /// timeline behaviour with a fixed second argument before any data exists. RefreshAsync and
    /// SetupGanttCharts later rebuild it with the WorkOrders item count instead.
    /// </summary>
    public SurveyScheduleViewModel() : base("Survey Schedule", "Survey Schedule", new ResourceIcon("PlannedMaintenanceGeometry"))
    {
        VisibleRange = new GanttChartVisibleRange(DateTime.Now.Date,
            DateTime.Now.Date.AddYears(5));

        TimeLineRecurrenceBehavior =
            new TimeLineRecurrenceBehavior(new DateRange(VisibleRange.Start, VisibleRange.End), 2500);

        TimeRulerCustomBehavior = new TimeRulerCustomBehavior
        {
            PositionList = Positions,
        };

        // Each pixel of the chart's time axis stands for a 23-hour span.
        PixelLength = TimeSpan.FromHours(23);

        //Design Context to auto populate data
        if (IsInDesignMode)
        {
            // The design range starts on the 1st of the current month at midnight. The end is the
            // 1st at 23:59:59, moved seven months on and back one day, so it falls on the last day
            // of the sixth month after the current one. For example, opened in January, the range
            // runs from 1 January to 31 July; the next line then pulls the start ten days earlier.
            VisibleRange = new GanttChartVisibleRange(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(7).AddDays(-1));
            VisibleRange.Start = VisibleRange.Start.AddDays(-10);

            WorkOrders = new SpecialisedObservableCollection<WorkBasketJobDetailViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            PixelLength = TimeSpan.FromHours(23);

            // Design rows pass RaiseCommandChanges as their callback and a bar spanning the
            // current calendar month; rows built from real data in SetupGanttCharts pass null for
            // both the title and the callback.
            WorkOrders.Add(new RecurrenceWorkBasketJobDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new WorkBasketDetailResponse
            {
                ComponentName = "Component 1",
                JobName = "Job 1",
                Type = "LSC",
                Frequency = 2,
                FrequencyType = "Months",
                FrequencyTypeShortCode = "M",
                DueDate = DateTime.Now.AddDays(-5),
                IsCritical = true,
                Status = "WO",
                RescheduleCount = 1,
                OriginalDueDate = DateTime.Now.AddDays(-10)
            }, "Test Title", new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)), null, RaiseCommandChanges, VisibleRange.Start, VisibleRange.End));

            WorkOrders.Add(new RecurrenceWorkBasketJobDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new WorkBasketDetailResponse
            {
                ComponentName = "Component 1",
                JobName = "Job 2",
                Type = "LSC",
                DueDate = DateTime.Now.AddDays(-5),
                IsCritical = true,
                Status = "SCMP",
                Frequency = 4,
                FrequencyTypeShortCode = "W",
            }, null, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)), null, RaiseCommandChanges, VisibleRange.Start, VisibleRange.End));


            WorkOrders.Add(new RecurrenceWorkBasketJobDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new WorkBasketDetailResponse
            {
                ComponentName = "Component 1",
                JobName = "Job 3",
                Type = "LSC",
                DueDate = DateTime.Now,
                Status = "OCMP",
                Frequency = 400,
                FrequencyTypeShortCode = "H",
            }, null, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)), null, RaiseCommandChanges, VisibleRange.Start, VisibleRange.End));


            WorkOrders.Add(new RecurrenceWorkBasketJobDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new WorkBasketDetailResponse
            {
                ComponentName = "Component 2",
                JobName = "Job 1",
                Type = "LSC",
                DueDate = DateTime.Now,
                Status = "CLS",
                Frequency = 10000,
                FrequencyTypeShortCode = "REV",
            }, "Test Title2", new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)), null, RaiseCommandChanges, VisibleRange.Start, VisibleRange.End));


            WorkOrders.Add(new RecurrenceWorkBasketJobDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new WorkBasketDetailResponse
            {
                ComponentName = "Component 2",
                JobName = "Job 2",
                Type = "LSC",
                DueDate = DateTime.Now,
                Status = "SJ/ST",
                Frequency = 10,
                FrequencyTypeShortCode = "EVT",
            }, null, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)), null, RaiseCommandChanges, VisibleRange.Start, VisibleRange.End));

            // This last sample row sits in the following month, so the designer shows bars in two
            // months.
            WorkOrders.Add(new RecurrenceWorkBasketJobDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new WorkBasketDetailResponse
            {
                ComponentName = "Component 2",
                JobName = "Job 3",
                Type = "LSC",
                DueDate = DateTime.Now,
                IsCritical = true,
                Status = "SDEF",
                Frequency = 12,
                FrequencyTypeShortCode = "W",
            }, null, new DateTime(DateTime.Now.AddMonths(1).Year, DateTime.Now.AddMonths(1).Month, 1), new DateTime(DateTime.Now.AddMonths(1).Year, DateTime.Now.AddMonths(1).Month, DateTime.DaysInMonth(DateTime.Now.AddMonths(1).Year, DateTime.Now.AddMonths(1).Month)), null, RaiseCommandChanges, VisibleRange.Start, VisibleRange.End));


            SelectedWorkOrder = WorkOrders.FirstOrDefault();

            // Positions is replaced here, so both behaviours are rebuilt afterwards to reference
            // the new list and the design range.
            Positions = new VesselPostionCollection();
            Positions.Add(new VesselPostionDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new VesselPosition
            {
                DateOfArrival = DateTime.Now,
                FromPort = "Singapore"
            }));

            TimeRulerCustomBehavior = new TimeRulerCustomBehavior
            {
                PositionList = Positions,
            };

            TimeLineRecurrenceBehavior = new TimeLineRecurrenceBehavior(new DateRange(VisibleRange.Start, VisibleRange.End), 2500);
        }
    }

    /// <summary>
    /// Ensures the work order collection exists.
    /// </summary>
    protected override void Initialise()
    {
        // Creates the collection only when none exists, so a collection already filled (for
        // example in design mode) is kept.
        if (WorkOrders == null)
        {
            WorkOrders = new SpecialisedObservableCollection<WorkBasketJobDetailViewModel>();
        }
    }

    /// <summary>
    /// Handles the task to refresh asynchronously.
    /// </summary>
    /// <param name="parameter">The action to be applied.</param>
    public async override Task RefreshAsync(object parameter)
    {
        // A parameter that is not a string-to-object dictionary makes the whole refresh a no-op.
        // The indexer lookups below require both keys, since a missing key throws
        // KeyNotFoundException.
        var parameters = parameter as Dictionary<string, object>;
        if (parameters != null)
        {
            _vesselId = parameters["VesselId"] as string;
            _isCounterReadingUpdated = (parameters["IsComponentCounterUpdated"] as bool?)
                    .GetValueOrDefault();

            if (Positions == null)
            {
                // The positions are created with the visible range of this first refresh; later
                // changes to the filter dates do not rebuild them here.
                Positions = new VesselPostionCollection(NavigationContext, _vesselId, VisibleRange.Start, VisibleRange.End);
            }
            Positions.Refresh();

            TimeRulerCustomBehavior = new TimeRulerCustomBehavior
            {
                PositionList = Positions,
            };
            // Built with the item count from the previous load, because the fetch has not run yet;
            // SetupGanttCharts rebuilds it after the new rows arrive.
            TimeLineRecurrenceBehavior = new TimeLineRecurrenceBehavior(new DateRange(VisibleRange.Start, VisibleRange.End), WorkOrders.ItemsCount);
            // In vessel view the filter is never built. The vessel comes from the parameters when
            // daughter craft apply, otherwise from the module's vessel details when those carry an
            // id; if neither branch applies, _vesselId keeps the value read above.
            if (IsVesselView)
            {
                if (IsDaughterCraftApplicable && parameters != null)
                {
                    _vesselId = parameters.ContainsKey("VesselId") ? parameters["VesselId"] as string : null;
                    _selectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.OFFICE_VESSELVIEW
                    };
                }
                else if (VMService.ModuleService.VesselDetails != null &&
                         !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _selectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.OFFICE_VESSELVIEW
                    };
                }
            }
            else
            {
                // Outside vessel view the existing filter is dropped, so the null check below
                // always passes and each refresh builds a new filter with default dates, losing
                // earlier filter choices.
                if (WorkBasketFilterView != null)
                {
                    WorkBasketFilterView = null;
                }

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _selectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.OFFICE_VESSELVIEW
                    };
                    // This is always true here, because the item was just created with
                    // OFFICE_VESSELVIEW.
                    IsVesselSelected = _selectedVessel.UserMenuItemType == UserMenuItemType.OFFICE_VESSELVIEW;
                }

                if (WorkBasketFilterView == null)
                {
                    if (_sideViewParam != null)
                    {
                        _sideViewParam = null;
                    }
                    // Default filter range: the 1st of the current month, through the last day of
                    // the previous month five years on. For example, opened in March, the 1st at
                    // 23:59:59 plus five years is 1 March, and one day back gives the end of
                    // February, so the range covers 60 whole months.
                    _sideViewParam = new PlannedMaintenanceStartParameter
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddYears(5).AddDays(-1)
                    };
                    WorkBasketFilterView = new SideFilterViewModel(_sideViewParam, NavigationContext, ID, false, false, false);
                    WorkBasketFilterView.IsVesselsOpen = false;
                    // The handler is what re-runs RefreshDetails after the user applies the
                    // filter.
                    WorkBasketFilterView.ApplyFilterAction += ApplyFilterAction;
                }
            }
            // Fire-and-forget, since RefreshDetails is async void; RefreshAsync completes before
            // the data has loaded.
            RefreshDetails();
        }
    }

    #endregion

    #region Methods

    #region Housekeeping methods

    /// <summary>
    /// Resonsible to raise changes to various command which is dependent on the on property of this view model.
    /// </summary>
    public override void RaiseCommandChanges()
    {
        // The null-conditional skips commands never accessed, because they have no bindings to
        // notify; the toggle command is left out here because it can always execute.
        _viewWorkOrderCommand?.RaiseCanExecuteChanged();
        _printWorkBasketSurveyCommand?.RaiseCanExecuteChanged();
        base.RaiseCommandChanges();
    }

    #endregion

    #region FilterAction

    /// <summary>
    /// Applies to filter action
    /// </summary>
    /// <param name="parameter"></param>
    private void ApplyFilterAction(PlannedMaintenanceStartParameter parameter)
    {
        // The vessel and dates are read from WorkBasketFilterView itself rather than from the
        // parameter, and with no filter view nothing is reloaded.
        if (WorkBasketFilterView != null)
        {
            // A vessel picked in VesselLookup takes priority over the Vessels list.
            if (WorkBasketFilterView.VesselLookup != null && WorkBasketFilterView.VesselLookup.SelectedItem !=
                                                          null)
            {
                WorkBasketFilterView.IsVesselsOpen = false;
                _vesselId = WorkBasketFilterView.VesselLookup.SelectedItem.Entity.VesselId;
                _selectedVessel = new UserMenuItem
                {
                    Identifier = WorkBasketFilterView.VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.OFFICE_VESSELVIEW
                };
                IsVesselSelected = _selectedVessel.UserMenuItemType == UserMenuItemType.OFFICE_VESSELVIEW;
            }
            else if (WorkBasketFilterView.Vessels != null && WorkBasketFilterView.Vessels.SelectedItem != null && WorkBasketFilterView.Vessels.SelectedItem.Entity != null)
            {
                WorkBasketFilterView.IsVesselsOpen = false;
                // A Vessels entry is used as the selected menu item directly. When it is not a
                // vessel-view item, _vesselId becomes null, so the fetch runs without a vessel id
                // and printing stays disabled.
                _selectedVessel = WorkBasketFilterView.Vessels.SelectedItem.Entity;
                IsVesselSelected = _selectedVessel.UserMenuItemType == UserMenuItemType.OFFICE_VESSELVIEW;
                _vesselId = IsVesselSelected ? _selectedVessel?.Identifier : null;
            }
            RefreshDetails();
        }
        RaiseCommandChanges();
    }

    #endregion

    #region Fetching Details

    /// <summary>
    /// Responsible for refreshing the whole view.
    /// </summary>
    private async void RefreshDetails()
    {
        AddIsBusy();
        try
        {
            // Each refresh takes a token of its own; the paging loop in GetWorkBasketDetails stops
            // between pages once its token reports cancellation.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            // The work basket fetch and the header fetch run concurrently; only the fetch receives
            // the token.
            await Task.WhenAll(GetWorkBasketDetails(token), GetVesselHeaderDetail());
        }
        catch (OperationCanceledException) { /* Ignore */ }
        finally
        {
            RemoveIsBusy();
        }
    }

    /// <summary>
    /// Gets the header detail of the selected vessel.
    /// </summary>
    private async Task GetVesselHeaderDetail()
    {
        // One header view model is created lazily and reused across refreshes.
        if (VesselHeaderDetail == null)
        {
            VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
        }

        // The header is reloaded only when the vessel id changes, so repeated refreshes for the
        // same vessel skip the call; two nulls compare equal and also skip it.
        if (_vesselId != VesselHeaderDetail.VesselId)
        {
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
    }

    private bool CanNavigateViewWorkOrder()
    {
        return SelectedWorkOrder != null;
    }

    /// <summary>
    /// Opens the selected row. A row with a schedule task id goes to the work order screen with a
    /// typed parameter, and any other row goes to the unplanned work order screen, opened in view
    /// mode through a dictionary of ids.
    /// </summary>
    private void NavigateViewWorkOrder()
    {
        string jobId = null;
        string wordOrderId = null;
        string workOrderStatusId = null;
        string scheduleTaskId = null;
        string componentId = null, jobIntervalTypeId = null, systemAreaId = null;
        int? rescheduleCount = null;
        if (WorkOrders != null)
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                jobId = SelectedWorkOrder.WorkBasketJobDetail.JobId;
                wordOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId;
                workOrderStatusId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderStatusId;
                scheduleTaskId = SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId;
                componentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId;
                systemAreaId = SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId;
                jobIntervalTypeId = SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId;
                rescheduleCount = SelectedWorkOrder.WorkBasketJobDetail.RescheduleCount;
            }
        }
        // An empty or whitespace schedule task id, including the case where nothing is selected,
        // takes the unplanned work order path.
        if (!string.IsNullOrWhiteSpace(scheduleTaskId))
        {
            PMSNavigationParameter viewParam = new PMSNavigationParameter
            {
                WorkOrderId = wordOrderId,
                ScheduleTaskId = scheduleTaskId,
                ComponentId = componentId,
                ParentId = ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.OFFICE_VESSELVIEW }
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(viewParam);
        }
        else
        {
            Dictionary<string, object> navigationParams = new Dictionary<string, object>
            {
                { "VesselId", _vesselId}
               , { "ComponentId", componentId }
               , { "CategoryId", systemAreaId }
               , { "AddSWO", false }
               , { "ViewSWO", true }
               , { "WorkOrderId", wordOrderId }
               , { "VesselName", VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : string.Empty }
               , { "ComponentListKey", null }
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, navigationParams);
        }
    }

    /// <summary>
    /// Gets the survey work basket details of the selected vessel from the database.
    /// </summary>
    /// <param name="token">The token which can be used to cancel the operation</param>
    private async Task GetWorkBasketDetails(CancellationToken token)
    {
        // Clears the old rows first, aligns the visible range with the filter, then requests pages
        // of 600 rows until every page is read, the service returns nothing, or the token is
        // cancelled.
        AddIsBusy();
        if (WorkOrders == null)
        {
            WorkOrders = new SpecialisedObservableCollection<WorkBasketJobDetailViewModel>();
        }
        if (_workBasketList == null)
        {
            _workBasketList = new List<WorkBasketDetailResponse>();
        }
        // Clearing before the request means a cancelled or empty load leaves an empty chart rather
        // than the previous vessel's rows.
        _workBasketList.Clear();
        WorkOrders.CleanupItems();
        WorkOrders.Clear();
        // Clearing the selection disables the view command through the SelectedWorkOrder setter.
        SelectedWorkOrder = null;
        if (VisibleRange != null)
        {
            // Without a filter date, Start falls back to the 1st of the current month and End to
            // the last day of the previous month five years on, the same defaults RefreshAsync
            // gives the filter.
            VisibleRange.Start = WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.StartDate.HasValue ? WorkBasketFilterView.Filter.StartDate.Value.Date : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            VisibleRange.End = WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.EndDate.HasValue ? WorkBasketFilterView.Filter.EndDate.Value.Date : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddYears(5).AddDays(-1);
        }
        try
        {
            // The dates repeat the visible-range expressions so the request and the chart cover
            // the same span; the job types are limited to the survey job class.
            var request = new WorkBasketDetailRequest
            {
                VesselId = _vesselId,
                FromDate = WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.StartDate.HasValue ? WorkBasketFilterView.Filter.StartDate.Value.Date : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                ToDate = WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.EndDate.HasValue ? WorkBasketFilterView.Filter.EndDate.Value.Date : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddYears(5).AddDays(-1),
                ShowDue = true,
                JobTypeIds = new List<string>()
                {
                    EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobClassType.JobClassType_Survey)
                },
                ShowPreviousMonthsOverdue = true,
                ShowCurrentMonthOverdue = true,
                OfficeApproval = -1,
                Criticality = -1
            };
            // totalPages stays null until the first non-empty page and is taken only from that
            // page. For example, TotalPages 3 fetches pages 1, 2 and 3; PageNumber then becomes 4,
            // which fails the 4 <= 3 test and ends the loop.
            int? totalPages = null;
            PagedRequest pageRequest = new PagedRequest
            {
                PageNumber = 1,
                PageSize = 600
            };
            // A do-while ensures page 1 is always requested before totalPages is known.
            do
            {
                request.PageNumber = pageRequest.PageNumber;
                request.PageSize = pageRequest.PageSize;
                var result = await VMService.DataService.SSMarineWorkBasketAPI.GetVesselWorkBasketDetail(request,
                    token);
                if (result != null && result.Result != null && result.Result.Any())
                {

                    _workBasketList.AddRange(result.Result.ToList());
                    if (!totalPages.HasValue)
                    {
                        totalPages = result.TotalPages;
                        pageRequest.TotalRecords = result.TotalRecords;
                    }
                }
                else
                {
                    // A null or empty page sets totalPages to 0, so the loop condition fails and
                    // paging stops.
                    totalPages = 0;
                }
                pageRequest.PageNumber++;
            }
            while (totalPages.HasValue && pageRequest.PageNumber <= totalPages.Value && !token.IsCancellationRequested);
        }
        catch (OperationCanceledException) { }
        finally
        {
            RemoveIsBusy();
        }

        // With no rows, SetupGanttCharts is skipped, so WorkOrders stays empty and the timeline
        // behaviour keeps its earlier item count.
        if (_workBasketList != null && _workBasketList.Any())
        {
            SetupGanttCharts();
        }

        RaiseCommandChanges();
    }

    private void SetupGanttCharts()
    {
        // Rebuilds the bar rows from the cached list and then rebuilds the timeline behaviour with
        // the new row count; it can run again without a fetch.
        if (WorkOrders != null)
        {
            WorkOrders.CleanupItems();
            WorkOrders.Clear();

            if (_workBasketList != null && _workBasketList.Any())
            {
                // A row without a DueDate uses the default date. Each bar spans the whole calendar
                // month of its due date. For example, a due date in February of a leap year gives
                // a bar from the 1st to the 29th.
                WorkOrders.AddRange(_workBasketList.Select(x => new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, x, null,
                       new DateTime(x.DueDate.GetValueOrDefault().Year, x.DueDate.GetValueOrDefault().Month, 1),
                       new DateTime(x.DueDate.GetValueOrDefault().Year, x.DueDate.GetValueOrDefault().Month, DateTime.DaysInMonth(x.DueDate.GetValueOrDefault().Year, x.DueDate.GetValueOrDefault().Month)),
                       null, null, VisibleRange.Start, VisibleRange.End)).ToList());

                // Selecting the first row lets the view command run without a click.
                SelectedWorkOrder = WorkOrders.FirstOrDefault();
            }
            // Rebuilt even when no rows were added, so the behaviour's count matches the current
            // collection.
            TimeLineRecurrenceBehavior = new TimeLineRecurrenceBehavior(new DateRange(VisibleRange.Start, VisibleRange.End), WorkOrders.ItemsCount);
        }
    }

    #endregion

    #region Reports

    /// <summary>
    /// Printing needs a vessel, a filter with both start and end dates, and at least one loaded
    /// row; in vessel view RefreshAsync never creates the filter, so this returns false there.
    /// </summary>
    private bool CanPrintWorkBasketSurvey()
    {
        return !string.IsNullOrWhiteSpace(_vesselId) && WorkBasketFilterView != null &&
               WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.StartDate.HasValue &&
               WorkBasketFilterView.Filter.EndDate.HasValue && WorkOrders != null && WorkOrders.Any();
    }

    private void PrintWorkBasketSurvey()
    {
        // The task is stored in a local and not awaited, so the command returns at once while the
        // export runs.
        var x = PrintWorkBasketSurveyAsync();
    }

    private async Task PrintWorkBasketSurveyAsync()
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();
        try
        {
            // The report definition is looked up by its file-name key; a null result shows an
            // information alert instead of exporting.
            var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                EnumsHelper.GetKeyValue(ReportMaster.PlannedMaintenance_WorkBasket_Survey_Print), token);
            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.Excel;
                // Each parameter is matched by name in order and takes the first branch that fits,
                // so the broad "SystemArea" test has to exclude "@TopSystemArea" explicitly.
                // Parameters that match no branch keep whatever value the definition already had.
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@sVES_ID"))
                    {
                        reportParameter.ValueToSet = new List<object> { _vesselId };
                    }
                    else if (reportParameter.ParameterName.Contains("SystemArea") && !reportParameter.ParameterName.Equals("@TopSystemArea"))
                    {
                        reportParameter.ValueToSet = new List<object> { string.Empty };
                    }
                    else if (reportParameter.ParameterName.Contains("@dDateFrom"))
                    {
                        // The Value accesses rely on CanPrintWorkBasketSurvey having checked that
                        // both filter dates are set.
                        reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.StartDate.Value.Date };
                    }
                    else if (reportParameter.ParameterName.Contains("@dDateTo"))
                    {
                        reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.EndDate.Value.Date };
                    }
                    else if (reportParameter.ParameterName.Equals("@TopSystemArea"))
                    {
                        reportParameter.ValueToSet = new List<object> { null };
                    }
                    else if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                    {
                        reportParameter.ValueToSet = new List<object> { null };
                    }
                    else if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                    {
                        reportParameter.ValueToSet = new List<object> { null };
                    }
                    else if (reportParameter.ParameterName.Contains("@sPTR_ParentID"))
                    {
                        reportParameter.ValueToSet = new List<object> { null };
                    }
                    else if (reportParameter.ParameterName.Contains("@DepartmentIds"))
                    {
                        reportParameter.ValueToSet = new List<object> { "" };
                    }
                    else if (reportParameter.ParameterName.Contains("@ResponsibilityIds"))
                    {
                        reportParameter.ValueToSet = new List<object> { "" };
                    }
                    else if (reportParameter.ParameterName.Contains("@WorkOrderStatusIds"))
                    {
                        reportParameter.ValueToSet = new List<object> { "" };
                    }
                    else if (reportParameter.ParameterName.Contains("@JobTypeIds"))
                    {
                        reportParameter.ValueToSet = new List<object> { "SYST00000024" };
                    }
                    else if (reportParameter.ParameterName.Contains("@sCritical"))
                    {
                        // The -1 values mirror the Criticality and OfficeApproval values sent in
                        // the data request.
                        reportParameter.ValueToSet = new List<object> { -1 };
                    }
                    else if (reportParameter.ParameterName.Contains("@sOfficeApproval"))
                    {
                        reportParameter.ValueToSet = new List<object> { -1 };
                    }
                    else if (reportParameter.ParameterName.Contains("@ShowDue"))
                    {
                        // The true flags mirror ShowDue, ShowCurrentMonthOverdue and
                        // ShowPreviousMonthsOverdue in the data request.
                        reportParameter.ValueToSet = new List<object> { true };
                    }
                    else if (reportParameter.ParameterName.Contains("@ShowCurrentMonthOverdue"))
                    {
                        reportParameter.ValueToSet = new List<object> { true };
                    }
                    else if (reportParameter.ParameterName.Contains("@ShowPreviousMonthsOverdue"))
                    {
                        reportParameter.ValueToSet = new List<object> { true };
                    }
                    else if (reportParameter.ParameterName.Contains("@ShowAllScheduleTask"))
                    {
                        reportParameter.ValueToSet = new List<object> { false };
                    }
                    else if (reportParameter.ParameterName.Contains("@bInRangeWO"))
                    {
                        reportParameter.ValueToSet = new List<object> { null };
                    }
                    else if (reportParameter.ParameterName.Contains("@bAllocatedSpares"))
                    {
                        reportParameter.ValueToSet = new List<object> { null };
                    }
                    else if (reportParameter.ParameterName.Contains("@bJSARequired"))
                    {
                        reportParameter.ValueToSet = new List<object> { null };
                    }
                    else if (reportParameter.ParameterName.Contains("@bRoundsWO"))
                    {
                        reportParameter.ValueToSet = new List<object> { null };
                    }
                    else if (reportParameter.ParameterName.Contains("@sRescheduleTypeIds"))
                    {
                        reportParameter.ValueToSet = new List<object> { "" };
                    }
                }
                // The progress indicator must exist before the export starts, because the export
                // receives it.
                CreateProgess();
                var vesselReportService = new VesselReportServices();
                await vesselReportService.ExportVesselReport(reportRequest, Progress,
                    token);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "No details found.");
            }
        }
        catch (OperationCanceledException) { }
        finally
        {
            RemoveIsBusy();
            // Cleanup runs here and also from the ProgressComplete handler; the null check in
            // CleanupProgess makes whichever call comes second do nothing.
            CleanupProgess();
        }
    }

    /// <summary>
    /// Setup progress indicator and ensured it is only created once.
    /// </summary>
    private void CreateProgess()
    {
        // Reuses an existing indicator, so the handler is subscribed only once per indicator.
        if (Progress == null)
        {
            Progress = new ProgressIndicator();
            Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
        }
    }
    /// <summary>
    /// Handles cleanup of progress indicator on complete
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventArgs"></param>
    private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
    {
        // Unsubscribes and drops the indicator as soon as the export reports completion.
        CleanupProgess();
    }

    #endregion

    /// <summary>
    /// Responsible for determining if toggle Gantt chart command can be executed.
    /// </summary>
    /// <returns>Returns true if can toggle Gantt chart else false.</returns>
    private bool CanToggleGanttChart()
    {
        // Always true, so the toggle is never disabled and RaiseCommandChanges does not need to
        // notify it.
        return true;
    }

    /// <summary>
    /// Responsible to change the Gantt chart visibility.
    /// </summary>
    private void ToggleGanttChart()
    {
        // Showing the chart rebuilds the bars from the cached list without a fetch, while hiding
        // it leaves WorkOrders untouched.
        ShowGanttChart = !ShowGanttChart;

        if (ShowGanttChart)
        {
            SetupGanttCharts();
        }
    }
    #region Cleanup

    /// <summary>
    /// Cleanup progess indicator
    /// </summary>
    private void CleanupProgess()
    {
        if (Progress != null)
        {
            // The handler is removed before the reference is dropped, so a completion event from
            // this indicator no longer reaches this view model.
            Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
            Progress = null;
        }
    }

    /// <summary>
    /// Handles the cleanup of viewmodel
    /// </summary>
    public override void Cleanup()
    {
        // Backing fields are used instead of the properties, so teardown raises no property change
        // notifications to the view.
        if (_positions != null)
        {
            _positions.Cleanup();
            _positions = null;
        }

        if (_workBasketList != null)
        {
            _workBasketList.Clear();
            _workBasketList = null;
        }

        if (_visibleRange != null)
        {
            _visibleRange.Cleanup();
            _visibleRange = null;
        }

        if (_workOrders != null)
        {
            _workOrders.Cleanup();
            _workOrders = null;
        }

        if (_selectedWorkOrder != null)
        {
            _selectedWorkOrder.Cleanup();
            _selectedWorkOrder = null;
        }
        
        if (_vesselHeaderDetail != null)
        {
            _vesselHeaderDetail.Cleanup();
            _vesselHeaderDetail = null;
        }

        // Only the view and print command fields are cleared; their getters would build new
        // commands if accessed again.
        _viewWorkOrderCommand = null;
        _printWorkBasketSurveyCommand = null;

        // The base cleanup runs last, after this view model's own children are released.
        base.Cleanup();
    }

    #endregion

    #endregion
}

/*
 * Drives a port state control inspection analysis screen. It fetches inspection reports and
 * several breakdown and causation lists for a date range and vessel scope, narrows the reports
 * with checkbox menu options, and feeds the results to a DevExpress dashboard loaded from an XML
 * layout. Date changes, quarter selection and the vessel filter commands all funnel into
 * RefreshDshBoard. RefreshDshBoard disposes the current dashboard and calls Refresh, which reloads
 * every list in parallel and then filters and rebuilds the dashboard. The dashboard pulls its data
 * back through DDataLoading by data source name. The _isLoaded flag gates Refresh, so nothing is
 * fetched until RefreshAsync or a quarter selection starts the first load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.Dashboard;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using DevExpress.DashboardCommon;
using Lookup = EvraTo.DataServices.Shared.Contracts.Common.Lookup;
using GalaSoft.MvvmLight.Command;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    /// <summary>
    /// The POCOViewModel attribute lets ViewModelSource.Create build a runtime descendant of this
    /// type, which is what Create below returns.
    /// </summary>
    [POCOViewModel]
    public class PSCInspAnalysisViewModel : BaseNavigationViewModel
    {
        private const string _pageTitle = "Port State Control Performance Analysis: ";
        /// <summary>
        /// Gates Refresh: while false, fetches are skipped. This lets RefreshQuarter change both
        /// dates without each setter triggering its own reload.
        /// </summary>
        private bool _isLoaded;
        private String UserId;
        /// <summary>
        /// Vessel scope passed to every service call through FltType; null or blank means the
        /// MANAGED scope.
        /// </summary>
        private string _fltType;

        private bool _showDashboard;
        private string _dshBoardSelected;
        private string _noDataLabel;

        /// <summary>
        /// Unfiltered reports from the last non-null fetch. _pscReports holds the checkbox-filtered
        /// subset once FilterResults finds that it differs.
        /// </summary>
        private List<PSCInspection> _pscAllReports;
        private List<PSCInspection> _pscReports;
        private List<PSCAnalBreakdown> _pscSystemAreas;
        private List<PSCAnalBreakdown> _pscActions;
        private List<PSCAnalBreakdown> _pscGroupCodes;
        private List<PSCAnalBreakdown> _pscGroupCodebBreakdowns;
        private List<PSCCausations> _pscCausations;

        private string _title;
        private string _filterTitle;
        private DateTime _fromDate;
        private DateTime _toDate;

        private DsbBoardInspPSC _dshBoardPSC;
        private string _header;

        private MenuItemGroup _fleetFilter;
        private AnalysisVesFilters _filterSelected;

        private MenuItemGroup _filtersGroup;
        private MenuItemMultiSelection _Filters;
        private List<Lookup> _quarterList;
        private Lookup _selectedQuarter;

        #region ViewModel CLASS

        // Use the Create methods to initialize ViewModel.
        public static PSCInspAnalysisViewModel Create()
        {
            return ViewModelSource.Create(() => new PSCInspAnalysisViewModel());
        }

        public PSCInspAnalysisViewModel()
            : base("PSC", "Inspection Manager", new ResourceIcon("CommonGeometry"))
        {
            // The default range is the last three months up to the end of today; the string round
            // trip sets the to-date's time to 23:59:59 on today's date.
            _fromDate = DateTime.Now.AddMonths(-3);
            _toDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));
            QuarterList = AnalysisFilters.QuarterList;

            #region Filter Menu
            // Any change in the multi-selection re-filters the reports already fetched through
            // RaiseFilterChange, without a new service call.
            _Filters = new MenuItemMultiSelection("Filters",
                (item) => { RaiseFilterChange(); })
            { DisplaySize = DisplaySize.NORMAL, Icon = "FilterGeometry" };
            // Detained and Refusal have no per-item action; their checked state is only read later
            // by FilterResults.
            _Filters.Items.Add(new MenuItemCheckbox(
                EnumsHelper.GetKeyValue(AnalysisPSCFilters.Detained),
                null,
                (menuItem, isChecked) => { }));
            _Filters.Items.Add(new MenuItemCheckbox(
                EnumsHelper.GetKeyValue(AnalysisPSCFilters.Refusal),
                null,
                (menuItem, isChecked) => { }));
            // Outstanding and Overdue share SelectStatusFilterAction, which keeps at most one of
            // them checked.
            _Filters.Items.Add(new MenuItemCheckbox(
                EnumsHelper.GetKeyValue(AnalysisPSCFilters.Outstanding),
                null,
                SelectStatusFilterAction));
            _Filters.Items.Add(new MenuItemCheckbox(
                EnumsHelper.GetKeyValue(AnalysisPSCFilters.Overdue),
                null,
                SelectStatusFilterAction));
            _filtersGroup = new MenuItemGroup("Insp Filters");
            _filtersGroup.Items.Add(_Filters);
            #endregion  
            SetupFleetFilter();

            // Forces the static constructors of every exported type in the assemblies holding
            // these DevExpress dashboard item types. RunClassConstructor does nothing for a type
            // whose constructor has already run, so repeats across shared assemblies or later
            // instances do no extra work.
            RunTypeInitializers(Assembly.GetAssembly(typeof(ListBoxDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(ChartDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(PieDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(GridDashboardItem)));
        }
        #endregion  

        #region DATA

        #region Fields
        private string FltType
        {
            // Falls back to the MANAGED key when no vessel filter command has set a value, for
            // example after construction or RefreshDshBoardAllVess.
            get { return string.IsNullOrWhiteSpace(this._fltType) ? EnumsHelper.GetKeyValue(AnalysisFltTypes.MANAGED) : _fltType; }
        }

        public bool ShowDashboard
        {
            get => _showDashboard;
            set => Set(() => ShowDashboard, ref _showDashboard, value);
        }

        public string DshBoardSelected
        {
            // Defaults to the summary layout under a Dashboards folder relative to the working
            // directory until ViewCommand supplies another path.
            get => string.IsNullOrEmpty(_dshBoardSelected) ? ".\\" + @"Dashboards\DashboardInspPSCSumm.xml" : _dshBoardSelected;
            set => _dshBoardSelected = value;
        }

        private string AllVesselsLabel
        {
            get { return "All Vessels"; }
        }
        private string MyVesselsLabel
        {
            get { return "My Responsibilities"; }
        }
        private string MyFavouritesLabel
        {
            get { return "Favourites"; }
        }
        private string MyOfficesLabel
        {
            get { return "Offices"; }
        }

        public string NoDataLabel
        {
            get => _noDataLabel;
            set => Set(() => NoDataLabel, ref _noDataLabel, value);
        }

        private List<PSCInspection> PscReports
        {
            get
            {
                // Returns the filtered list once FilterResults has stored one, otherwise the
                // unfiltered list; both are null before the first fetch.
                return _pscReports == null ? _pscAllReports : _pscReports;
            }
        }

        public string Title
        {
            get => _title;
            // The setter stores the page prefix plus the value, so setting the favourites label
            // makes Title read 'Port State Control Performance Analysis: Favourites'.
            set => Set(() => Title, ref _title, _pageTitle + value);
        }

        public string FilterTitle
        {
            get => _filterTitle;
            set => Set(() => FilterTitle, ref _filterTitle, value);
        }

        public DateTime FromDate
        {
            // Reads back as midnight of the stored day, so a stored 14:30 is sent to the services
            // as 00:00:00 of that date.
            get => this._fromDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
            set
            {
                // Only an actual change pushes the value into the dashboard's first parameter and
                // reloads. The parameter is written only when a dashboard exists with at least two
                // parameters.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (this.DshBoardPSC != null && this.DshBoardPSC.Parameters.Count > 1)
                        this.DshBoardPSC.Parameters[0].Value = value;
                    RefreshDshBoard();
                }
            }
        }
        public DateTime ToDate
        {
            // Reads back as 23:59:59 of the stored day so the range covers the whole last day; the
            // stored time portion is ignored.
            get => this._toDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    // Index 1 holds the to-date, paired with index 0 in FromDate.
                    if (this.DshBoardPSC != null && this.DshBoardPSC.Parameters.Count > 1)
                        this.DshBoardPSC.Parameters[1].Value = value;
                    RefreshDshBoard();
                }
            }
        }
        public DsbBoardInspPSC DshBoardPSC
        {
            get => _dshBoardPSC;
            set => Set(() => DshBoardPSC, ref _dshBoardPSC, value);
        }

        public string Header
        {
            get => _header;
            set => Set(() => Header, ref _header, value);
        }

        public MenuItemGroup FleetFilter
        {
            get { return _fleetFilter; }
            set { Set(() => FleetFilter, ref _fleetFilter, value); }
        }

        public MenuItemGroup FiltersGroup
        {
            get { return _filtersGroup; }
        }

        public List<Lookup> QuarterList
        {
            get
            {
                return _quarterList;
            }
            set
            {
                Set(() => QuarterList, ref _quarterList, value);
            }
        }

        public Lookup SelectedQuarter
        {
            get
            {
                return _selectedQuarter;
            }
            set
            {
                Set(() => SelectedQuarter, ref _selectedQuarter, value);
            }
        }

        public int SelectedYear
        {
            // Taken from the from-date, so RefreshQuarter picks quarters within the year in which
            // the current range starts.
            get => this._fromDate.Year;
        }

        #endregion

        #region Commands
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            // Each command is created on first access and cached, so later reads return the same
            // instance.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDshBoard)); }
        }
        private RelayCommand _refreshAllVessCommand;
        private RelayCommand _refreshMyVessCommand;
        public RelayCommand RefreshMyVessCommand
        {
            get { return _refreshMyVessCommand ?? (_refreshMyVessCommand = new RelayCommand(RefreshDshBoardMyRespVess)); }
        }
        private RelayCommand _refreshMyFavCommand;
        public RelayCommand RefreshMyFavCommand
        {
            get { return _refreshMyFavCommand ?? (_refreshMyFavCommand = new RelayCommand(RefreshDshBoardMyFavVess)); }
        }
        private RelayCommand _refreshMyOffCommand;
        public RelayCommand RefreshMyOffCommand
        {
            get { return _refreshMyOffCommand ?? (_refreshMyOffCommand = new RelayCommand(RefreshDshBoardMyOffVess)); }
        }
        private RelayCommand<string> _refreshQuarterCommand;
        public RelayCommand<string> RefreshQuarterCommand
        {
            get
            {
                return _refreshQuarterCommand ?? (_refreshQuarterCommand = new RelayCommand<string>(RefreshQuarter));
            }
        }

        private RelayCommand<object> _viewCommand;
        public RelayCommand<object> ViewCommand
        {
            // The command parameter is treated as a layout path; see RefreshDshBoardByType.
            get { return _viewCommand ?? (_viewCommand = new RelayCommand<object>(RefreshDshBoardByType)); }
        }

        private RelayCommand _PSCAnalyserCommand;
        public RelayCommand PSCAnalyserCommand
        {
            get { return _PSCAnalyserCommand ?? (_PSCAnalyserCommand = new RelayCommand(PSCAnalyserAction)); }
        }
        #endregion

        #endregion

        #region METHODS

        #region Private

        /// <summary>
        /// Enumerates the public types of the assembly and runs each static constructor.
        /// </summary>
        private static void RunTypeInitializers(Assembly a)
        {
            var types = a.GetExportedTypes();
            foreach (var t in types) 
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        }

        /// <summary>
        /// Marks the view as loaded before refreshing so the gate in Refresh lets the fetch
        /// through, and shows the busy indicator around the call.
        /// </summary>
        private async void InitDashboardData()
        {
            _isLoaded = true;
            AddIsBusy();
            try
            {
                RefreshDshBoard();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void LoadDashBoard()
        {
            // A new dashboard instance is built on every load, so callers dispose the previous one
            // through CleanupDashboard first. Automatic updates are switched off once the layout
            // is loaded.
            DshBoardPSC = new DsbBoardInspPSC();
            DshBoardPSC.LoadFromXml(DshBoardSelected);
            DshBoardPSC.EnableAutomaticUpdates = false;
            // The dashboard is shown only when there are reports; with a null or empty list, the
            // no-data label is set instead.
            if (PscReports != null && PscReports.Count > 0)
            {
                NoDataLabel = string.Empty;
                ShowDashboard = true;
            }
            else
            {
                NoDataLabel = "(No Data Returned)";
            }
        }

        /// <summary>
        /// Switches layout using the data already held. It disposes the dashboard and reloads it
        /// from the new path without fetching again; a null argument is ignored.
        /// </summary>
        private void RefreshDshBoardByType(Object dashBoard)
        {
            if (dashBoard != null)
            {
                DshBoardSelected = dashBoard.ToString();
                this.CleanupDashboard();
                this.LoadDashBoard();
            }
        }

        private async void RefreshDshBoard()
        {
            // Disposes the dashboard first so Refresh rebuilds it from scratch; Refresh itself
            // returns early while _isLoaded is false.
            CleanupDashboard();
            Refresh();
        }

        private void RefreshDshBoardAllVess()
        {
            // Each vessel filter routine sets the page title, records the filter choice, sets the
            // scope key used by the service calls and reloads. This one clears the scope so that
            // FltType falls back to MANAGED.
            this.Title = AllVesselsLabel;
            _filterSelected = AnalysisVesFilters.AllFleet;
            this._fltType = null;
            this.RefreshDshBoard();
        }

        private void RefreshDshBoardMyRespVess()
        {
            this.Title = MyVesselsLabel;
            _filterSelected = AnalysisVesFilters.MyVessels;
            this._fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Responsibilities);
            this.RefreshDshBoard();
        }

        private void RefreshDshBoardMyFavVess()
        {
            this.Title = MyFavouritesLabel;
            _filterSelected = AnalysisVesFilters.MyFavourites;
            this._fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Favourites);
            this.RefreshDshBoard();
        }

        private void RefreshDshBoardMyOffVess()
        {
            this.Title = MyOfficesLabel;
            _filterSelected = AnalysisVesFilters.OfflineVessels;
            this._fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Offices);
            this.RefreshDshBoard();
        }

        private void SetupFleetFilter()
        {
            MenuItem esp = new MenuItem();
            List<MenuItem> itemList = new List<MenuItem>();
            // Each item is bound to a cached command that switches the vessel scope and reloads.
            itemList.Add(new MenuItem("Responsibilities", MyVesselsLabel, null, RefreshMyVessCommand));
            itemList.Add(new MenuItem("Favourites", "My Favourites", null, RefreshMyFavCommand));
            itemList.Add(new MenuItem("Offices", MyOfficesLabel, null, RefreshMyOffCommand));
            MenuItemDropDownButton mifltr = new MenuItemDropDownButton("Vessel Filter", "OfficesGeometry", itemList.ToArray());
            mifltr.DisplaySize = DisplaySize.NORMAL;

            FleetFilter = new MenuItemGroup("Fleet");
            FleetFilter.Items.Add(mifltr);
        }

        private async void Refresh()
        {
            // Skips all work until loading has been started, for example while RefreshQuarter is
            // updating both dates.
            if (!_isLoaded) return;
            // The dashboard stays hidden until LoadDashBoard finds reports. If the fetch is
            // cancelled, it stays hidden and disposed.
            ShowDashboard = false;
            AddIsBusy();
            // One token is shared by all six fetches.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            User currentUser = await this.VMService.UserSessionData.GetCurrentUser();
            // If no user is returned, the previous UserId is kept for the service calls.
            if (currentUser != null) UserId = currentUser.UserId;
            this.Header = string.Empty;
            try
            {
                // The six requests run concurrently and each writes its own field. Filtering and
                // loading wait until all of them have finished.
                await Task.WhenAll(
                    GetPSCAnalysis(cancelToken)
                    , GetPSCSystemAreas(cancelToken)
                    , GetPSCActions(cancelToken)
                    , GetPSCGroupCodes(cancelToken)
                    , GetPSCGroupCodesBreakdowns(cancelToken)
                    , GetPSCAnalysisCauses(cancelToken)
                );
                // Filtering must follow the fetch so that PscReports reflects the new data before
                // LoadDashBoard reads it.
                this.FilterResults();
                this.LoadDashBoard();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success and on cancellation, so the busy indicator added above is
                // removed in both cases.
                RemoveIsDirty();
                RemoveIsBusy();
            }
            
        }

        private async Task GetPSCAnalysis(CancellationToken token)
        {
            List<PSCInspection> response = 
                await this.VMService.DataService.AnalysisService
                .GetInspPSCAnalysisInfo(token, this.FromDate, this.ToDate, UserId, FltType);
            if (response != null)
            {
                _pscAllReports = response; // Assigning Allow us to cancel without clearing the current loaded data set
            }
        }

        /// <summary>
        /// The breakdown fetches differ only in the code passed to the service and the field they
        /// fill. A null response leaves the previous list in place.
        /// </summary>
        private async Task GetPSCSystemAreas(CancellationToken token)
        {
            List<PSCAnalBreakdown> response =
                await this.VMService.DataService.AnalysisService
                .GetInspPSCAnalysisBreakdowns(token, FromDate, ToDate, this.UserId, this.FltType, "PSC3");
            if (response != null)
            {
                _pscSystemAreas = response;
            }
        }

        private async Task GetPSCActions(CancellationToken token)
        {
            List<PSCAnalBreakdown> response =
                await this.VMService.DataService.AnalysisService
                .GetInspPSCAnalysisBreakdowns(token, FromDate, ToDate, this.UserId, this.FltType, "PSC2");
            if (response != null)
            {
                _pscActions = response;
            }
        }

        private async Task GetPSCGroupCodes(CancellationToken token)
        {
            List<PSCAnalBreakdown> response =
                await this.VMService.DataService.AnalysisService
                .GetInspPSCAnalysisBreakdowns(token, FromDate, ToDate, this.UserId, this.FltType, "PSC1");
            if (response != null)
            {
                _pscGroupCodes = response;
            }
        }

        private async Task GetPSCGroupCodesBreakdowns(CancellationToken token)
        {
            List<PSCAnalBreakdown> response =
                await this.VMService.DataService.AnalysisService
                .GetInspPSCAnalysisBreakdowns(token, FromDate, ToDate, this.UserId, this.FltType, "PSC1B");
            if (response != null)
            {
                _pscGroupCodebBreakdowns = response;
            }
        }

        private async Task GetPSCAnalysisCauses(CancellationToken token)
        {
            List<PSCCausations> response =
                await this.VMService.DataService.AnalysisService
                .GetInspPSCAnalysisCauses(token, this.FromDate, this.ToDate, this.UserId, this.FltType);
            if (response != null)
            {
                _pscCausations = response;
            }
        }

        /// <summary>
        /// Answers the dashboard's data requests by data source name. It supplies a list only when
        /// reports are present and the matching list is not null; other names leave e.Data
        /// untouched. Causations are handed over sorted by iadDevision.
        /// </summary>
        public async void DDataLoading(DataLoadingEventArgs e)
        {
            if (PscReports != null && PscReports.Count > 0)
            {
                if (e.DataSourceName == "PSCRpts" && this.PscReports != null) { e.Data = this.PscReports; }
                else if (e.DataSourceName == "PSCSysInfo" && this._pscSystemAreas != null) { e.Data = this._pscSystemAreas; }
                else if (e.DataSourceName == "PSCActions" && this._pscActions != null) { e.Data = this._pscActions; }
                else if (e.DataSourceName == "PSCGrpCodes" && this._pscGroupCodes != null) { e.Data = this._pscGroupCodes; }
                else if (e.DataSourceName == "PSCGrpCodesBrkDown" && this._pscGroupCodebBreakdowns != null) { e.Data = this._pscGroupCodebBreakdowns; }
                else if (e.DataSourceName == "PSCCausations" && _pscCausations != null) { e.Data = this._pscCausations.OrderBy(x => x.iadDevision).ToList(); }
            }
        }

        /// <summary>
        /// Checkbox callback for Outstanding and Overdue: menuItem is the box that changed and
        /// isChecked is its new state.
        /// </summary>
        private void SelectStatusFilterAction(MenuItem menuItem, bool isChecked)
        {
            if (this._Filters != null)
            {
                List<MenuItemCheckbox> chkBoxFltrs = _Filters.Items.OfType<MenuItemCheckbox>().ToList();
                foreach (MenuItemCheckbox fltrItem in chkBoxFltrs)
                {
                    if (fltrItem.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Outstanding) ||
                        fltrItem.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Overdue))
                    {
                        // Outstanding and Overdue act as a pair: checking one unchecks the other,
                        // while unchecking one leaves both unchecked.
                        if (isChecked && fltrItem.Label != menuItem.Label)
                        {
                            fltrItem.UnCheck();
                        }
                        else if (isChecked)
                        {
                            fltrItem.Check();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the filtered report list from the full set using every checked box. Returns
        /// true only when the result differs from what PscReports currently returns, so callers can
        /// skip needless dashboard rebuilds.
        /// </summary>
        private bool FilterResults()
        {
            if (_pscAllReports != null && this._Filters != null)
            {
                List<PSCInspection> pscReports = this._pscAllReports;
                FilterTitle = string.Empty;
                List<MenuItemCheckbox> chkBoxFltrs = _Filters.Items.OfType<MenuItemCheckbox>().ToList();
                foreach (MenuItemCheckbox fltrItem in chkBoxFltrs)
                {
                    if (fltrItem.IsChecked)
                    {
                        // Builds the caption as each checked filter is met; with Detained and
                        // Outstanding checked it reads ' Filter Applied: Only <Detained label>,
                        // Only <Outstanding label>'.
                        FilterTitle += (FilterTitle.Length > 0 ? ", " : " Filter Applied: ") + "Only " + fltrItem.Label;
                        // Filters narrow cumulatively: with both Detained and Refusal checked,
                        // only reports with vstDetained and vstRefAcc both equal to 1 remain.
                        if (fltrItem.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Detained))
                            pscReports = pscReports.Where(x => x.vstDetained == 1).ToList();
                        if (fltrItem.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Refusal))
                            pscReports = pscReports.Where(x => x.vstRefAcc == 1).ToList();
                        if (fltrItem.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Outstanding))
                            pscReports = pscReports.Where(x => x.defout == 1).ToList();
                        if (fltrItem.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Overdue))
                            pscReports = pscReports.Where(x => x.defOverDue == 1).ToList();
                    }
                }
                //Results available
                if (!pscReports.SequenceEqual(PscReports))
                {
                    // Stored only when changed, so PscReports switches from the full list to this
                    // subset.
                    _pscReports = pscReports;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // There is nothing to filter before the first fetch or without the filter menu.
                return false;
            }
        }

        private void RaiseFilterChange()
        {
            // Rebuilds the dashboard only when the filtered list changed; the data itself is not
            // fetched again.
            if (FilterResults())
            {
                this.CleanupDashboard();
                this.LoadDashBoard();
            }
        }

        private async void RefreshQuarter(string qrt)
        {
            // Clearing the flag makes the refreshes triggered by the FromDate and ToDate setters
            // return early in Refresh, so the new quarter loads once, through InitDashboardData.
            _isLoaded = false;
            DateTime quarterFrom = new DateTime();
            DateTime quarterTo = new DateTime();
            // Fills both dates for the chosen quarter of the year in which the current from-date
            // falls.
            AnalysisFilters.SelectedQuarterDates(qrt, this.SelectedYear, ref quarterFrom, ref quarterTo);
            this.FromDate = quarterFrom;
            this.ToDate = quarterTo;
            InitDashboardData();
        }

        private void PSCAnalyserAction()
        {
            // Navigates to the PSC risk analysis screen with this view's navigation context.
            this.VMService.ModuleNavigationService.Inspection.InspectionPSCRiskNavigateAnalysis(base.NavigationContext);
        }
        #endregion

        #region Public

        /// <summary>
        /// Only the first call starts loading. Once _isLoaded is true, later calls leave the data
        /// as it is.
        /// </summary>
        public override Task RefreshAsync(object parameter)
        {
            if (!this._isLoaded)
            {
                this._isLoaded = true;
                InitDashboardData();
            }
            return null;
        }

        public override void Cleanup()
        {
            // Drops the fetched lists and disposes the dashboard before the base cleanup runs.
            _pscAllReports = null;
            _pscReports = null;
            _pscActions = null;
            _pscSystemAreas = null;
            _pscGroupCodes = null;
            _pscGroupCodebBreakdowns = null;
            this.CleanupDashboard();
            base.Cleanup();
        }
        public void CleanupDashboard()
        {
            // Disposes the dashboard and clears the property through Set, which raises a change
            // notification for DshBoardPSC.
            if (DshBoardPSC != null) DshBoardPSC.Dispose();
            DshBoardPSC = null;
        }
        #endregion
        #endregion
    }
}

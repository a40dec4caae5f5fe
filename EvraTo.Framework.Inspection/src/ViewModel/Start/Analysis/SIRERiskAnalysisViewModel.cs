/*
 * Builds the SIRE risk-analysis dashboard screen: it fetches SIRE inspection records for a date
 * range, loads a dashboard layout from an XML file and feeds the records to it through
 * DDataLoading. Nothing is fetched until RefreshAsync first runs, which sets _isLoaded and lets
 * InitDashboardData pick a starting vessel scope. Every fleet-filter command and every date change
 * goes through RefreshDshBoard, which disposes the current dashboard before Refresh fetches data
 * and builds a new one, so DshBoardPSC is null between those steps. _Reports holds the last
 * non-null response and is shared by LoadDashBoard and DDataLoading.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.Dashboard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Inspection.ViewModel.Data;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Analysis;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    [POCOViewModel]
    public class SIRERiskAnalysisViewModel : BaseNavigationViewModel
    {
        #region Properties

        const string _pageTitle = "Oil Major Vetting Risk Analysis: ";
        /// <summary>
        /// Gate for Refresh: false until RefreshAsync runs once, so refreshes triggered earlier,
        /// for example by the date setters, return without fetching anything.
        /// </summary>
        private bool _isLoaded = false;
        public static PSCRiskAnalysisViewModel Create() { return ViewModelSource.Create<PSCRiskAnalysisViewModel>(() => new PSCRiskAnalysisViewModel()); }

        #region Dashboard
        /// <summary>
        /// Set false at the start of each Refresh and set true only when LoadDashBoard finds at
        /// least one report, so the dashboard stays hidden while loading and when there is no data.
        /// </summary>
        private bool _showDashboard;
        public bool ShowDashboard
        {
            get { return _showDashboard; }
            set { Set(() => ShowDashboard, ref _showDashboard, value); }
        }

        /// <summary>
        /// Each label is copied into Title by its matching RefreshDshBoard* method; the
        /// Responsibilities and Offices labels also serve as menu captions in SetupFleetFilter.
        /// </summary>
        string AllVesselsLabel
        {
            get { return "All Vessels"; }
        }
        string MyVesselsLabel
        {
            get { return "My Responsibilities"; }
        }
        string MyFavouritesLabel
        {
            get { return "Favourites"; }
        }
        string MyOfficesLabel
        {
            get { return "Offices"; }
        }

        string _noDataLabel;
        /// <summary>
        /// Filled from the current user in Refresh; when no user comes back the value from the
        /// previous refresh is kept.
        /// </summary>
        string UserId;
        /// <summary>
        /// Chosen in Refresh from _filterSelected; empty for AllVessels or any scope without a
        /// mapping.
        /// </summary>
        string FltType;

        /// <summary>
        /// Empty when reports exist, otherwise "(No Data Returned)"; only LoadDashBoard sets it.
        /// </summary>
        public string NoDataLabel
        {
            get { return _noDataLabel; }
            set { Set(() => NoDataLabel, ref _noDataLabel, value); }
        }

        /// <summary>
        /// Last non-null analysis response; a null response leaves earlier records in place, and
        /// Cleanup clears it.
        /// </summary>
        List<SireInspection> _Reports;
        #endregion

        /// <summary>
        /// Vessel scope that Refresh maps to FltType; it holds the enum's zero value until a
        /// RefreshDshBoard* method sets it.
        /// </summary>
        AnalysisVesFilters _filterSelected;

        string _title;
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, _pageTitle); }
        }

        #region Filters
        PeriodFilter _periodFilter;
        public PeriodFilter PeriodFilter
        {
            get { return _periodFilter; }
            set { Set(() => PeriodFilter, ref _periodFilter, value); }
        }

        string _filterTitle;
        public string FilterTitle
        {
            get { return _filterTitle; }
            set { Set(() => FilterTitle, ref _filterTitle, value); }
        }

        private DateTime _fromDate;
        public DateTime FromDate
        {
            // The getter trims to midnight of the stored day. The setter writes the raw value into
            // the dashboard's first parameter only when the dashboard has more than one parameter,
            // then starts a full refresh.
            get { return _fromDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0); }
            set
            {
                _fromDate = value;
                if (DshBoardPSC != null && DshBoardPSC.Parameters.Count > 1)
                    DshBoardPSC.Parameters[0].Value = value;
                this.RefreshDshBoard();
            }
        }

        private DateTime _toDate;
        public DateTime ToDate
        {
            // The getter returns the last second of the stored day, e.g. a stored 10 March 08:15
            // reads back as 10 March 23:59:59. The setter writes dashboard parameter index 1 under
            // the same count check.
            get { return _toDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59); }
            set
            {
                _toDate = value;
                if (DshBoardPSC != null && DshBoardPSC.Parameters.Count > 1)
                    DshBoardPSC.Parameters[1].Value = value;
                this.RefreshDshBoard();
            }
        }

        /// <summary>
        /// Recreated by each LoadDashBoard call and disposed and set to null by CleanupDashboard.
        /// </summary>
        DsbBoardInspPSC _dshBoardPSC;
        public DsbBoardInspPSC DshBoardPSC
        {
            get { return _dshBoardPSC; }
            set { Set(() => DshBoardPSC, ref _dshBoardPSC, value); }
        }

        private string _header;
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        MenuItemGroup _fleetFilter;
        public MenuItemGroup FleetFilter
        {
            get { return _fleetFilter; }
            set { Set(() => FleetFilter, ref _fleetFilter, value); }
        }

        MenuItemGroup _filtersGroup;
        /// <summary>
        /// Multi-selection menu whose change callback runs RaiseFilterChange.
        /// </summary>
        MenuItemMultiSelection _Filters;
        public MenuItemGroup FiltersGroup
        {
            get { return _filtersGroup; }
        }
        #endregion

        #endregion

        #region Construction
        public SIRERiskAnalysisViewModel()
            : base("OMV Risk",
                "Inspection Manager",
                new ResourceIcon("CommonGeometry"))
        {
            this.SetupPeriodFilter();

            // The default window starts 24 months and ends 12 months before now. The fields are
            // assigned directly so the setters' dashboard refresh does not fire during
            // construction.
            _fromDate = DateTime.Now.AddMonths(-24);
            _toDate = DateTime.Now.AddMonths(-12);

            _Filters = new MenuItemMultiSelection("Filters",
                item => RaiseFilterChange())
            {
                DisplaySize = DisplaySize.Large,
                Icon = "FilterGeometry"
            };

            SetupFleetFilter();

            //to load the dashboard widgets within the dashboard
            RunTypeInitializers(Assembly.GetAssembly(typeof(DevExpress.DashboardCommon.ListBoxDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(DevExpress.DashboardCommon.ChartDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(DevExpress.DashboardCommon.PieDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(DevExpress.DashboardCommon.GridDashboardItem)));
        }
        #endregion

        #region Commands
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // Command objects are created on first read and cached, so every binding gets the
                // same instance.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(
                    RefreshDshBoard));
            }
        }
        private RelayCommand _refreshAllVessCommand;
        private RelayCommand _refreshMyVessCommand;
        private RelayCommand _refreshMyFavCommand;
        private RelayCommand _refreshMyOffCommand;
        public RelayCommand RefreshMyVessCommand
        {
            get
            {
                return _refreshMyVessCommand ?? (_refreshMyVessCommand = new RelayCommand(
                    RefreshDshBoardMyRespVess));
            }
        }
        public RelayCommand RefreshMyFavCommand
        {
            get
            {
                return _refreshMyFavCommand ?? (_refreshMyFavCommand = new RelayCommand(
                    RefreshDshBoardMyFavVess));
            }
        }
        public RelayCommand RefreshMyOffCommand
        {
            get
            {
                return _refreshMyOffCommand ?? (_refreshMyOffCommand = new RelayCommand(
                    RefreshDshBoardMyOffVess));
            }
        }
        #endregion

        #region Methodology

        #region Period Filter
        private void SetupPeriodFilter()
        {
            this.PeriodFilter = new PeriodFilter(OnPeriodFilter);
        }

        private void OnPeriodFilter(Period period)
        {

        }
        #endregion

        #region Setup
        /// <summary>
        /// Forces the static constructor of every exported type in the assembly.
        /// RunClassConstructor runs each type's initializer at most once, so passing the same
        /// assembly again repeats no initialization.
        /// </summary>
        private static void RunTypeInitializers(Assembly a)
        {
            Type[] types = a.GetExportedTypes();
            foreach (Type t in types)
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        }
        /// <summary>
        /// Chooses the first vessel scope. An earlier cancellation token is released before a new
        /// one is created. Cancellation is swallowed, and the busy counter is decremented in
        /// finally.
        /// </summary>
        private async void InitDashboardData()
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                #region Get Initial Values
                var vessels = await VMService.DataService.VesselServiceCoreAPI.GetMyResponsibleVessels(token);
                // A non-null list, even an empty one, selects Responsibilities; only null falls
                // back to Offices.
                if (vessels != null)
                {
                    this.RefreshDshBoardMyRespVess();
                }
                else
                {
                    this.RefreshDshBoardMyOffVess();
                }
                #endregion
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Dashboard Data
        private void LoadDashBoard()
        {
            DshBoardPSC = new DsbBoardInspPSC();
            // The relative path resolves against the process's current working directory.
            DshBoardPSC.LoadFromXml(@".\Dashboards\DashboardInspSIRERisk.xml");
            DshBoardPSC.EnableAutomaticUpdates = false;

            // With no reports ShowDashboard keeps the false value Refresh set, so only the no-data
            // label is visible.
            if (_Reports != null && _Reports.Count > 0)
            {
                NoDataLabel = "";
                ShowDashboard = true;
            }
            else
            {
                NoDataLabel = "(No Data Returned)";
            }
        }

        /// <summary>
        /// Disposes the current dashboard and then starts Refresh. Refresh is async void, so this
        /// returns as soon as Refresh reaches its first await.
        /// </summary>
        private async void RefreshDshBoard()
        {
            CleanupDashboard();
            Refresh();
        }
        private void RefreshDshBoardAllVess()
        {
            Title = AllVesselsLabel;
            _filterSelected = AnalysisVesFilters.AllVessels;
            this.RefreshDshBoard();
        }

        private void RefreshDshBoardMyRespVess()
        {
            // Title and _filterSelected are set before refreshing because Refresh reads
            // _filterSelected to choose FltType.
            Title = MyVesselsLabel;
            _filterSelected = AnalysisVesFilters.MyResponsibilities;
            this.RefreshDshBoard();
        }

        private void RefreshDshBoardMyFavVess()
        {
            Title = MyFavouritesLabel;
            _filterSelected = AnalysisVesFilters.MyFavourites;
            this.RefreshDshBoard();
        }
        private void RefreshDshBoardMyOffVess()
        {
            Title = MyOfficesLabel;
            _filterSelected = AnalysisVesFilters.MyOfficeVessels;
            this.RefreshDshBoard();
        }
        #endregion
        private void SetupFleetFilter()
        {
            MenuItem itemMyVessels = new MenuItem();

            List<MenuItem> items = new List<MenuItem>();
            // Three scopes are offered here; All Vessels has no entry in this menu.
            items.Add(new MenuItem("Responsibilities", MyVesselsLabel, null, RefreshMyVessCommand));
            items.Add(new MenuItem("Favourites", "My Favourites", null, RefreshMyFavCommand));
            items.Add(new MenuItem("Offices", MyOfficesLabel, null, RefreshMyOffCommand));

            // The three items share one large drop-down, which is the only entry added to the
            // Fleet group.
            MenuItemDropDownButton btnShortBuilt = new MenuItemDropDownButton("Vessel Filter", "OfficesGeometry", items.ToArray()) { DisplaySize = DisplaySize.Large };

            //setup a group box for fleet selection
            FleetFilter = new MenuItemGroup("Fleet");
            FleetFilter.Items.Add(btnShortBuilt);
        }

        #region Finalisation
        /// <summary>
        /// Raise the refresh comamnd for any changes to the filters
        /// </summary>
        private async void Refresh()
        {
            // Before the first RefreshAsync this returns at once, leaving any dashboard disposed
            // by RefreshDshBoard as null.
            if (_isLoaded == false)
                return;

            ShowDashboard = false;

            AddIsBusy();

            var cancelToken = CreateCurrentCancelationToken();

            User user = await VMService.UserSessionData.GetCurrentUser();

            if(user != null)
                UserId = user.UserId;

            Header = string.Empty;

            // Example: MyFavourites yields the key value of AnalysisFltTypes.Fav, while AllVessels
            // falls to default and yields an empty string.
            switch (_filterSelected)
            {
                case AnalysisVesFilters.MyOfficeVessels:
                    FltType = AnalysisFltTypes.Office.GetKeyValue();
                    break;
                case AnalysisVesFilters.MyFavourites:
                    FltType = AnalysisFltTypes.Fav.GetKeyValue();
                    break;
                case AnalysisVesFilters.MyResponsibilities:
                    FltType = AnalysisFltTypes.Resp.GetKeyValue();
                    break;
                default:
                    FltType = string.Empty;
                    break;
            }

            try
            {
                await GetPSCRiskAnalysis(cancelToken);

                // Uses the stored _fromDate and _toDate fields rather than the day-trimmed
                // FromDate and ToDate getters, and passes two empty strings.
                var response = await VMService.DataService.AnalysisService.GetInspSireAnalysisInfo(_fromDate, _toDate, "", "");

                // A null response keeps the previous _Reports, so the dashboard shows the last
                // successful result.
                if(response != null)
                {
                    _Reports = response;
                }

                FilterResults();
                // A new dashboard is built whether or not reports exist; LoadDashBoard decides
                // visibility.
                LoadDashBoard();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Reached after success, cancellation or failure.
                RemoveIsDirty();
                // Pairs with the AddIsBusy near the top of Refresh.
                RemoveIsBusy();
            }
        }

        private async Task GetPSCRiskAnalysis(System.Threading.CancellationToken token)
        {
        }

        /// <summary>
        /// Handler for the dashboard's data-loading event: supplies _Reports only when at least one
        /// report exists, otherwise leaves e.Data untouched.
        /// </summary>
        public async void DDataLoading(DevExpress.DashboardCommon.DataLoadingEventArgs e)
        {
             if (_Reports != null && _Reports.Count > 0)
            {
                e.Data = _Reports;
            }
        }

        /// <summary>
        /// Only checkboxes labelled with the Outstanding or Overdue key values are touched. When
        /// isChecked, every such box except the clicked one is unchecked and the clicked one is
        /// checked, making the pair exclusive. When unchecking, both are checked again. Example:
        /// checking Overdue unchecks Outstanding, and unchecking Overdue leaves both checked.
        /// </summary>
        private void SelectStatusFilterAction(MenuItem menuItem, bool isChecked)
        {
            if (_Filters != null)
            {
                List<MenuItemCheckbox> checkedItems = _Filters.Items.OfType<MenuItemCheckbox>().ToList();
                foreach (MenuItemCheckbox item in checkedItems)
                {
                    if (item.Label == AnalysisPSCFilters.Outstanding.GetKeyValue()
                        || item.Label == AnalysisPSCFilters.Overdue.GetKeyValue())
                    {
                        if (isChecked && item.Label != menuItem.Label)
                        {
                            item.UnCheck();
                        }
                        else
                        {
                            item.Check();
                        }
                    }
                }
            }
        }

        #region Filter
        private bool FilterResults()
        {
            bool applyFilter = false;


            return applyFilter;
        }

        /// <summary>
        /// Rebuilds the dashboard from the current _Reports without fetching again, and only when
        /// FilterResults returns true.
        /// </summary>
        private void RaiseFilterChange()
        {
            if (FilterResults())
            {
                CleanupDashboard();
                LoadDashBoard();
            }
        }
        #endregion

        #region Overriden
        public override Task RefreshAsync(object parameter)
        {
            // The first call marks the view loaded and starts InitDashboardData without awaiting
            // it; later calls do nothing.
            if (_isLoaded == false)
            {
                _isLoaded = true;
                InitDashboardData();
            }
            return null;
        }

        public override void Cleanup()
        {
            // Cached reports are dropped and the dashboard disposed before the base cleanup runs.
            _Reports = null;
            this.CleanupDashboard();
            base.Cleanup();
        }

        public void CleanupDashboard()
        {
            // With no dashboard only the null assignment happens; assigning through the property
            // notifies bindings.
            if (DshBoardPSC != null)
                DshBoardPSC.Dispose();
            DshBoardPSC = null;
        }

        #endregion

        #endregion

        #endregion
    }
}

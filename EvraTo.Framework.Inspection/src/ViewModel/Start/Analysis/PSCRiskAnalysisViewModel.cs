/*
 * Loads Port State Control risk records for the current user and the chosen fleet type, then
 * builds a DevExpress dashboard from an XML layout and feeds those records to it. The first
 * RefreshAsync call sets _isLoaded and calls InitDashboardData, which goes through
 * RefreshDshBoard: this disposes the current dashboard and starts Refresh. Refresh fetches the
 * records through GetPSCRiskAnalysis and then lets LoadDashBoard create a new dashboard. The fleet
 * filter commands set the title and fleet type before they refresh. The dashboard takes its data
 * through DDataLoading, which supplies _pscReports for the "PSCRisks" source.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Reflection;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Inspection.Dashboard;
using GalaSoft.MvvmLight.Command;
using DevExpress.DashboardCommon;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Analysis;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Data;


namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
	[POCOViewModel]
	public class PSCRiskAnalysisViewModel : BaseNavigationViewModel
	{
        /// <summary>
        /// Prefix that the Title setter puts in front of every assigned value.
        /// </summary>
        private const string _pageTitle = "Port State Control Risk Analysis: ";
        /// <summary>
        /// Refresh returns at once while this is false; only the first RefreshAsync call sets it.
        /// </summary>
        private bool _isLoaded;
        private string UserId;
        /// <summary>
        /// Fleet type key sent to the service; null or blank makes FltType fall back to
        /// GeneralCargoDry.
        /// </summary>
        private string _fltType;
        private bool _showDashboard;
        private string _noDataLabel;
        /// <summary>
        /// Records from the last non-null service response; DDataLoading and LoadDashBoard both
        /// read them.
        /// </summary>
        private List<PSCRisk> _pscReports;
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
        private RelayCommand _refreshCommand;
        private RelayCommand _refreshAllVessCommand;
        private RelayCommand _refreshMyVessCommand;
        private RelayCommand _refreshMyFavCommand;
        private RelayCommand _refreshMyOffCommand;


        public static new PSCRiskAnalysisViewModel Create()
        {
            return ViewModelSource.Create(() => new PSCRiskAnalysisViewModel());
        }

        public PSCRiskAnalysisViewModel() : base("PSC Risk", "Inspection Manager", new ResourceIcon("CommonGeometry"))
        {
            // The default range runs from three years ago up to the end of today.
            _fromDate = System.DateTime.Now.AddYears(-3);
            // Formatting today with a fixed 23:59:59.000 time and parsing the text back gives the
            // last second of the current day.
            _toDate = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));
            _Filters = new MenuItemMultiSelection("Filters",
                item =>
                {
                    RaiseFilterChange();
                })
            { DisplaySize = DisplaySize.Compact, Icon = "FilterGeometry" };

            SetupFleetFilter();
            // The static constructor of each exported type in the assembly of each of these
            // dashboard item types is run. RunClassConstructor runs a given static constructor at
            // most once, so scanning an assembly again has no further effect.
            RunTypeInitializers(Assembly.GetAssembly(typeof(ListBoxDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(ChartDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(PieDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(GridDashboardItem)));

        }

        private string FltType
        {
            get
            {
                // For example, once RefreshDshBoardAllVess clears _fltType, requests use the
                // GeneralCargoDry key.
                return string.IsNullOrWhiteSpace(_fltType) ? EnumsHelper.GetKeyValue(AnalysisFltTypes.GeneralCargoDry) : _fltType;
            }
        }

        public bool ShowDashboard
        {
            get
            {
                return _showDashboard;
            }
            set
            {
                Set(() => ShowDashboard, ref _showDashboard, value);
            }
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
            get
            {
                return _noDataLabel;
            }
            set
            {
                Set(() => NoDataLabel, ref _noDataLabel, value);
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // The stored title always carries the prefix, so assigning "Favourites" yields
                // "Port State Control Risk Analysis: Favourites". Assigning the current Title back
                // would prefix it twice.
                Set(() => Title, ref _title, _pageTitle + value);
            }
        }

        public string FilterTitle
        {
            get
            {
                return _filterTitle;
            }
            set
            {
                Set(() => FilterTitle, ref _filterTitle, value);
            }
        }
        public DateTime FromDate
        {
            get
            {
                // The time is dropped, so any stored time reads as midnight of that day; the zero
                // additions change nothing.
                return _fromDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
            }
            set
            {
                // Only a real change continues. The raw value goes into dashboard parameter 0, and
                // only when the dashboard has more than one parameter; the dashboard is then
                // rebuilt.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (DshBoardPSC != null && DshBoardPSC.Parameters.Count > 1)
                        DshBoardPSC.Parameters[0].Value = value;
                    RefreshDshBoard();
                }
            }
        }

        public DateTime ToDate
        {
            get
            {
                // Any stored time on a day reads as 23:59:59 of that day, which keeps the whole
                // last day in range.
                return _toDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (DshBoardPSC != null && DshBoardPSC.Parameters.Count > 1)
                        DshBoardPSC.Parameters[1].Value = value;
                    RefreshDshBoard();
                }
            }
        }


        public DsbBoardInspPSC DshBoardPSC
        {
            get
            {
                return _dshBoardPSC;
            }
            set

            {
                Set(() => DshBoardPSC, ref _dshBoardPSC, value);
            }
        }

        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        public MenuItemGroup FleetFilter
        {
            get
            {
                return _fleetFilter;
            }
            set
            {
                Set(() => FleetFilter, ref _fleetFilter, value);
            }
        }

        public MenuItemGroup FiltersGroup
        {
            get
            {
                return _filtersGroup;
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {

                // The command is created on first access and the same instance is returned after
                // that.
                return _refreshCommand
                    ?? (_refreshCommand = new RelayCommand(() => RefreshDshBoard()));


            }
        }

        public RelayCommand RefreshMyVessCommand
        {
            get
            {

                return _refreshMyVessCommand
                    ?? (_refreshMyVessCommand = new RelayCommand(() => RefreshDshBoardMyRespVess()));


            }
        }

        public RelayCommand RefreshMyFavCommand
        {
            get
            {

                return _refreshMyFavCommand
                    ?? (_refreshMyFavCommand = new RelayCommand(() => RefreshDshBoardMyFavVess()));


            }
        }

        public RelayCommand RefreshMyOffCommand
        {
            get
            {

                return _refreshMyOffCommand
                    ?? (_refreshMyOffCommand = new RelayCommand(() => RefreshDshBoardMyOffVess()));


            }
        }

        /// <summary>
        /// Forces type initialization for every public type in the given assembly.
        /// </summary>
        private static void RunTypeInitializers(Assembly a)
        {
            Type[] types = a.GetExportedTypes();
            foreach (Type type in types)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            }
        }


        /// <summary>
        /// RefreshDshBoard starts Refresh and returns at its first await, and Refresh has already
        /// added its own busy marker by then. The marker removed here is therefore only this
        /// method's own.
        /// </summary>
        private async void InitDashboardData()
        {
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

        /// <summary>
        /// A new dashboard is built from the layout file each time, with automatic updates turned
        /// off. With no records, only the no-data label is set, and ShowDashboard stays false as
        /// Refresh left it.
        /// </summary>
        private void LoadDashBoard()
        {
            DshBoardPSC = new DsbBoardInspPSC();
            // The relative path is resolved against the process's current directory.
            DshBoardPSC.LoadFromXml(@".\Dashboards\DsbBoardInspPSCRisk.xml");
            DshBoardPSC.EnableAutomaticUpdates = false;

            if (_pscReports != null && _pscReports.Count > 0)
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
        /// The old dashboard is disposed even when Refresh then returns early because nothing has
        /// loaded yet.
        /// </summary>
        private async void RefreshDshBoard()
        {           
            CleanupDashboard();
            Refresh();
        }

        /// <summary>
        /// Clearing _fltType sends the GeneralCargoDry fallback key rather than a specific vessel
        /// filter.
        /// </summary>
        private void RefreshDshBoardAllVess()
        {
            Title = AllVesselsLabel;
            _filterSelected = AnalysisVesFilters.All;
            _fltType = null;
            RefreshDshBoard();
        }
        /// <summary>
        /// Title, filter and fleet type are set before the refresh so that the request uses the new
        /// key.
        /// </summary>
        private void RefreshDshBoardMyRespVess()
        {
            Title = MyVesselsLabel;
            _filterSelected = AnalysisVesFilters.Responsible;
            _fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Responsibilities);
            RefreshDshBoard();
        }
        private void RefreshDshBoardMyFavVess()
        {
            Title = MyFavouritesLabel;
            _filterSelected = AnalysisVesFilters.Favourites;
            _fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Favourites);
            RefreshDshBoard();
        }
        private void RefreshDshBoardMyOffVess()
        {
            Title = MyOfficesLabel;
            _filterSelected = AnalysisVesFilters.Offices;
            _fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Offices);
            RefreshDshBoard();
        }

        /// <summary>
        /// Builds the "Fleet" menu group: one compact drop-down whose three entries run the
        /// responsibility, favourite and office refresh commands.
        /// </summary>
        private void SetupFleetFilter()
        {
            // Fleet Filter
            var vessFilterItems = new List<MenuItem>();
            vessFilterItems.Add(new MenuItem("Responsibilities", "My Responsibilities", null, RefreshMyVessCommand));
            vessFilterItems.Add(new MenuItem("Favourites", "My Favourites", null, RefreshMyFavCommand));
            vessFilterItems.Add(new MenuItem("Offices", "Offices", null, RefreshMyOffCommand));

            var vessFilter = new MenuItemDropDownButton("Vessel Filter", "OfficesGeometry", vessFilterItems.ToArray())
            {
                DisplaySize = DisplaySize.Compact
            };
            FleetFilter = new MenuItemGroup("Fleet");
            FleetFilter.Items.Add(vessFilter);
        }

        private async void Refresh()
        {
            if (!_isLoaded) return;

            // The dashboard stays hidden until LoadDashBoard finds records.
            ShowDashboard = false;

            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            // With no current user, UserId keeps its previous value, which is null on the first
            // run.
            var user = await VMService.UserSessionData.GetCurrentUser();
            if (user != null)
                UserId = user.UserId;
            Header = string.Empty;

            try
            {
                // The fetch must finish before LoadDashBoard, because LoadDashBoard decides what
                // to show from _pscReports.
                await GetPSCRiskAnalysis(cancelToken);
                FilterResults();

                LoadDashBoard();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Reached after a cancellation or a failure too, so the busy and dirty markers are
                // always removed.
                RemoveIsDirty();
                RemoveIsBusy();
            }
        }

        private async Task GetPSCRiskAnalysis(CancellationToken token)
        {
            // A null response leaves the previous records in place instead of clearing them.
            var response = await VMService.DataService.AnalysisService.GetInspPSCRiskAnalysis(token, UserId, FltType);

            if (response != null)
            {
                _pscReports = response;
            }
        }

        /// <summary>
        /// Handles the dashboard's data request. Data is supplied only for the "PSCRisks" source
        /// and only when records exist; otherwise e.Data is left untouched.
        /// </summary>
        public async void DDataLoading(DataLoadingEventArgs e)
        {
            if (_pscReports != null && _pscReports.Count > 0)
            {
                if (e.DataSourceName == "PSCRisks" && _pscReports != null)
                {
                    e.Data = _pscReports;
                }
            }
        }

        /// <summary>
        /// Among the Outstanding and Overdue checkboxes, checking one unchecks the other and keeps
        /// the clicked one checked. Unchecking either checks both again, so at least one of them
        /// always stays checked.
        /// </summary>
        private void SelectStatusFilterAction(MenuItem menuItem, bool isChecked)
        {
            if (_Filters != null)
            {
                var menudrop = _Filters.Items.OfType < MenuItemCheckbox>().ToList();
                foreach (var v in menudrop)
                {
                    if (v.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Outstanding) || v.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Overdue))
                    {
                        if (isChecked && v.Label != menuItem.Label)
                        {
                            v.UnCheck();
                        }
                        else
                        {
                            v.Check();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, so RaiseFilterChange does not rebuild the dashboard, and Refresh discards
        /// the result.
        /// </summary>
        private bool FilterResults()
        {
            return false;
        }

        private void RaiseFilterChange()
        {
            if (FilterResults())
            {
                CleanupDashboard();
                LoadDashBoard();
            }
        }

        /// <summary>
        /// Only the first call starts loading; later calls do nothing. The method returns null
        /// rather than a task.
        /// </summary>
        public override Task RefreshAsync(object parameter)
        {
            if (!_isLoaded)
            {
                _isLoaded = true;
                InitDashboardData();
            }
            return null;
        }

        /// <summary>
        /// The records are dropped and the dashboard is disposed before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _pscReports = null;
            CleanupDashboard();
            base.Cleanup();
        }

        /// <summary>
        /// Disposes the dashboard and assigns null through the property, so nothing keeps a
        /// disposed instance.
        /// </summary>
        public void CleanupDashboard()
        {
            if (DshBoardPSC != null)
                DshBoardPSC.Dispose();

            DshBoardPSC = null;
        }

    }
}

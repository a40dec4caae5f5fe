/*
 * Drives a dashboard summarising hazardous occurrence reports over a date range. On initialisation
 * it loads a dashboard layout from XML, reads the current user's id and then fetches two datasets
 * at once: reports for the user, and incident classes with pollution data derived from them. When
 * the dashboard raises its data loading event, DDataLoading serves the cached lists by data source
 * name. The `_loading` flag stops the date setters from refreshing while the constructor runs or
 * while a quarter change sets both dates. A refresh disposes the current dashboard and builds a
 * new one only when reports came back.
 */
using DevExpress.DashboardCommon;
using DevExpress.DataAccess;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Newtonsoft.Json.Linq;
using System;
using EvraTo.DataServices.Shared.Constants.Common;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Analysis
{
    [POCOViewModel]
    public class HzMainAnalysisSummaryViewModel : BaseNavigationViewModel
    {
        private bool _loading;
        private string _currentUser;
        private string _dshBoardSelected;
        private bool _showDashboard;
        private string _noDataLabel;
        private List<HazOccRpts> _reports;
        private List<HazOccIncClass> _incClasses;
        private List<HazOccCause> _incCauses;
        private List<HazOccQuest> _incQuests;
        private List<HazOccIncPoll> _incPolls;
        private DateTime _fromDate;
        private DateTime _toDate;
        private Dashboard.DsbBoardhazOccSummary _dshBoardMain;
        private string _header;
        private List<Lookup> _quarterList;
        private Lookup _selectedQuarter;
        private RelayCommand _refreshCommand;
        private RelayCommand<object> _summaryCommand;
        private RelayCommand<object> _viewCommand;
        private RelayCommand<string> _refreshQuarterCommand;

        /// <summary>
        /// An empty or null selection falls back to a layout file path relative to the working
        /// directory.
        /// </summary>
        public string DshBoardSelected { get => string.IsNullOrEmpty(_dshBoardSelected) ? @".\Dashboards\DashboardHazOccSummary.xml" : _dshBoardSelected; set => _dshBoardSelected = value; }

        public static HzMainAnalysisSummaryViewModel Create()
        {
            return ViewModelSource.Create(() => new HzMainAnalysisSummaryViewModel());
        }

        public bool ShowDashboard { get => _showDashboard; set => Set(() => ShowDashboard, ref _showDashboard, value); }
        public string NoDataLabel { get => _noDataLabel; set => Set(() => NoDataLabel, ref _noDataLabel, value); }
        /// <summary>
        /// The getter truncates to midnight, so a stored 14:30 reads back as 00:00 of the same day.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                var dic = _fromDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
                return dic;
            }
            set
            {
                // `Set` returns true only when the value changed, so assigning the same date
                // triggers no refresh. The dashboard parameter is written only when at least two
                // parameters exist, because index 1 belongs to ToDate.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (DshBoardMain != null && DshBoardMain.Parameters.Count > 1) DshBoardMain.Parameters[0].Value = value;
                    RefreshDshBoard();
                }
            }
        }
        /// <summary>
        /// The getter returns 23:59:59 of the stored day, so a range ending on any day includes
        /// that whole day.
        /// </summary>
        public DateTime ToDate 
        {
            get
            {
                var dic = _toDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                return dic;
            }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (DshBoardMain != null && DshBoardMain.Parameters.Count > 1) DshBoardMain.Parameters[1].Value = value;
                    RefreshDshBoard();
                }
            }
        }
        /// <summary>
        /// Read from the stored start date, so a quarter chosen from the list is resolved within
        /// the year that FromDate currently falls in.
        /// </summary>
        public int SelectedYear { get { return _fromDate.Year; } }
        public Dashboard.DsbBoardhazOccSummary DshBoardMain { get => _dshBoardMain; set => Set(() => DshBoardMain, ref _dshBoardMain, value); }
        public string Header { get => _header; set => Set(() => Header, ref _header, value); }
        public List<Lookup> QuarterList { get => _quarterList; set => Set(() => QuarterList, ref _quarterList, value); }
        public Lookup SelectedQuarter { get => _selectedQuarter; set => Set(() => SelectedQuarter, ref _selectedQuarter, value); }

        /// <summary>
        /// `_loading` starts true, so no refresh runs before Initialise has loaded the layout and
        /// the user. The default range runs from three months ago to the end of today.
        /// </summary>
        public HzMainAnalysisSummaryViewModel() : base("HazOcc Analysis", "Hazardous Occurrences Manager", new ResourceIcon("AlertGeometry"))
        {
            _loading = true;
            QuarterList = AnalysisFilters.QuarterList;
            _fromDate = DateTime.Now.AddMonths(-3);
            _toDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));


            // Forces the static constructors of every exported type in the assemblies that hold
            // these dashboard item types.
            RunTypeInitializers(Assembly.GetAssembly(typeof(ListBoxDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(ChartDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(PieDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(GridDashboardItem)));
        }
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDshBoard));
        public RelayCommand<object> SummaryCommand => _summaryCommand ?? (_summaryCommand = new RelayCommand<object>(RefreshDshBoardByType));
        public RelayCommand<object> ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand<object>(RefreshDshBoardByType));
        public RelayCommand<string> RefreshQuarterCommand => _refreshQuarterCommand ?? (_refreshQuarterCommand = new RelayCommand<string>(RefreshQuarter));
        /// <summary>
        /// Dashboard data is started before the base initialisation, and its async work continues
        /// after this method returns.
        /// </summary>
        protected override void Initialise()
        {
            InitDashboardData();
            base.Initialise();
        }

        static void RunTypeInitializers(Assembly a)
        {
            foreach (var t in a.GetExportedTypes())
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        }

        /// <summary>
        /// Clearing `_loading` first allows later date changes to refresh. The layout is shown
        /// before the user lookup finishes, and the data refresh runs only after `_currentUser` is
        /// set, since the report query filters by it.
        /// </summary>
        private async void InitDashboardData()
        {
            _loading = false;
            var cancelToken = CreateCurrentCancelationToken();
            LoadDashBoard();
            AddIsBusy();
            try
            {
                var user = await VMService.UserSessionData.GetCurrentUser();
                if (user != null) _currentUser = user.UserId;
                // A cancellation skips this refresh, but the busy state is still removed below.
                RefreshDshBoard();
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
        }
        private void LoadDashBoard()
        {
            DshBoardMain = new Dashboard.DsbBoardhazOccSummary();
            DshBoardMain.LoadFromXml(DshBoardSelected);
            DshBoardMain.EnableAutomaticUpdates = false;
            ShowDashboard = true;
        }
        /// <summary>
        /// Does nothing while `_loading` is set. Otherwise it disposes the current dashboard before
        /// refetching, so the view shows no stale data during the fetch.
        /// </summary>
        private async void RefreshDshBoard()
        {
            if (!_loading)
            {
                CleanupDashboard();
                Refresh();
            }
        }
        /// <summary>
        /// The command parameter's string form becomes the layout path. Only the layout is
        /// reloaded; the cached data is reused through DDataLoading.
        /// </summary>
        private void RefreshDshBoardByType(object dashBoard)
        {
            if(dashBoard != null)
            {
                DshBoardSelected = dashBoard.ToString();
                CleanupDashboard();
                LoadDashBoard();
            }
        }
        /// <summary>
        /// Both queries run concurrently and write to separate fields. A cancellation is swallowed,
        /// and the result is then judged on whatever `_reports` holds.
        /// </summary>
        private async void Refresh()
        {
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                Header = string.Empty;
                await Task.WhenAll(GetHazOccAnalysis(), GetHazOccAnalysisClass());
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsDirty();
            RemoveIsBusy();

            // The dashboard was disposed before this refresh, so it is recreated here and given
            // the current range. When no reports came back, DshBoardMain stays null and only the
            // label shows.
            if (_reports != null && _reports.Count > 0)
            {
                LoadDashBoard();
                if (DshBoardMain.Parameters.Count > 1)
                {
                    DshBoardMain.Parameters[0].Value = FromDate;
                    DshBoardMain.Parameters[1].Value = ToDate;
                }
                NoDataLabel = string.Empty;
            }
            else
            {
                NoDataLabel = "(No Data Returned)";
                ShowDashboard = false;
            }
        }
        /// <summary>
        /// A null response leaves the previous `_reports` in place, so an earlier result can still
        /// be shown.
        /// </summary>
        private async Task GetHazOccAnalysis()
        {
            var response = await VMService.DataService.AnalysisService.GetHazOccAnalysisInfo(GetCurrentCancellationToken(), FromDate, ToDate, _currentUser, "O");
            if (response != null)
            {
                _reports = response;
            }
        }
        private async Task GetHazOccAnalysisClass()
        {
            // The pollution lookup runs after the class query because it is built from the
            // returned class list.
            var response = await VMService.DataService.AnalysisService.GetHazOccAnalysisIncClassInfo(GetCurrentCancellationToken(), FromDate, ToDate, "");
            if (response != null)
            {
                _incClasses = response;
                _incPolls = await VMService.DataService.AnalysisService.GetHazOccAnalysisPollutionInfo(_incClasses);                
            }
        }
        /// <summary>
        /// Handles the dashboard's data requests by data source name. Nothing is supplied for any
        /// source, including class and pollution data, unless reports exist. Unknown names leave
        /// `e.Data` unset.
        /// </summary>
        public async void DDataLoading(DataLoadingEventArgs e)
        {
            if (_reports != null && _reports.Count > 0)
            {
                if (e.DataSourceName == "HzOccRpts" && _reports != null) 
                {
                    e.Data = _reports;
                }
                else if (e.DataSourceName == "HzOccRptsAcc")
                {
                    // The accident, incident and observation sources are subsets of the same
                    // report list, filtered by whether `imdId` appears in the matching type list
                    // from SettingsHelper.
                    e.Data = _reports.Where(x => SettingsHelper.HazOccAccidentTypes.Contains(x.imdId)).ToList();
                }
                else if (e.DataSourceName == "HzOccRptsInc")
                {
                    e.Data = _reports.Where(x => SettingsHelper.HazOccIncidentTypes.Contains(x.imdId)).ToList();
                }
                else if (e.DataSourceName == "HzOccRptsObs")
                {
                    e.Data = _reports.Where(x => SettingsHelper.HazOccObservationTypes.Contains(x.imdId)).ToList();
                }
                else if (e.DataSourceName == "HzOccIncCls")
                {
                    e.Data = _incClasses;
                }
                else if (e.DataSourceName == "HzOccIncPoll")
                {
                    e.Data = _incPolls;
                }
                else if (e.DataSourceName == "HzOccCause")
                {
                    e.Data = _incCauses;
                }
                else if (e.DataSourceName == "HzOccQuest")
                {
                    e.Data = _incQuests;
                }                
                else if (e.DataSourceName == "HzOccTypes")
                {
                    // A fixed list of the four report type descriptions in upper case, independent
                    // of the fetched data.
                    var types = new List<HazOccType>()
                    {
                        new HazOccType() { RptType = EnumsHelper.GetDescription(HazOccTypeCodes.Accident).ToUpper() },
                        new HazOccType() { RptType = EnumsHelper.GetDescription(HazOccTypeCodes.Incident).ToUpper() },
                        new HazOccType() { RptType = EnumsHelper.GetDescription(HazOccTypeCodes.NearMiss).ToUpper() },
                        new HazOccType() { RptType = EnumsHelper.GetDescription(HazOccTypeCodes.Observation).ToUpper() }
                    };
                    e.Data = types;
                }
            }
        }
        /// <summary>
        /// Setting `_loading` first stops the FromDate and ToDate setters from each starting a
        /// refresh. The year is read before FromDate changes, and InitDashboardData then clears the
        /// flag and runs a single refresh.
        /// </summary>
        async void RefreshQuarter(string qrt)
        {
            _loading = true;
            AnalysisFilters.SelectedQuarterDates(qrt, this.SelectedYear, out DateTime start, out DateTime end);
            FromDate = start;
            ToDate = end;
            InitDashboardData();
        }

        /// <summary>
        /// Drops the cached lists so a later data request finds nothing, and disposes the dashboard
        /// before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _reports = null;
            _incClasses = null;
            _incPolls = null;
            _incCauses = null;
            _incQuests = null;
            CleanupDashboard();
            base.Cleanup();
        }
        /// <summary>
        /// The dashboard is hidden before it is disposed. The reference is then nulled, so the null
        /// checks in the date setters and in Refresh skip it until LoadDashBoard runs again.
        /// </summary>
        public void CleanupDashboard()
        {
            ShowDashboard = false;
            if (DshBoardMain != null) DshBoardMain.Dispose();
            DshBoardMain = null;
        }
    }
}

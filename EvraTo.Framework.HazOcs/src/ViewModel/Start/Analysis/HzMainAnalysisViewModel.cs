/*
 * Backs a hazardous-occurrence analysis dashboard that fetches report data for a date range and a
 * vessel filter, then supplies it to a dashboard layout loaded from XML. Initialise runs
 * InitDashboardData, which clears _initialLoad, loads the layout and picks the starting filter
 * from whether a responsible-vessel list comes back. Each filter change or date change goes
 * through RefreshDshBoard, which disposes the dashboard and calls Refresh. Refresh loads the data
 * lists into fields concurrently, then rebuilds the dashboard and sets its date parameters if any
 * reports came back. DDataLoading hands those shared fields to the dashboard by data source name.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System;
using EvraTo.DataServices.Shared.Constants.Common;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Analysis;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HazOcs.Dashboard;
using System.Threading.Tasks;
using System.Reflection;
using System.IO;
using DevExpress.DashboardCommon;
using DevExpress.DashboardWpf;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using DevExpress.Utils;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Analysis
{
    [POCOViewModel]
    public class HzMainAnalysisViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Starts true, so date setters and filter commands used before InitDashboardData store
        /// their values but trigger no data load.
        /// </summary>
        private bool _initialLoad = true;
        private bool _showDashboard;
        private string _noDataLabel;

        /// <summary>
        /// Filled by the loaders in Refresh and read by DDataLoading; a loader that gets a null
        /// response leaves the previous list in place.
        /// </summary>
        private List<HazOccRpts> _reports;
        private List<HazOccIncClass> _incClasses;
        private List<HazOccCause> _incCauses;
        private List<HazOccQuest> _incQuests;
        private List<HazOccIncPoll> _incPolls;

        private string _title;
        /// <summary>
        /// Only the day of this default is used, because the FromDate getter strips the time.
        /// </summary>
        private DateTime _fromDate = DateTime.Now.AddMonths(-3);
        /// <summary>
        /// Formats the current date with a 23:59:59 time and parses it back, giving today's end of
        /// day.
        /// </summary>
        private DateTime _toDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));
        private DsbBoardhazOcc _dshBoardMain;
        private string _header;

        private MenuItemGroup _fleetFilter;
        /// <summary>
        /// Decides the filter type sent to the report query in Refresh; only three of its values
        /// map to a filter string.
        /// </summary>
        private AnalysisVesFilters _filterSelected;
        private string AllVesselsLabel { get => "All Vessels"; }
        private string MyVesselsLabel { get => "My Responsibilities"; }
        private string MyFavouritesLabel { get => "Favourites"; }
        private string MyOfficesLabel { get => "Offices"; }
        RelayCommand _refreshCommand, _refreshAllVessCommand, _refreshMyVessCommand, _refreshMyFavCommand, _refreshMyOffCommand;

        /// <summary>
        /// ViewModelSource.Create returns the DevExpress POCO proxy of this view model rather than
        /// a plain instance.
        /// </summary>
        public static HzMainAnalysisViewModel Create()
        {
            return ViewModelSource.Create(() => new HzMainAnalysisViewModel());
        }

        public bool ShowDashboard
        {
            get => _showDashboard;
            set => Set(() => ShowDashboard, ref _showDashboard, value);
        }
        public string NoDataLabel
        {
            get => _noDataLabel;
            set => Set(() => NoDataLabel, ref _noDataLabel, value);
        }
        public string Title
        {
            get => _title;
            set => Set(() => Title, ref _title, value);
        }
        public DateTime FromDate
        {
            // Normalises to midnight of the stored day, so a value stored at 14:30 is returned as
            // 00:00:00 of that same day.
            get => _fromDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
            set
            {
                _fromDate = value;
                // Parameter 0 is treated as the start date and parameter 1 as the end date, so
                // both must exist before either is written. The raw value is stored here, while
                // Refresh later writes the normalised getter value.
                if (DshBoardMain != null && DshBoardMain.Parameters.Count > 1)
                    DshBoardMain.Parameters[0].Value = value;

                // Causes a full reload, which recreates the dashboard anyway, so the parameter
                // written above does not outlive it.
                RefreshDshBoard();
            }
        }
        public DateTime ToDate
        {
            // Extends the stored day to 23:59:59, so a value picked at 09:00 covers that whole
            // day.
            get => _toDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            set
            {
                _toDate = value;
                if (DshBoardMain != null && DshBoardMain.Parameters.Count > 1)
                    DshBoardMain.Parameters[1].Value = value;
                RefreshDshBoard();
            }
        }
        public DsbBoardhazOcc DshBoardMain
        {
            get => _dshBoardMain;
            set => Set(() => DshBoardMain, ref _dshBoardMain, value);
        }
        public string Header
        {
            get => _header;
            set => Set(() => Header, ref _header, value);
        }

        public MenuItemGroup FleetFilter
        {
            get => _fleetFilter;
            set => Set(() => FleetFilter, ref _fleetFilter, value);
        }

        public HzMainAnalysisViewModel() : base("HazOcc Analysis", "Hazardous Occurrences Manager", new Common.Model.Icons.ResourceIcon("AlertGeometry"))
        {
            SetupFleetFilter();

            //NOTE - To fix issue where certain dashboards were being opened while VS is open, had to run the below lines.
            RunTypeInitializers(Assembly.GetAssembly(typeof(ListBoxDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(ChartDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(PieDashboardItem)));
            RunTypeInitializers(Assembly.GetAssembly(typeof(GridDashboardItem)));
        }

        /// <summary>
        /// Runs the static constructor of every exported type in the assembly. The runtime runs
        /// each one at most once, so repeating the call for an assembly that was already processed
        /// does not run them again.
        /// </summary>
        static void RunTypeInitializers(Assembly a)
        {
            Type[] exportedTypes = a.GetExportedTypes();

            for (int i = 0; i < exportedTypes.Length; i++)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(exportedTypes[i].TypeHandle);
            }
        }
        protected override void Initialise()
        {
            // The data load starts before base initialisation and is not awaited, because
            // InitDashboardData is async void.
            InitDashboardData();
            base.Initialise();
        }

        public RelayCommand RefreshCommand
        {
            // The command is created on first access and reused afterwards; the other filter
            // commands follow the same pattern.
            get => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDshBoard));
        }

        public RelayCommand RefreshMyVessCommand
        {
            get => _refreshMyVessCommand ?? (_refreshMyVessCommand = new RelayCommand(RefreshDshBoardMyRespVess));
        }

        public RelayCommand RefreshMyFavCommand
        {
            get => _refreshMyFavCommand ?? (_refreshMyFavCommand = new RelayCommand(RefreshDshBoardMyFavVess));
        }
        public RelayCommand RefreshMyOffCommand
        {
            get => _refreshMyOffCommand ?? (_refreshMyOffCommand = new RelayCommand(RefreshDshBoardMyOffVess));
        }

        private async void InitDashboardData()
        {
            // Cleared first so that the filter refresh below actually reaches Refresh.
            _initialLoad = false;

            LoadDashBoard();

            AddIsBusy();

            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The returned list is used only to choose the starting filter, not as data for
                // the dashboard.
                List<VesselPreview> vessels = await VMService.DataService.VesselServiceCoreAPI.GetMyResponsibleVessels(token);

                // Only null selects Offices; an empty list still selects My Responsibilities.
                if (vessels != null)
                {
                    RefreshDshBoardMyRespVess();
                }
                else
                {
                    RefreshDshBoardMyOffVess();
                }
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
            DshBoardMain = new DsbBoardhazOcc();
            // The relative path resolves against the process working directory.
            DshBoardMain.LoadFromXml($"{@".\Dashboards"}\\DashboardHazOcc.xml");
            // Automatic updates are off, so the dashboard waits for explicit data supplied per
            // data source rather than refreshing on its own.
            DshBoardMain.EnableAutomaticUpdates = false;
        }
        private async void RefreshDshBoard()
        {
            // Until InitDashboardData has run, a refresh request does nothing.
            if (!_initialLoad)
            {
                // The current dashboard is disposed before reloading, so nothing stays bound to
                // stale data while Refresh runs.
                CleanupDashboard();
                Refresh();
            }
        }
        private void RefreshDshBoardAllVess()
        {
            Title = "HazOcc Analysis: " + AllVesselsLabel;
            _filterSelected = AnalysisVesFilters.AllVessels;
            RefreshDshBoard();
        }
        private void RefreshDshBoardMyRespVess()
        {
            Title = "HazOcc Analysis: " + MyVesselsLabel;
            _filterSelected = AnalysisVesFilters.MyCompanyVessels;
            RefreshDshBoard();
        }
        private void RefreshDshBoardMyFavVess()
        {
            Title = "HazOcc Analysis: " + MyFavouritesLabel;
            _filterSelected = AnalysisVesFilters.MyFavourites;
            RefreshDshBoard();
        }
        private void RefreshDshBoardMyOffVess()
        {
            Title = "HazOcc Analysis: " + MyOfficesLabel;
            _filterSelected = AnalysisVesFilters.Offices;
            RefreshDshBoard();
        }
        private void SetupFleetFilter()
        {
            MenuItem filterItem = new MenuItem();
            List<MenuItem> fleetButton = new List<MenuItem>();

            // Reading the command properties here creates the commands, so each menu item gets a
            // live command. Only these three filters are offered.
            fleetButton.Add(new MenuItem("Responsibilities", "My Responsibilities", null, RefreshMyVessCommand));
            fleetButton.Add(new MenuItem("Favourites", "My Favourites", null, RefreshMyFavCommand));
            fleetButton.Add(new MenuItem("Offices", "Offices", null, RefreshMyOffCommand));

            MenuItemDropDownButton drpDown = new MenuItemDropDownButton("Vessel Filter", "OfficesGeometry", fleetButton.ToArray())
            {
                DisplaySize = DisplaySize.Big
            };

            FleetFilter = new MenuItemGroup("Fleet");
            FleetFilter.Items.Add(drpDown);

        }

        private async void Refresh()
        {
            string userId = string.Empty;
            // Stays empty when the selected filter is not one of the three cases below, for
            // example AllVessels.
            string fltType = String.Empty;

            // Hides the dashboard while loading; it is shown again only when reports are returned.
            ShowDashboard = false;
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            Header = string.Empty;

            //Get the current user.
            var user = await VMService.UserSessionData.GetCurrentUser();
            if (user != null) userId = user.UserId;

            switch (_filterSelected)
            {
                case AnalysisVesFilters.Offices:
                    fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Offices);
                    break;
                case AnalysisVesFilters.MyFavourites:
                    fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Favourites);
                    break;
                case AnalysisVesFilters.MyCompanyVessels:
                    fltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Responsibilities);
                    break;

            }

            try
            {
                // The loaders run concurrently and each writes its own field. Cancellation is
                // swallowed, so whatever the lists already hold is used below.
                await Task.WhenAll(GetHazOccAnalysis(userId,fltType), GetHazOccAnalysisClass(userId), GetHazOccAnalysisCausation(userId), GetHazOccAnalysisQuestions(userId));
            }
            catch (OperationCanceledException)
            {
            }

            // Busy and dirty markers are cleared before checking the result, so they are released
            // on both the data and no-data paths.
            RemoveIsDirty();
            RemoveIsBusy();

            // The outcome depends only on the reports list; the class and pollution lists do not
            // affect whether the dashboard is shown.
            if (_reports != null && _reports.Count > 0)
            {
                // Recreating the dashboard reloads the layout from XML, so the date parameters are
                // set again from the selected range.
                LoadDashBoard();
                // A fresh layout has its default parameters, so the normalised range is written
                // again; parameter 0 is the start and parameter 1 is the end.
                if (DshBoardMain.Parameters.Count > 1)
                {
                    DshBoardMain.Parameters[0].Value = FromDate;
                    DshBoardMain.Parameters[1].Value = ToDate;
                }

                NoDataLabel = string.Empty;
                ShowDashboard = true;
            }
            else
            {
                // The old dashboard was disposed by RefreshDshBoard, so only this label is left
                // visible.
                NoDataLabel = "(No Data Returned)";
            }
        }

        private async Task GetHazOccAnalysis(string userid, string fltType)
        {
            // Uses the normalised range, so the query covers midnight of the first day through
            // 23:59:59 of the last.
            List<HazOccRpts> response = await VMService.DataService.AnalysisService.GetHazOccAnalysisInfo(GetCurrentCancellationToken(), FromDate, ToDate, userid,fltType);
            if (response != null)
            {
                _reports = response;
            }
        }

        private async Task GetHazOccAnalysisClass(string userid)
        {
            // Passes an empty string for the user argument rather than the userid parameter.
            List<HazOccIncClass> response = await VMService.DataService.AnalysisService.GetHazOccAnalysisIncClassInfo(GetCurrentCancellationToken(), FromDate, ToDate, string.Empty);
            if (response != null)
            {
                // The pollution list is built from the class list just fetched, so it is refreshed
                // only when classes are returned.
                _incClasses = response;
                //Adding Pollutions.
                _incPolls =  await VMService.DataService.AnalysisService.GetHazOccAnalysisPollutionInfo(_incClasses);
            }
        }

        private async Task GetHazOccAnalysisCausation(string userid)
        {
        }

        private async Task GetHazOccAnalysisQuestions(string userid)
        {
        }

        /// <summary>
        /// Supplies data for a dashboard data source by matching its name. When there are no
        /// reports, e.Data is left unset for every source, including the class, pollution and type
        /// sources.
        /// </summary>
        public async void DDataLoading(DataLoadingEventArgs e)
        {
            //Data
            if (_reports != null && _reports.Count > 0)
            {
                //For our First data source, we want to load all the available data.
                if (e.DataSourceName == "HzOccRpts" && _reports != null)
                {
                    e.Data = _reports;
                }
                else if (e.DataSourceName == "HzOccRptsAcc")
                {
                    // Splits reports by imdId using the configured accident types. The incident
                    // and observation sources below follow the same pattern with their own type
                    // lists.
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
                    // Builds a fixed list of four upper-cased report type names, independent of
                    // the loaded reports.
                    List<HazOccType> types = new List<HazOccType>()
                    {
                        new HazOccType(){RptType = EnumsHelper.GetDescription(HazOccTypeCodes.Acc).ToUpper()},
                        new HazOccType(){RptType = EnumsHelper.GetDescription(HazOccTypeCodes.Inc).ToUpper()},
                        new HazOccType(){RptType = EnumsHelper.GetDescription(HazOccTypeCodes.Obs).ToUpper()},
                        new HazOccType(){RptType = EnumsHelper.GetDescription(HazOccTypeCodes.Disc).ToUpper()}
                    };
                    e.Data = types;
                }
            }
        }

        public override void Cleanup()
        {
            // Releases the loaded lists, so a later DDataLoading call supplies nothing until
            // Refresh reloads them.
            _reports = null;
            _incClasses = null;
            _incPolls = null;
            _incCauses = null;
            _incQuests = null;
            CleanupDashboard();
            base.Cleanup();
        }

        public void CleanupDashboard()
        {
            // Disposes the dashboard before dropping the reference, and is safe to call again once
            // it is already null.
            if (DshBoardMain != null)
                DshBoardMain.Dispose();

            // Setting the property raises a change notification, so anything bound to DshBoardMain
            // sees it cleared.
            DshBoardMain = null;
        }
    }
}

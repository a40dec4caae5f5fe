/*
 * Loads oil-major vetting inspection records for a twelve-month window chosen by year and quarter,
 * and shows them in a dashboard whose layout comes from an XML file. Changing SelectedYear or
 * SelectedQuarter, or running a refresh command, calls LoadData. LoadData fetches the records
 * through the analysis service into _sireReports and then rebuilds the dashboard. The dashboard
 * does not hold the data itself: it raises a data-loading event, and DDataLoading hands it the
 * stored list. Each rebuild disposes the previous dashboard first, and Cleanup releases both the
 * list and the dashboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using DevExpress.Xpf.Dashboard;
using DevExpress.DashboardCommon;
using EvraTo.Framework.Inspection.Dashboard;
using DevExpress.Charts.Native;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Icons;
using DevExpress.Mvvm.POCO;
using Quarters = EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.QuarterList;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    [DevExpress.Mvvm.DataAnnotations.POCOViewModel]
    public class SIREInspAnalysisViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Prefix that the Title setter puts in front of every value assigned to Title.
        /// </summary>
        private const String _pageTitle = "Oil Major Vetting Analysis: "; 
        private const String _vettingSummary = "Vetting Summary";
        private const String _vettingNationalityRates = "Vetting Nationality Breakdowns";

        public enum SireAnalysisPages : int
        {
            Summary,
            NationalityRate,
        }

        private String UserId;
        private String FltType;

        private bool _showDashboardSummary;
        private String _noDataLabel;
        private List<SireInspection> _sireReports;

        public bool ShowDashboardSummary
        {
            get => _showDashboardSummary;
            set => Set(() => ShowDashboardSummary, ref _showDashboardSummary, value);
        }

        public String NoDataLabel
        {
            get => _noDataLabel;
            set => Set(() => NoDataLabel, ref _noDataLabel, value);
        }

        /// <summary>
        /// Returns the last list fetched; it stays null until a load returns a non-null response.
        /// </summary>
        List<SireInspection> SireReports => _sireReports ?? _sireReports;

        private String _title;
        public String Title
        {
            get => _title;
            // The stored value is the prefixed string, so assigning "Vetting Summary" stores "Oil
            // Major Vetting Analysis: Vetting Summary", and change detection compares against that
            // full text.
            set => Set(() => Title, ref _title, _pageTitle + value);
        }

        private String _filterTitle;
        public String FilterTitle
        {
            get => _filterTitle;
            set => Set(() => FilterTitle, ref _filterTitle, value);
        }

        List<Lookup> _quarterList;
        public List<Lookup> QuarterList
        {
            get => _quarterList;
            set => Set(() => QuarterList, ref _quarterList, value);
        }
        private DateTime? _selectedYear;
        public DateTime? SelectedYear
        {
            get => _selectedYear;
            set
            {
                if (Set(() => SelectedYear, ref _selectedYear, value))
                {
                    // since is a DateSelector text control, will not fire on text changed when user selects.
                    // pressing Enter does not revert, so check if valid date, trap base on final value
                    LoadData();
                }
            }
        }

        private DateTime _fromDate;
        private DateTime _toDate;

        private DsbBoardInspSIRE _dshBoardSIRESummary;
        public DsbBoardInspSIRE DshBoardSIRESummary
        {
            get => _dshBoardSIRESummary;
            set => Set(() => DshBoardSIRESummary, ref _dshBoardSIRESummary, value);
        }

        private String _header;
        public String Header
        {
            get => _header;
            set => Set(() => Header, ref _header, value);
        }

        private Lookup _selectedQuarter;
        public Lookup SelectedQuarter
        {
            get => _selectedQuarter;
            set
            {
                if (Set(() => SelectedQuarter, ref _selectedQuarter, value))
                {
                    LoadData();
                }
            }
        }

        private MenuItemGroup _fleetFilter;
        public MenuItemGroup FleetFilter
        {
            get => _fleetFilter;
            set => Set(() => FleetFilter, ref _fleetFilter, value);
        }

        public static SIREInspAnalysisViewModel Create()
        {
            return ViewModelSource.Create(() => new SIREInspAnalysisViewModel());
        }
        public SIREInspAnalysisViewModel() : base("Oil Major Vetting Analysis", "Inspection Manager", new ResourceIcon("CommonGeometry"))
        {
            SetupFleetFilter();
            QuarterList = new List<Lookup>()
            {
                new Lookup() {Identifier = EnumsHelper.GetKeyValue(Quarters.Quarter1), Description = EnumsHelper.GetDescription(Quarters.Quarter1)},
                new Lookup() {Identifier = EnumsHelper.GetKeyValue(Quarters.Quarter2), Description = EnumsHelper.GetDescription(Quarters.Quarter2)},
                new Lookup() {Identifier = EnumsHelper.GetKeyValue(Quarters.Quarter3), Description = EnumsHelper.GetDescription(Quarters.Quarter3)},
                new Lookup() {Identifier = EnumsHelper.GetKeyValue(Quarters.Quarter4), Description = EnumsHelper.GetDescription(Quarters.Quarter4)}
            };
            // Backing fields are set directly rather than through the setters, so the starting
            // year and quarter trigger only the single LoadData call below instead of one load per
            // assignment.
            _selectedYear = DateTime.Now;
            // Maps month 1..12 to quarter 1..4; for example, May gives (5 + 2) / 3 = 2, which
            // selects QuarterList[1], and December gives 14 / 3 = 4.
            int crntQtr = ((DateTime.Now.Month + 2) / 3);
            _selectedQuarter = QuarterList[crntQtr - 1];
            LoadData();
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand =>
              _refreshCommand ?? (_refreshCommand = new RelayCommand(LoadData));

        private RelayCommand<String> _refreshQuarterCommand;
        public RelayCommand<String> RefreshQuarterCommand =>
              _refreshQuarterCommand ?? (_refreshQuarterCommand = new RelayCommand<String>(RefreshQuarter));

        private RelayCommand _refreshAllOfficesCommand;
        public RelayCommand RefreshSummaryCommand =>
              _refreshAllOfficesCommand ?? (_refreshAllOfficesCommand = new RelayCommand(RefreshDshBoardSummary));

        private RelayCommand _refreshDshBoardNationalityCommand;
        public RelayCommand RefreshNationalityCommand =>
              _refreshDshBoardNationalityCommand ?? (_refreshDshBoardNationalityCommand = new RelayCommand(RefreshDshBoardNationality));

        private async void LoadData()
        {
            // Busy and dirty flags are cleared in the finally, so a cancelled or failed load still
            // releases the busy state.
            AddIsBusy();
            // The token is taken before any await so that GetSIREAnalysis can tell, once the
            // service returns, whether this load is still wanted.
            var cancelToken = CreateCurrentCancelationToken();
            Header = "";
            try
            {
                // Both selections are needed because GetSIREAnalysis reads the year from
                // SelectedYear and the window from SelectedQuarter.Identifier; if either is null
                // nothing is fetched or rebuilt, and only the header reset and flag clearing
                // happen.
                if (SelectedQuarter != null & SelectedYear != null)
                {
                    await GetSIREAnalysis(cancelToken);
                    Refresh();
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsDirty();
                RemoveIsBusy();
            }
        }

        private void LoadDashBoardSummary()
        {
            // A new dashboard instance is created on every rebuild, because Refresh disposes the
            // previous one before calling this method.
            DshBoardSIRESummary = new DsbBoardInspSIRE();
            // The path is relative, so the layout file is looked up under the Dashboards folder of
            // the process's current working directory.
            DshBoardSIRESummary.LoadFromXml(@".\Dashboards\DashboardInspSIRE.xml");
            DshBoardSIRESummary.EnableAutomaticUpdates = false;

            // ShowDashboardSummary was already set to false by Refresh, so with no records the
            // dashboard stays hidden and only the no-data label is shown.
            if (SireReports is not null && SireReports.Count > 0)
            {
                NoDataLabel = String.Empty;
                ShowDashboardSummary = true;
            }
            else
            {
                NoDataLabel = "(No Data Returned)";
            }
        }

        /// <summary>
        /// could put this in the base class, but for now...
        /// </summary>
        private async void RefreshQuarter(String qrt)
        {
            // Find returns null when no quarter has that identifier, and LoadData then skips the
            // fetch. The explicit LoadData afterwards reloads even when the same quarter is picked
            // again, since the setter only loads when the value changes.
            SelectedQuarter = QuarterList.Find(x => x.Identifier == qrt);
            LoadData();
        }

        private void RefreshDshBoardSummary()
        {
            // Title goes through its setter, so the page title becomes the analysis prefix
            // followed by "Vetting Summary"; Refresh then rebuilds the dashboard from the records
            // already held, without fetching again.
            Title = _vettingSummary;
            Refresh();
        }

        private void RefreshDshBoardNationality()
        {
            // cannot see how to get visible measures by implicit drill or user drill for nationality charts.
        }

        /// <summary>
        /// The clients do not really understand data drill down, especially
        /// when each control only sends the data for what they see from their drill view
        /// So I have added a set of menus for this.
        /// </summary>
        private void SetupFleetFilter()
        {
            // The breakdown menu offers two entries that share their display text and key, each
            // bound to a lazily created command; the nationality entry's command runs an empty
            // method.
            List<MenuItem> subMenuItems = new List<MenuItem>();
            subMenuItems.Add(new MenuItem(_vettingSummary, _vettingSummary, null, RefreshSummaryCommand));
            subMenuItems.Add(new MenuItem(_vettingNationalityRates, _vettingNationalityRates, null, RefreshNationalityCommand));
            
            MenuItemDropDownButton menu = new MenuItemDropDownButton("Report Breakdown", "SplitGeometry", subMenuItems.ToArray());
            menu.DisplaySize = DisplaySize.MediumWithText;
            FleetFilter = new MenuItemGroup("Fleet");
            FleetFilter.Items.Add(menu);
        }

        private void Refresh()
        {
            try
            {
                // The old dashboard is disposed before the new one is built, so only one instance
                // exists at a time.
                CleanupDashboard();
                ShowDashboardSummary = false;    // blanking out the stack panel for now forces a refresh.           
                LoadDashBoardSummary();
                Header = "";
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetSIREAnalysis(System.Threading.CancellationToken token)
        {
            var year = SelectedYear.GetValueOrDefault().Year;

            // Identifier must be numeric text, or Convert.ToInt32 throws; a null identifier
            // converts to 0 and falls through to the calendar-year default.
            switch (Convert.ToInt32(SelectedQuarter.Identifier))
            {
                // Quarters 1 to 3 give the twelve months ending at that quarter's end. For
                // example, quarter 2 of year Y runs from 1 July of Y-1 to 30 June of Y, 23:59:59.
                case 1:
                    _fromDate = new DateTime((year - 1), 04, 1, 0, 0, 0);
                    _toDate = new DateTime(year, 03, 31, 23, 59, 59);
                    break;
                case 2:
                    _fromDate = new DateTime((year - 1), 07, 1, 0, 0, 0); 
                    _toDate = new DateTime(year, 06, 30, 23, 59, 59);
                    break;
                case 3:
                    _fromDate = new DateTime((year - 1), 10, 1, 0, 0, 0);
                    _toDate = new DateTime(year, 09, 30, 23, 59, 59);
                    break;
                // Quarter 4, and any other number, covers the whole calendar year of Y from 1
                // January to 31 December.
                default:
                    _fromDate = new DateTime(year, 01, 1, 0, 0, 0);
                    _toDate = new DateTime(year, 12, 31, 23, 59, 59);
                    break;
            }

            var response = await VMService.DataService.AnalysisService.GetInspSireAnalysisInfo
                (_fromDate, _toDate, "", "");
            // When the token was cancelled while the service call was pending, this throws before
            // _sireReports is touched; LoadData catches it and keeps the previous list.
            token.ThrowIfCancellationRequested();

            // A null response also leaves the previously fetched list in place, so the dashboard
            // keeps showing the older data.
            if (response is not null)
            {
                _sireReports = response;
            }
        }

        /// <summary>
        /// DataLoading event is fired by dash component when the report is viewed or refreshed
        /// </summary>
        /// <param name="e"></param>
        public async void DDataLoading(DataLoadingEventArgs e)
        {
            // Only the source named "SIRERpts" is supplied; for any other source, or when no
            // records are held, e.Data is left unchanged.
            if (SireReports is not null && SireReports.Count > 0)
            {
                if (e.DataSourceName == "SIRERpts" && SireReports is not null)
                    e.Data = SireReports;
            }
        }

        /// <summary>
        /// after changing the user selection fleet we need to refresh the dashboard data
        /// the binding of the dash board may not work if we just change the source for it
        /// </summary>
        private void RaiseFilterChange()
        {
            // Disposes and recreates the dashboard from the held records without fetching, unlike
            // Refresh, which also hides the summary first.
            CleanupDashboard();
            LoadDashBoardSummary();
        }

        public override void Cleanup()
        {
            // Drops the fetched list and the dashboard before the base cleanup runs.
            _sireReports = null;
            _sireReports = null;
            CleanupDashboard();
            base.Cleanup();
        }

        public void CleanupDashboard()
        {
            // Setting the property to null after disposing makes later calls harmless no-ops and
            // raises a change notification, so the view releases its binding to the disposed
            // dashboard.
            if (DshBoardSIRESummary is not null)
                DshBoardSIRESummary.Dispose();
            DshBoardSIRESummary = null;
        }
    }
}

/*
 * Backs one of three vetting-analysis pages (summary, nationality and performance) with a
 * dashboard fed from inspection reports fetched for a twelve-month window. Refresh(object) sets
 * the year and quarter, taking them from a navigation tuple if one is passed, then clears the
 * initial-load guard and calls LoadData. LoadData fetches through GetSIREAnalysis, which rebuilds
 * the version filter and stores the reports; Refresh() then narrows the reports to the checked
 * versions and rebuilds the page's dashboard, which pulls its rows through DDataLoading. Changing
 * SelectedYear or SelectedQuarter reloads, and the summary page's menu opens the other two pages
 * with the current quarter, year and selected versions.
 */
namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model.Analysis;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.Inspection.Dashboard;
    using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
    using DevExpress.DashboardCommon;
    using DevExpress.Mvvm.Native;

    public class SIREInspBaseViewModel : BaseNavigationViewModel
    {
        public enum SireAnalysisPage
        {
            Summary,
            Nationality,
            Performance
        }

        private const string _pageTitle = "Oil Major Vetting Analysis";
        /// <summary>
        /// Identifier of the "Select All" checkbox, used to leave it out whenever checked version
        /// labels are collected.
        /// </summary>
        private const string _filterAll = "selectall";
        /// <summary>
        /// Stays true until Refresh(object) runs, so property setters that call LoadData during
        /// construction or start-up return before any fetch.
        /// </summary>
        private bool _initialLoad = true;
        /// <summary>
        /// Fixed in the constructor, this chooses which dashboard LoadDashBoard builds and which
        /// title is set.
        /// </summary>
        private SireAnalysisPage SelectedPage { get; set; }

        private MenuItemMultiSelection _versions;
        private MenuItemGroup _filtersGroup;

        public MenuItemGroup FiltersGroup
        {
            get { return _filtersGroup; }
            set { Set(() => FiltersGroup, ref _filtersGroup, value); }
        }

        private bool _showDashboard;

        public bool ShowDashboard
        {
            get { return _showDashboard; }
            set { Set(() => ShowDashboard, ref _showDashboard, value); }
        }

        private string _noDataLabel;

        public string NoDataLabel
        {
            get { return _noDataLabel; }
            set { Set(() => NoDataLabel, ref _noDataLabel, value); }
        }

        private List<SireInspection> _sireReports;

        private List<SireInspection> SireReports
        {
            get
            {
                return _sireReports ?? _sireReports;
            }
        }
        private string _title;
        public string Title
        {
            get { return _title; }
            // The stored value is always prefixed with the fixed page title, so assigning " - X"
            // stores "Oil Major Vetting Analysis - X"; the constructor writes _title directly to
            // skip this prefix.
            set { Set(() => Title, ref _title, _pageTitle + value); }
        }

        private string _filterTitle;
        public string FilterTitle
        {
            get { return _filterTitle; }
            set { Set(() => FilterTitle, ref _filterTitle, value); }
        }

        private List<Lookup> _quarterList;
        public List<Lookup> QuarterList
        {
            get { return _quarterList; }
            set { Set(() => QuarterList, ref _quarterList, value); }
        }

        /// <summary>
        /// Checked version labels, kept across reloads so GetSIREAnalysis can restore the ticks and
        /// passed on when navigating to the other pages.
        /// </summary>
        private List<string> _versionsSelected = new List<string>();

        private DateTime? _selectedYear;
        public DateTime? SelectedYear
        {
            get
            {
                return _selectedYear;
            }
            set
            {
                // Set returns true only when the value changes, so assigning the same year again
                // does not reload.
                if (Set(() => SelectedYear, ref _selectedYear, value))
                {
                    LoadData();
                }
            }
        }
        /// <summary>
        /// Bounds of the reporting window computed by GetSIREAnalysis for the selected quarter and
        /// year.
        /// </summary>
        private DateTime _fromDate;
        private DateTime _toDate;

        private DsbBoardInspSIRE _dshBoardSIRESummary;
        public DsbBoardInspSIRE DshBoardSIRE
        {
            get { return _dshBoardSIRESummary; }
            set { Set(() => DshBoardSIRE, ref _dshBoardSIRESummary, value); }
        }

        private DsbBoardInspSIRENatRates _dshBoardSIRENatRates;
        public DsbBoardInspSIRENatRates DshBoardSIRENatRates
        {
            get { return _dshBoardSIRENatRates; }
            set { Set(() => DshBoardSIRENatRates, ref _dshBoardSIRENatRates, value); }
        }

        private DsbBoardInspSIREPerf _dshBoardSIREPerf;
        public DsbBoardInspSIREPerf DshBoardSIREPerf
        {
            get { return _dshBoardSIREPerf; }
            set { Set(() => DshBoardSIREPerf, ref _dshBoardSIREPerf, value); }
        }

        private string _header;
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        private Lookup _selectedQuarter;
        public Lookup SelectedQuarter
        {
            get
            {
                return _selectedQuarter;
            }
            set
            {
                // As with SelectedYear, only a changed quarter triggers LoadData.
                if (Set(() => SelectedQuarter, ref _selectedQuarter, value))
                {
                    LoadData();
                }
            }
        }

        private MenuItemGroup _reportFilter;
        public MenuItemGroup ReportFilter
        {
            get { return _reportFilter; }
            set { Set(() => ReportFilter, ref _reportFilter, value); }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(LoadData));
            }
        }

        private RelayCommand<string> _refreshQuarterCommand;
        public RelayCommand<string> RefreshQuarterCommand
        {
            get
            {
                return _refreshQuarterCommand ?? (_refreshQuarterCommand = new RelayCommand<string>(RefreshQuarter));
            }
        }

        private RelayCommand _refreshDshBoardNationalityCommand;
        public RelayCommand RefreshNationalityCommand
        {
            get
            {
                return _refreshDshBoardNationalityCommand ?? (_refreshDshBoardNationalityCommand = new RelayCommand(RefreshDshBoardNationality));
            }
        }

        private RelayCommand _refreshDshBoardPerformanceCommand;
        public RelayCommand RefreshDshBoardPerformanceCommand
        {
            get
            {
                return _refreshDshBoardPerformanceCommand ?? (_refreshDshBoardPerformanceCommand = new RelayCommand(RefreshDshBoardPerformance));
            }
        }

        public SIREInspBaseViewModel(SireAnalysisPage page)
            : base("OMV", "Inspection Manager",
                   new ResourceIcon("CommonGeometry"))
        {
            SelectedPage = page;
            // Only the summary page gets the navigation drop-down and the version filter, and it
            // keeps no page-specific _title; the other pages just set their title.
            if (SelectedPage == SireAnalysisPage.Summary)
            {
                var bItems = new List<MenuItem>();
                bItems.Add(new MenuItem("Nationality Breakdowns", "Nationality Breakdowns", null, RefreshNationalityCommand));
                bItems.Add(new MenuItem("Performance Data", "Performance Data", null, RefreshDshBoardPerformanceCommand));

                var buttGroup = new MenuItemDropDownButton("", "ExpandGeometry",
                       bItems.ToArray()) { DisplaySize = DisplaySize.Medium };

                // This filter is replaced by a fresh one each time GetSIREAnalysis gets a
                // response, and only the replacement is added to FiltersGroup.
                _versions = new MenuItemMultiSelection("Version",
                    item =>
                    {
                        Refresh();
                    },
                    CreateSelectAllCheckboxItem(SelectAllVersionsAction))
                { DisplaySize = DisplaySize.Medium, Icon = "FilterGeometry" };

                ReportFilter = new MenuItemGroup("Fleet");
                ReportFilter.Items.Add(buttGroup);
            }
            else if (SelectedPage == SireAnalysisPage.Nationality)
            {
                _title = "Nationality Analysis";
            }
            else
            {
                _title = "Performance Analysis";
            }
            // Built for every page; Refresh(object) indexes it by quarter number minus one, so its
            // order must stay Quarter1 to Quarter4.
            QuarterList = new List<Lookup>
            {
                new Lookup{ Identifier = EnumsHelper.GetKeyValue(Data.Enumerations.QuarterList.Quarter1), Description = EnumsHelper.GetDescription(Data.Enumerations.QuarterList.Quarter1)},
                new Lookup{ Identifier = EnumsHelper.GetKeyValue(Data.Enumerations.QuarterList.Quarter2), Description = EnumsHelper.GetDescription(Data.Enumerations.QuarterList.Quarter2)},
                new Lookup{ Identifier = EnumsHelper.GetKeyValue(Data.Enumerations.QuarterList.Quarter3), Description = EnumsHelper.GetDescription(Data.Enumerations.QuarterList.Quarter3)},
                new Lookup{ Identifier = EnumsHelper.GetKeyValue(Data.Enumerations.QuarterList.Quarter4), Description = EnumsHelper.GetDescription(Data.Enumerations.QuarterList.Quarter4)}
            };
        }

        private void RefreshDshBoardNationality()
        {
            // Needs SelectedQuarter to be set, because its Identifier is converted to the quarter
            // number passed along with the year and the checked versions.
            VMService.ModuleNavigationService.Inspection.InspectionSIRENatNavigateAnalysis(NavigationContext, Convert.ToInt32(SelectedQuarter.Identifier), SelectedYear.GetValueOrDefault().Year, _versionsSelected);
        }

        private void RefreshDshBoardPerformance()
        {
            VMService.ModuleNavigationService.Inspection.InspectionSIREPerfNavigateAnalysis(NavigationContext, Convert.ToInt32(SelectedQuarter.Identifier), SelectedYear.GetValueOrDefault().Year, _versionsSelected);
        }

        private async void LoadData()
        {
            // Until Refresh(object) has run, calls from the quarter and year setters stop here.
            if (_initialLoad)
            { return; }
            // The busy marker is always removed in the finally block, even when the fetch is
            // cancelled or no quarter or year is set.
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();

            Header = string.Empty;
            try
            {
                // Without both a quarter and a year there is no window to fetch, so the current
                // reports and dashboard stay as they are.
                if (SelectedQuarter != null && SelectedYear.HasValue)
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

        private void LoadDashBoard()
        {
            // Only the dashboard for the current page is created; each is loaded from its XML
            // layout, and automatic updates are turned off.
            switch (SelectedPage)
            {
                case SireAnalysisPage.Summary:
                    DshBoardSIRE = new DsbBoardInspSIRE();
                    DshBoardSIRE.LoadFromXml(".\\Dashboards\\DashboardInspSIRE.xml");
                    DshBoardSIRE.EnableAutomaticUpdates = false;
                    break;
                case SireAnalysisPage.Nationality:
                    DshBoardSIRENatRates = new DsbBoardInspSIRENatRates();
                    DshBoardSIRENatRates.LoadFromXml(".\\Dashboards\\DashboardInspSIRENatRates.xml");
                    DshBoardSIRENatRates.EnableAutomaticUpdates = false;
                    break;
                case SireAnalysisPage.Performance:
                    DshBoardSIREPerf = new DsbBoardInspSIREPerf();
                    DshBoardSIREPerf.LoadFromXml(".\\Dashboards\\DashboardInspSIREPerf.xml");
                    DshBoardSIREPerf.EnableAutomaticUpdates = false;
                    break;
                default:
                    break;
            }

            // When no reports are present, ShowDashboard is left unchanged, and Refresh() has just
            // set it to false, so only the no-data label shows.
            if (SireReports != null && SireReports.Count > 0)
            {
                NoDataLabel = string.Empty;
                ShowDashboard = true;
            }
            else
            {
                NoDataLabel = "(No Data Returned)";
            }
        }

        private async void RefreshQuarter(string qrt)
        {
            // The lookup is matched on Identifier, so an unknown string sets the quarter to null
            // and LoadData then skips the fetch. LoadData is also called directly, so choosing the
            // same quarter again still reloads.
            SelectedQuarter = QuarterList.Find(x => x.Identifier == qrt);
            LoadData();
        }

        private void Refresh()
        {
            try
            {
                // A filter with fewer than two items has no version choice to apply, so the
                // reports are used as they are.
                if (_sireReports != null && _versions != null && _versions.Items.Count > 1)
                {
                    // Collects the labels of checked checkboxes, skipping "Select All".
                    var _rptVers = _versions.Items.OfType<MenuItemCheckbox<Lookup>>().Where(x => x.IsChecked && x.Label != _filterAll).Select(x => x.Label).ToList();
                    // The report list only ever narrows, so checking a version that has no reports
                    // left in it needs a fresh load from the service.
                    if (_rptVers.Any(v => !_sireReports.Any(y => y.version == v)))
                        LoadData();
                    _versionsSelected = _rptVers;
                    // With nothing checked the list is kept whole rather than filtered to empty;
                    // otherwise it is cut to the checked versions, e.g. checking only "B" out of
                    // A, B and C keeps just B's reports.
                    if (_versionsSelected.Count > 0)
                    {
                        _sireReports = _sireReports.Where(y => _versionsSelected.Contains(y.version)).ToList();
                    }
                }
                // The old dashboards are disposed and hidden before LoadDashBoard builds a new one
                // from the current reports.
                CleanupDashboard();
                ShowDashboard = false;
                LoadDashBoard();
                Header = string.Empty;
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetSIREAnalysis(System.Threading.CancellationToken token)
        {
            var year = SelectedYear.GetValueOrDefault().Year;
            // Each quarter gives a twelve-month window ending at that quarter's end: for year Y,
            // quarter 1 runs from 1 April of Y-1 to 31 March of Y at 23:59:59, quarter 2 from 1
            // July of Y-1 to 30 June of Y, and quarter 3 from 1 October of Y-1 to 30 September of
            // Y; quarter 4 and any other value use the calendar year Y.
            switch (Convert.ToInt32(SelectedQuarter.Identifier))
            {
                case 1:
                    _fromDate = new DateTime(year - 1, 4, 1, 0, 0, 0);
                    _toDate = new DateTime(year, 3, 31, 23, 59, 59);
                    break;
                case 2:
                    _fromDate = new DateTime(year - 1, 7, 1, 0, 0, 0);
                    _toDate = new DateTime(year, 6, 30, 23, 59, 59);
                    break;
                case 3:
                    _fromDate = new DateTime(year - 1, 10, 1, 0, 0, 0);
                    _toDate = new DateTime(year, 9, 30, 23, 59, 59);
                    break;
                default:
                    _fromDate = new DateTime(year, 1, 1, 0, 0, 0);
                    _toDate = new DateTime(year, 12, 31, 23, 59, 59);
                    break;
            }
            var response = await VMService.DataService.AnalysisService.GetInspSireAnalysisInfo(_fromDate, _toDate,"", "");
            // Checked after the service returns, so a cancelled load leaves the old reports and
            // filters in place.
            token.ThrowIfCancellationRequested();
            if (response != null)
            {
                FiltersGroup = new MenuItemGroup("Filters");
                _versions = new MenuItemMultiSelection("Version",
                    item =>
                    {
                        Refresh();
                    },
                    CreateSelectAllCheckboxItem(SelectAllVersionsAction))
                { DisplaySize = DisplaySize.Medium, Icon = "FilterGeometry" };

                // Grouping by version yields each distinct version once, in the order it first
                // appears in the response.
                var _rptVers = response.GroupBy(y => y.version).Select(x => x.Key).ToList();

                foreach (var v in _rptVers)
                {
                    _versions.Items.Add(new MenuItemCheckbox<Lookup>(v, null, SelectVersionFilterAction));
                }

                if (_versions.Items.Count > 1)
                {
                    // On a first load nothing is remembered, so the last entry in Items (the last
                    // version added by the loop above) is ticked; otherwise the remembered
                    // versions are ticked again by label.
                    if (_versionsSelected.Count < 1)
                    {
                        _versions.Items[_versions.Items.Count - 1].IsChecked = true;
                    }
                    else
                    {
                        _versions.Items.ForEach(m => m.IsChecked = _versionsSelected.Contains(m.Label));
                    }

                    // The filter only reaches the menu when there is more than one item to choose
                    // from.
                    FiltersGroup.Items.Add(_versions);
                }

                // Stored unfiltered; Refresh() narrows it afterwards to the checked versions.
                _sireReports = response;
            }
        }

        /// <summary>
        /// Dashboard data request handler: only the "SIRERpts" source gets the current, already
        /// filtered report list, and other sources or an empty list leave e.Data untouched.
        /// </summary>
        public async void DDataLoading(DataLoadingEventArgs e)
        {
            if (SireReports != null && SireReports.Count > 0)
            {
                if (e.DataSourceName == "SIRERpts" && SireReports != null)
                {
                    e.Data = SireReports;
                }
            }
        }

        private MenuItemCheckbox CreateSelectAllCheckboxItem(Action<MenuItem, bool> action)
        {
            // The "Select All" entry carries _filterAll as its Identifier, which is how the
            // version handlers tell it apart.
            var entity = new Lookup { Description = "Select All", Identifier = _filterAll };
            var item = new MenuItemCheckbox<Lookup>(entity.Description, null, action) { Entity = entity };
            return item;
        }

        private void SelectVersionFilterAction(MenuItem menuItem, bool isChecked)
        {
            MenuItemCheckbox<Lookup> FlagItem = (MenuItemCheckbox<Lookup>)menuItem;
            // Ticking or unticking any single version unticks the first multi-select checkbox,
            // which this code treats as "Select All".
            if (FlagItem.Label != _filterAll)
            {
                var FlagItems = _versions.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().ToList();
                FlagItems[0].UnCheck();
            }
        }

        private void SelectAllVersionsAction(MenuItem menuItem, bool isChecked)
        {
            if (_versions != null)
            {
                // Applies the "Select All" state to every Lookup checkbox in Items, ticking or
                // unticking all of them together.
                var vItems = _versions.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                foreach (var v in vItems)
                {
                    if (isChecked)
                    {
                        v.Check();
                    }
                    else
                    {
                        v.UnCheck();
                    }
                }
            }
        }

        protected override void Refresh(object parameter)
        {
            // Written to the field so the SelectedYear setter does not trigger a load here; the
            // load happens once at the end.
            _selectedYear = DateTime.Now;

            // Maps month to quarter: month 5 gives (5 + 2) / 3 = 2, so the index is 1, which is
            // Quarter2.
            var _quarter = (DateTime.Now.Month + 2) / 3;
            SelectedQuarter = QuarterList[_quarter - 1];

            if (parameter != null && parameter.GetType() == typeof(Tuple<List<KeyValuePair<string, int>>, List<string>>))
            {

                Tuple<List<KeyValuePair<string, int>>, List<string>> newParam = parameter as Tuple<List<KeyValuePair<string, int>>, List<string>>;
                if (newParam.Item1 != null)
                {
                    // A missing key yields the default pair with Value 0, which fails the check
                    // below and keeps the current quarter and year.
                    var QtrParam = newParam.Item1.Where(x => x.Key == "QuarterParameter").FirstOrDefault().Value;
                    var YrParam = newParam.Item1.Where(x => x.Key == "YearParameter").FirstOrDefault().Value;
                    if (YrParam > 0 && QtrParam > 0)
                    {
                        _selectedYear = new DateTime(YrParam, 1, 1);
                        // QtrParam is used as a one-based index into the four QuarterList entries.
                        SelectedQuarter = QuarterList[QtrParam - 1];
                    }
                    // A non-empty list of versions passed in replaces the remembered selection, so
                    // GetSIREAnalysis ticks those versions.
                    if (newParam.Item2.Count > 0)
                    {
                        _versionsSelected = newParam.Item2;
                    }
                }
            }
            // Cleared only now, so the quarter assignments above did not start loads of their own.
            _initialLoad = false;
            LoadData();
        }

        public override void Cleanup()
        {
            // Drops the reports before disposing the dashboards, so a later DDataLoading call
            // supplies nothing.
            _sireReports = null;
            CleanupDashboard();
            base.Cleanup();
        }

        public void CleanupDashboard()
        {
            // Each dashboard is disposed and then set to null through its property, which raises a
            // change notification for the view.
            if (DshBoardSIRE != null) DshBoardSIRE.Dispose();
            DshBoardSIRE = null;
            if (DshBoardSIRENatRates != null) DshBoardSIRENatRates.Dispose();
            DshBoardSIRENatRates = null;
            if (DshBoardSIREPerf != null) DshBoardSIREPerf.Dispose();
            DshBoardSIREPerf = null;
        }
    }
}

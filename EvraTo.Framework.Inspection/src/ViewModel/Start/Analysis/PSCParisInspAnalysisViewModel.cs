/*
 * Loads port state control inspection data for a date range and a vessel scope, and feeds it to a
 * DevExpress dashboard built from an XML layout. Choosing a vessel scope sets the title and scope.
 * RefreshDshBoard then disposes the current dashboard, and Refresh fetches six data sets at once
 * into private fields before it builds a new dashboard. The dashboard pulls its rows back through
 * DDataLoading, which hands out the field that matches each data source name. Checkbox filters
 * narrow the inspection list in memory without fetching again, while changes to the dates or
 * vessel scope go back to the service.
 */
using DevExpress.DashboardCommon;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.Dashboard;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    /// <summary>
    /// Create builds instances through ViewModelSource, which works with classes carrying this
    /// attribute.
    /// </summary>
    [POCOViewModel]
    public class PSCParisInspAnalysisViewModel : BaseNavigationViewModel
    {
        private const string _pageTitle = "Port State Control Performance Analysis: ";
        /// <summary>
        /// Both are set by Refresh before the concurrent fetches start, and each fetch reads them.
        /// </summary>
        private string UserId;
        private string FltType;

        private bool _showDashboard;
        public bool ShowDashboard
        {
            get { return _showDashboard; }
            set
            {
                Set(() => ShowDashboard, ref _showDashboard, value);
            }
        }
        #region SelectedFilters
        private string AllVesselsLabel { get { return "All Vessels"; } }
        private string MyVesselsLabel { get { return "My Responsibilities"; } }
        private string MyFavouritesLabel { get { return "Favourites"; } }
        private string MyOfficesLabel { get { return "Offices"; } }
        /// <summary>
        /// LoadDashBoard sets this to an empty string when there are rows and to "(No Data
        /// Returned)" otherwise.
        /// </summary>
        private string _noDataLabel;
        public string NoDataLabel
        {
            get { return _noDataLabel; }
            set
            {
                Set(() => NoDataLabel, ref _noDataLabel, value);
            }
        }
        #endregion
        #region Data
        private List<PSCInspection> _pscAllReports;
        /// <summary>
        /// Returns the filtered list once a checkbox filter has produced one, otherwise the full
        /// fetched list. Refresh resets _pscReports to null, so each new fetch starts again from
        /// the full list.
        /// </summary>
        private List<PSCInspection> PscReports { get { return _pscReports == null ? _pscAllReports : _pscReports; } }
        private List<PSCInspection> _pscReports;
        private List<PSCAnalBreakdown> _pscSystemAreas;
        private List<PSCAnalBreakdown> _pscActions;
        private List<PSCAnalBreakdown> _pscGroupCodes;
        private List<PSCAnalBreakdown> _pscGroupCodebBreakdowns;
        private List<PSCCausations> _pscCausations;
        #endregion
        #region Screen properties
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                // The stored value always carries the fixed prefix: assigning "Favourites" stores
                // "Port State Control Performance Analysis: Favourites". Reading Title and
                // assigning it back would therefore add the prefix twice.
                Set(() => Title, ref _title, _pageTitle + value);
            }
        }
        private string _filterTitle;
        public string FilterTitle
        {
            get { return _filterTitle; }
            set
            {
                Set(() => FilterTitle, ref _filterTitle, value);
            }
        }
        private DateTime _fromDate;
        public DateTime FromDate
        {
            // Returns the stored day at midnight; the added zero hours, minutes and seconds change
            // nothing, so the time part comes from .Date alone.
            get { return _fromDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0); }
            set
            {
                _fromDate = value;
                // Parameter 0 takes the start of the range and parameter 1 the end, and they are
                // written only when at least two parameters exist. The raw value is passed here,
                // not the midnight value from the getter.
                if (DshBoardPSC != null && DshBoardPSC.Parameters.Count > 1)
                    DshBoardPSC.Parameters[0].Value = value;
                // Each assignment triggers a full refetch, so setting both dates fetches twice.
                RefreshDshBoard();
            }
        }
        private DateTime _toDate;
        public DateTime ToDate
        {
            // Returns the stored day at 23:59:59, so a value picked at 14:30 becomes 23:59:59 that
            // day and the range covers the whole last day.
            get { return _toDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59); }
            set
            {
                _toDate = value;
                if (DshBoardPSC != null && DshBoardPSC.Parameters.Count > 1)
                    DshBoardPSC.Parameters[1].Value = value;
                RefreshDshBoard();
            }
        }
        private DsbBoardInspPSC _dshBoardPSC;
        public DsbBoardInspPSC DshBoardPSC
        {
            get { return _dshBoardPSC; }
            set { Set(() => DshBoardPSC, ref _dshBoardPSC, value); }
        }
        private string _header;
        public string Header
        {
            get { return _header; }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }
        private MenuItemGroup _fleetFilter;
        public MenuItemGroup FleetFilter
        {
            get { return _fleetFilter; }
            set
            {
                Set(() => FleetFilter, ref _fleetFilter, value);
            }
        }
        
        /// <summary>
        /// Refresh maps this scope to the filter type string sent with every fetch; All, or any
        /// value not mapped, sends an empty string.
        /// </summary>
        private AnalysisVesFilters _filterSelected;
        private MenuItemGroup _filtersGroup;
        public MenuItemGroup FiltersGroup { get { return _filtersGroup; } }
        #endregion
        #region Menu Filters
        /// <summary>
        /// FilterResults and SelectStatusFilterAction find checkboxes by comparing labels with the
        /// enum key values, so those labels need to stay distinct.
        /// </summary>
        private MenuItemMultiSelection _Filters;
        #endregion
        #region Constructor
        public static PSCParisInspAnalysisViewModel Create()
        {
            return ViewModelSource.Create(() => new PSCParisInspAnalysisViewModel());
        }

        public PSCParisInspAnalysisViewModel()
            : base("Port State Control Analysis",
                  "Inspection Manager",
                  new ResourceIcon("CommonGeometry"))
        {
            // The fields are set directly so the setters, which rebuild the dashboard, do not run
            // during construction. The end value is today's date formatted with 23:59:59.000 and
            // parsed back.
            _fromDate = DateTime.Now.AddMonths(-3);
            _toDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));

            // Any selection change runs the in-memory filtering again through RaiseFilterChange.
            _Filters = new MenuItemMultiSelection("Filters", item =>
            {
                RaiseFilterChange();
            })
            {
                DisplaySize = DisplaySize.Partial,
                Icon = "FilterGeometry"
            };
            // Detained and Refusal have empty item actions and can be combined with any other box.
            // Outstanding and Overdue share SelectStatusFilterAction, which keeps those two apart.
            _Filters.Items.Add(new MenuItemCheckbox(EnumsHelper.GetKeyValue(AnalysisPSCFilters.Detained), null,
                                    (menuItem, isChecked) =>
                                    {
                                    }));
            _Filters.Items.Add(new MenuItemCheckbox(EnumsHelper.GetKeyValue(AnalysisPSCFilters.Refusal), null,
                                    (menuItem, isChecked) =>
                                    {
                                    }));
            _Filters.Items.Add(new MenuItemCheckbox(EnumsHelper.GetKeyValue(AnalysisPSCFilters.Outstanding), null,
                                    SelectStatusFilterAction));
            _Filters.Items.Add(new MenuItemCheckbox(EnumsHelper.GetKeyValue(AnalysisPSCFilters.Overdue), null,
                                    SelectStatusFilterAction));

            _filtersGroup = new MenuItemGroup("Insp Filters");
            _filtersGroup.Items.Add(_Filters);
            SetupFleetFilter();
            // The first load uses the responsibilities scope, so the first fetch starts from the
            // constructor.
            RefreshDshBoardMyRespVess();
        }
        #endregion
        #region Commands
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            // The command is created on first access and cached, so every binding gets the same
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
        #endregion
        #region Methods
        private void LoadDashBoard()
        {
            // A new dashboard is built from the XML layout on each load. The relative path
            // resolves against the process working directory, and the data arrives later through
            // DDataLoading.
            DshBoardPSC = new DsbBoardInspPSC();
            DshBoardPSC.LoadFromXml(@".\Dashboards\DashboardInspPSC.xml");
            DshBoardPSC.EnableAutomaticUpdates = false;
            // Tests PscReports, so a checkbox filter that leaves no rows also counts as no data.
            if (PscReports != null && PscReports.Count > 0)
            {
                NoDataLabel = string.Empty;
                ShowDashboard = true;
            }
            else
            {
                // ShowDashboard is left as it is; on the Refresh path it was already set to false.
                NoDataLabel = "(No Data Returned)";
            }
        }
        private async void RefreshDshBoard()
        {
            // The old dashboard is disposed before Refresh starts. Refresh is async void and is
            // not awaited, so this method returns while the fetch is still running.
            CleanupDashboard();
            Refresh();
        }

        private void RefreshDshBoardAllVess()
        {
            // The All scope maps to an empty filter type in Refresh.
            Title = AllVesselsLabel;
            _filterSelected = AnalysisVesFilters.All;
            RefreshDshBoard();
        }
        private void RefreshDshBoardMyRespVess()
        {
            Title = MyVesselsLabel;
            _filterSelected = AnalysisVesFilters.MyResp;
            RefreshDshBoard();
        }
        private void RefreshDshBoardMyFavVess()
        {
            Title = MyFavouritesLabel;
            _filterSelected = AnalysisVesFilters.MyFav;
            RefreshDshBoard();
        }
        private void RefreshDshBoardMyOffVess()
        {
            Title = MyOfficesLabel;
            _filterSelected = AnalysisVesFilters.MyOffice;
            RefreshDshBoard();
        }
        private void SetupFleetFilter()
        {
            var vesItem = new MenuItem();
            List<MenuItem> menuItems = new List<MenuItem>();
            menuItems.Add(new MenuItem("Responsibilities", "My Responsibilities", null, RefreshMyVessCommand));
            menuItems.Add(new MenuItem("Favourites", "My Favourites", null, RefreshMyFavCommand));
            menuItems.Add(new MenuItem("Offices", "Offices", null, RefreshMyOffCommand));
            // A dropdown with three vessel scopes; each item runs a command that sets the title
            // and scope, then fetches again.
            var splitS = new MenuItemDropDownButton("Vessel Filter", "OfficesGeometry", menuItems.ToArray())
            {
                DisplaySize = DisplaySize.Partial
            };

            FleetFilter = new MenuItemGroup("Fleet");
            FleetFilter.Items.Add(splitS);
        }
        private async void Refresh()
        {
            // The dashboard is hidden and the busy state raised before any await, so the view
            // shows loading while the user and data are fetched.
            ShowDashboard = false;
            AddIsBusy();
            // A cancellation raised through this token ends in the empty catch below and skips the
            // dashboard rebuild.
            var cancelToken = CreateCurrentCancelationToken();

            User user = await VMService.UserSessionData.GetCurrentUser();
            // If no user comes back, the previous UserId is kept, which is null on the first load.
            if (user != null) UserId = user.UserId;

            Header = string.Empty;
            switch (_filterSelected)
            {
                case AnalysisVesFilters.MyOffice:
                    FltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Office);
                    break;
                case AnalysisVesFilters.MyFav:
                    FltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Fav);
                    break;
                case AnalysisVesFilters.MyResp:
                    FltType = EnumsHelper.GetKeyValue(AnalysisFltTypes.Resp);
                    break;
                default:
                    FltType = string.Empty;
                    break;
            }
            try
            {
                // The six calls run at once, and each one writes only its own field. A null
                // response leaves that field's earlier data in place. Exceptions other than
                // cancellation are not caught here, but the finally block still runs.
                await Task.WhenAll(
               GetPSCAnalysis(cancelToken),
               GetPSCSystemAreas(cancelToken),
               GetPSCActions(cancelToken),
               GetPSCGroupCodes(cancelToken),
               GetPSCGroupCodesBreakdowns(cancelToken),
               GetPSCAnalysisCauses(cancelToken));
                // Clearing the filtered list points PscReports at the newly fetched full list, so
                // FilterResults applies the checked boxes to fresh data. Its return value is
                // ignored because the dashboard is rebuilt in any case.
                _pscReports = null;
                FilterResults();

                LoadDashBoard();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs on success, cancellation and failure, so the busy state is removed on every
                // path.
                RemoveIsDirty();
                RemoveIsBusy();
            }
        }
        private async Task GetPSCAnalysis(CancellationToken token)
        {
            // FromDate and ToDate are read through their getters at call time, so the service gets
            // the range from midnight to 23:59:59.
            var response = await VMService.AnalysisInfoService.GetInspPSCAnalysisInfo(FromDate, ToDate, token, UserId, FltType);
            if (response != null)
            {
                _pscAllReports = response;
            }
        }
        private async Task GetPSCSystemAreas(CancellationToken token)
        {
            
            // The last argument chooses which breakdown the service returns. The three sibling
            // methods below differ only in that code and in the field they fill.
            var response = await VMService.AnalysisInfoService.GetInspPSCAnalysisBreakdowns(FromDate, ToDate, token, UserId, FltType, "PSC3");
            if (response != null)
            {
                _pscSystemAreas = response;
            }
        }
        private async Task GetPSCActions(CancellationToken token)
        {
            var response = await VMService.AnalysisInfoService.GetInspPSCAnalysisBreakdowns(FromDate, ToDate, token, UserId, FltType, "PSC2");
            if (response != null)
            {
                _pscActions = response;
            }
        }
        private async Task GetPSCGroupCodes(CancellationToken token)
        {
            var response = await VMService.AnalysisInfoService.GetInspPSCAnalysisBreakdowns(FromDate, ToDate, token, UserId, FltType,"PSC1");
            if (response != null)
            {
                _pscGroupCodes = response;
            }
        }
        private async Task GetPSCGroupCodesBreakdowns(CancellationToken token)
        {
            var response = await VMService.AnalysisInfoService.GetInspPSCAnalysisBreakdowns(FromDate, ToDate, token, UserId, FltType,"PSC1B");
            if (response != null)
            {
                _pscGroupCodebBreakdowns = response;
            }
        }
        private async Task GetPSCAnalysisCauses(CancellationToken token)
        {
            var response = await VMService.AnalysisInfoService.GetInspPSCAnalysisCauses(FromDate, ToDate, token, UserId, FltType);
            if (response != null)
            {
                _pscCausations = response;
            }
        }
        /// <summary>
        /// Supplies the list that matches each data source name the dashboard asks for. Nothing is
        /// supplied when PscReports is null or empty, not even for the breakdown sources, and
        /// unknown names leave e.Data unchanged.
        /// </summary>
        public async void DDataLoading(DataLoadingEventArgs e)
        {
            if (PscReports != null && PscReports.Count > 0)
            {
                if (e.DataSourceName == "PSCRpts" && PscReports != null)
                {
                    // Only this source gets the checkbox-filtered list; the breakdown and
                    // causation lists below are handed out exactly as fetched.
                    e.Data = PscReports;
                }
                else if (e.DataSourceName == "PSCSysInfo" && PscReports != null)
                {
                    e.Data = _pscSystemAreas;
                }
                else if (e.DataSourceName == "PSCActions" && PscReports != null)
                {
                    e.Data = _pscActions;
                }
                else if (e.DataSourceName == "PSCGrpCodes" && PscReports != null)
                {
                    e.Data = _pscGroupCodes;
                }
                else if (e.DataSourceName == "PSCGrpCodesBrkDown" && PscReports != null)
                {
                    e.Data = _pscGroupCodebBreakdowns;
                }
                else if (e.DataSourceName == "PSCCausations" && PscReports != null)
                {
                    // A new list sorted by iadDevision is built on every request.
                    e.Data = _pscCausations.OrderBy(x => x.iadDevision).ToList();
                }
            }
        }
        /// <summary>
        /// Checking Outstanding unchecks Overdue and checks Outstanding, and checking Overdue does
        /// the reverse. Unchecking either one does nothing, so both can end up unchecked.
        /// Checkboxes are matched by label, and the clicked item by its label too.
        /// </summary>
        private void SelectStatusFilterAction(MenuItem menuItem, bool isChecked)
        {
            if (_Filters != null)
            {
                var menuItems = _Filters.Items.OfType<MenuItemCheckbox>().ToList();

                foreach (var item in menuItems)
                {
                    if (item.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Outstanding)
                        || item.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Overdue))
                    {
                        if (isChecked && item.Label != menuItem.Label)
                        {
                            item.UnCheck();
                        }
                        else if (isChecked)
                        {
                            item.Check();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies each checked box in turn to the full fetched list, so the filters combine: with
        /// Detained and Outstanding both checked, only rows where vstDetained and defout are both 1
        /// remain. FilterTitle is rebuilt along the way, for example " Filter Applied: Only A, Only
        /// B" for labels A and B. Returns false when nothing has been fetched yet.
        /// </summary>
        private bool FilterResults()
        {
            if (_pscAllReports != null && _Filters != null)
            {
                var results = _pscAllReports;
                FilterTitle = String.Empty;

                var menuItems = _Filters.Items.OfType<MenuItemCheckbox>().ToList();
                foreach (var item in menuItems)
                {
                    if (item.IsChecked)
                    {
                        FilterTitle = FilterTitle + (FilterTitle.Length > 0 ? ", " : " Filter Applied: ") + "Only " + item.Label;

                        if (item.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Detained))
                            results = results.Where(x => x.vstDetained == 1).ToList();
                        if (item.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Refusal))
                            results = results.Where(x => x.vstRefAcc == 1).ToList();
                        if (item.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Outstanding))
                            results = results.Where(x => x.defout == 1).ToList();
                        if (item.Label == EnumsHelper.GetKeyValue(AnalysisPSCFilters.Overdue))
                            results = results.Where(x => x.defOverDue == 1).ToList();
                    }
                }

                // The filtered list replaces what is shown only when its rows differ from those
                // shown; with no filter checked, or one that removes nothing, the full list stays
                // in use and the caller skips rebuilding the dashboard.
                if (!results.SequenceEqual(PscReports))
                {
                    _pscReports = results;
                    return true;
                }
            }
            return false;
        }
        private void RaiseFilterChange()
        {
            // Only a changed result rebuilds the dashboard. Nothing is fetched, so the date range
            // and vessel scope stay the same.
            if (FilterResults())
            {
                CleanupDashboard();
                LoadDashBoard();
            }
        }
        public override void Cleanup()
        {
            // The fetched lists are dropped and the dashboard disposed before the base cleanup
            // runs.
            _pscAllReports = null;
            _pscReports = null;
            _pscActions = null;
            _pscSystemAreas = null;
            _pscGroupCodes = null;
            _pscGroupCodebBreakdowns = null;
            CleanupDashboard();
            base.Cleanup();
        }

        public void CleanupDashboard()
        {
            // Works when no dashboard exists. Setting the property to null after Dispose goes
            // through Set, so anything bound to DshBoardPSC sees that it is gone.
            if (DshBoardPSC != null) DshBoardPSC.Dispose();
            DshBoardPSC = null;
        }
        #endregion
    }
}

/*
 * Loads fleet visitation figures for cargo vessels over a date range and one of three vessel
 * filters, then shows them in a DevExpress dashboard. The constructor builds a drop-down of filter
 * items whose commands set the title and filter and then call RefreshDashboard, which disposes the
 * current dashboard and runs Refresh. Refresh first fetches rows for the current user into
 * _dataForReport, then builds a new dashboard from its XML layout whose DataLoading handler hands
 * back those cached rows. Changing FromDate or ToDate also triggers a full rebuild, and Cleanup
 * releases the menu, data and dashboard when the page closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.DashboardCommon;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.Dashboard;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    /// <summary>
    /// Starting point to view Fleet Visitation Summary By Vessel information
    /// </summary>
    [POCOViewModel]
    public class InsFleetVisitationSummaryForCargoVesselViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Prefix that the Title setter joins to every value assigned to it.
        /// </summary>
        private const string _pageTitle = "Fleet Visitation Summary For Cargo Vessel: ";
        private DsbInspFleetVisitSummaryCargoVessel _dsbFleetVisitSummaryCargoVessel;
        /// <summary>
        /// Rows from the latest GetData call, replaced on every load and read by both data-loading
        /// handlers, so the dashboard always shows what the most recent query returned.
        /// </summary>
        private List<InsFleetVisitationSummaryForCargoVessel> _dataForReport;
        /// <summary>
        /// Raw range bounds; the public getters trim them to whole days before they reach the
        /// query.
        /// </summary>
        private DateTime _fromDate;
        private DateTime _toDate;
        private MenuItemGroup _fleetFilter;
        /// <summary>
        /// Selected vessel filter; it must be set before a reload starts because GetData sends its
        /// key to the service.
        /// </summary>
        private AnalysisFltTypes _filterSelected;
        private string _noDataLabel;
        private bool _showDashboard;
        private String _title;

        //ICommand
        private RelayCommand _refreshCommand;
        /// <summary>
        /// Filter commands, created lazily by their properties and bound to the drop-down items in
        /// the constructor.
        /// </summary>
        private RelayCommand _refreshMyResponsibilityVesselCommand;
        private RelayCommand _refreshMyFavoriteCommand;
        private RelayCommand _refreshMyOfficeCommand;


        public static InsFleetVisitationSummaryForCargoVesselViewModel Create()
        {
            // ViewModelSource.Create returns an instance of the runtime-generated POCO subclass
            // rather than the plain class.
            return ViewModelSource.Create(() => new InsFleetVisitationSummaryForCargoVesselViewModel());
        }

        public InsFleetVisitationSummaryForCargoVesselViewModel() : 
            base("Fleet Visitation Summary For Cargo Vessel", 
                "Inspection Manager", 
                new ResourceIcon("CommonGeometry"))
        {
            // The default range covers the last twelve months.
            _fromDate = DateTime.Now.AddMonths(-12);
            // Formatting today's date with a fixed 23:59:59 time and parsing it back yields the
            // last second of today as the upper bound.
            _toDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));

            var subGroupItemsFilter = new MenuItem();
            List<MenuItem> subMItemsFilter = new List<MenuItem>();
            // Each item's key is the enum name and its shown text is the enum description; its
            // command sets the title and filter and reloads.
            subMItemsFilter.Add(new MenuItem(VesselCategories.Responsibilities.ToString(),
                EnumsHelper.GetDescription(VesselCategories.Responsibilities)
                , null
                , RefreshMyResponsibilityVesselCommand
                ));
            subMItemsFilter.Add(new MenuItem(VesselCategories.Favourites.ToString(),
                EnumsHelper.GetDescription(VesselCategories.Favourites)
                , null
                , RefreshMyFavoriteCommand
                ));
            subMItemsFilter.Add(new MenuItem(VesselCategories.Offices.ToString(),
                EnumsHelper.GetDescription(VesselCategories.Offices)
                , null
                , RefreshMyOfficeCommand
                ));

            FleetFilter = new MenuItemGroup("Fleet");
            FleetFilter.Items.Add(new MenuItemDropDownButton("Vessel Filter", "OfficesGeometry", subMItemsFilter.ToArray()) { DisplaySize = DisplaySize.HighlightText });


            // Loads the responsibilities view first and falls back to the office filter only when
            // that load returns no data.
            LoadMyResponsibilityOrOfficeVessel();
        }

        /// <summary>
        /// Supplies the cached rows only when there are any; otherwise e.Data is left as the
        /// dashboard gave it.
        /// </summary>
        public async void DDataLoading(DataLoadingEventArgs e)
        {
            if (_dataForReport != null && _dataForReport.Count > 0)
            {
                e.Data = _dataForReport;
            }
        }


        public DsbInspFleetVisitSummaryCargoVessel DsbFleetVisitSummaryCargoVessel
        {
            get
            {
                return _dsbFleetVisitSummaryCargoVessel;
            }
            set
            {
                Set(() => DsbFleetVisitSummaryCargoVessel, ref _dsbFleetVisitSummaryCargoVessel, value);
            }
        }

        public DateTime FromDate
        {
            get
            {
                // Drops the time part, so a stored value at 14:30 reads back as midnight of the
                // same day; GetData sends this value.
                return _fromDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
            }
            set
            {
                _fromDate = value;
                // Parameter 0 holds the start date and is written only when a dashboard exists
                // with at least two parameters.
                if (DsbFleetVisitSummaryCargoVessel != null && DsbFleetVisitSummaryCargoVessel.Parameters.Count > 1)
                {
                    DsbFleetVisitSummaryCargoVessel.Parameters[0].Value = value;
                }

                // The rebuild disposes this dashboard and GetData re-reads FromDate, so the new
                // start date reaches the query.
                RefreshDashboard();
            }
        }

        public DateTime ToDate
        {
            get
            {
                // Moves to the end of the day, so a stored value at 10:15 reads back as 23:59:59
                // of that day and the whole last day is included.
                return _toDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            }
            set
            {
                _toDate = value;
                if (DsbFleetVisitSummaryCargoVessel != null && DsbFleetVisitSummaryCargoVessel.Parameters.Count > 1)
                {
                    // Parameter 1 holds the end date, under the same two-parameter check as
                    // FromDate.
                    DsbFleetVisitSummaryCargoVessel.Parameters[1].Value = value;
                }

                RefreshDashboard();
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

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // The prefix is added on set, so assigning "Offices" stores "Fleet Visitation
                // Summary For Cargo Vessel: Offices"; assigning the getter's value back would add
                // the prefix twice.
                Set(() => Title, ref _title, _pageTitle + value);
            }
        }

        public RelayCommand RefreshCommand
        {
            // Created on first read and cached, so every binding gets the same command instance.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDashboard)); }
        }
        public RelayCommand RefreshMyResponsibilityVesselCommand
        {
            get { return _refreshMyResponsibilityVesselCommand ?? (_refreshMyResponsibilityVesselCommand = new RelayCommand(RefreshDashboardMyResponsibilityVessel)); }
        }

        public RelayCommand RefreshMyFavoriteCommand
        {
            get { return _refreshMyFavoriteCommand ?? (_refreshMyFavoriteCommand = new RelayCommand(RefreshDashboardMyFavoriteVessel)); }
        }

        public RelayCommand RefreshMyOfficeCommand
        {
            get { return _refreshMyOfficeCommand ?? (_refreshMyOfficeCommand = new RelayCommand(RefreshDashboardMyOfficeVessel)); }
        }

        #region Private Methods
        private void RefreshDashboard()
        {
            // The old dashboard is disposed first; Refresh is not awaited, so the caller returns
            // while the load is still running.
            CleanupDashboard();
            Refresh();
        }

        private async Task Refresh()
        {
            // The dashboard stays hidden until this load has settled whether there is data to
            // show.
            ShowDashboard = false;
            // Busy state added here is removed in the finally block whatever the outcome.
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                var user = await VMService.UserSessionData.GetCurrentUser();
                var userId = user.UserId;

                // Data must arrive before the dashboard is built, because its DataLoading handler
                // reads _dataForReport when the dashboard asks for rows.
                var loadTasks = new[] { GetData(userId: userId, token: cancelToken) };
                await Task.WhenAll(loadTasks);

                DsbFleetVisitSummaryCargoVessel = new DsbInspFleetVisitSummaryCargoVessel();
                DsbFleetVisitSummaryCargoVessel.LoadFromXml(@".\Dashboards\DsbInspFleetVisitSummaryCargoVessel.xml");
                // The dashboard is built fresh on every refresh and loads its layout from a path
                // relative to the working directory.
                DsbFleetVisitSummaryCargoVessel.EnableAutomaticUpdates = false;

                DsbFleetVisitSummaryCargoVessel.DataLoading += DsbFleetVisitSummaryCargoVessel_DataLoading;

                // A null or empty result shows the label and keeps the dashboard hidden.
                if (_dataForReport != null && _dataForReport.Count > 0)
                {
                    NoDataLabel = string.Empty;
                    ShowDashboard = true;
                }
                else
                {
                    NoDataLabel = "(No Data Returned)";
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // On cancellation the dashboard stays hidden and the label is left unchanged;
                // dirty and busy state are cleared on every path.
                RemoveIsDirty();
                RemoveIsBusy();
            }
        }

        private void DsbFleetVisitSummaryCargoVessel_DataLoading(object sender, DashboardDataLoadingEventArgs e)
        {
            if (_dataForReport != null && _dataForReport.Count > 0)
            {
                e.Data = _dataForReport;
            }
        }

        private async Task GetData( string userId, CancellationToken token)
        {
            // Sends the day-normalized FromDate and ToDate, the user id and the key of the current
            // filter.
            var data = await VMService.DataService.AnalysisService.GetFleetVisitationCargoVesselData(token
                , FromDate
                , ToDate
                , userId
                , _filterSelected.GetKeyValue());

            // Overwrites even with null, discarding the rows from any earlier load.
            _dataForReport = data;
        }
        private void RefreshDashboardMyResponsibilityVessel()
        {
            // Title and filter are set before the reload because GetData reads the filter when it
            // runs.
            Title = "My Responsibilities";
            _filterSelected = AnalysisFltTypes.AnalysisByMyResponsibilityVessel;
            RefreshDashboard();
        }

        private void RefreshDashboardMyFavoriteVessel()
        {
            Title = "Favourites";
            _filterSelected = AnalysisFltTypes.AnalysisByMyFavoriteVessel;
            RefreshDashboard();
        }

        private void RefreshDashboardMyOfficeVessel()
        {
            Title = "Offices";
            _filterSelected = AnalysisFltTypes.AnalysisByMyOfficeVessel;
            RefreshDashboard();
        }

        private async Task LoadMyResponsibilityOrOfficeVessel()
        {
            // Starts with the responsibilities filter, the same settings
            // RefreshDashboardMyResponsibilityVessel uses.
            Title = "My Responsibilities";
            _filterSelected = AnalysisFltTypes.AnalysisByMyResponsibilityVessel;
            CleanupDashboard();
            // Unlike RefreshDashboard this awaits Refresh, so the check below sees this load's
            // result.
            await Refresh();

            // Falls back to the office filter only when the result is null; the filter comparison
            // skips the fallback if another filter was picked while the load ran.
            if (_dataForReport == null && _filterSelected == AnalysisFltTypes.AnalysisByMyResponsibilityVessel)
            {
                RefreshDashboardMyOfficeVessel();
            }
        }
        #endregion Private Methods
        /// <summary>
        /// Do what you need to do at page closed.
        /// </summary>
        public override void Cleanup()
        {
            //some codes set to null

            _dataForReport = null;

            // The menu group is cleaned up and dropped so its items are released with the page.
            if (_fleetFilter != null)
            {
                _fleetFilter.Cleanup();
                _fleetFilter = null;
            }
            // The dashboard is disposed before the base cleanup runs.
            CleanupDashboard();
            base.Cleanup();
        }

        private void CleanupDashboard()
        {
            // Dispose runs only when a dashboard exists; the property is then cleared through its
            // setter either way.
            if (DsbFleetVisitSummaryCargoVessel != null)
            {
                DsbFleetVisitSummaryCargoVessel.Dispose();
            }

            DsbFleetVisitSummaryCargoVessel = null;

        }

    }
}

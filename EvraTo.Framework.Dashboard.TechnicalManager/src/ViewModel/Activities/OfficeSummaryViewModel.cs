/*
 * Feeds the office summary tile. It fetches per-fleet office matrix rows from the technical
 * manager dashboard service and numbers them from 1. From those rows it derives red, yellow and
 * green trend counts and the largest affected-KPI count. Refresh(object) reloads through GetData,
 * while RefreshData takes rows that were already fetched and then loads the last refreshed date,
 * shown as the last day of the previous month. Both loads wrap their service calls in AddIsBusy
 * and RemoveIsBusy and swallow cancellation. A details toggle and a link that opens an instruction
 * URL in a new browser window are exposed as lazily created commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
using System.Windows.Forms;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Activities
{
    public class OfficeSummaryViewModel : BaseTileViewModel
    {
        /// <summary>
        /// These hold the counts of rows whose Trend is 1, 0 and -1, exposed as red, yellow and
        /// green respectively.
        /// </summary>
        private int _yellowTrendCound = 0;
        private int _greenTrendcount = 0;
        private int _redTrendCount = 0;
        private int _maxNumKpiGraphValue = 0;
        private RelayCommand _toggleDetailsCommand;
        private RelayCommand _navigateToUrlLinkCommand;
        private List<OfficeMatrixFleet> _officeSummaryList;
        private OfficeMatrixFleet _selectedItem;
        private bool _showSummary;

        private string _lastRefreshedDate;

        /// <summary>
        /// Supplied by the owner at construction, wrapped by ToggleDetailsCommand, and dropped in
        /// Cleanup.
        /// </summary>
        private Action _toggleDetails;

        public int YellowTrendCount
        {
            get { return _yellowTrendCound; }
            set { Set(() => YellowTrendCount, ref _yellowTrendCound, value); }
        }
        public int GreenTrendCount
        {
            get { return _greenTrendcount; }
            set { Set(() => GreenTrendCount, ref _greenTrendcount, value); }
        }
        public int RedTrendCount
        {
            get { return _redTrendCount; }
            set { Set(() => RedTrendCount, ref _redTrendCount, value); }
        }
        public int MaxNumKpiGraphValue
        {
            get { return _maxNumKpiGraphValue; }
            set { Set(() => MaxNumKpiGraphValue, ref _maxNumKpiGraphValue, value); }
        }
        public RelayCommand ToggleDetailsCommand
        {
            // Built on first access and then cached, so it captures whatever _toggleDetails holds
            // at that moment.
            get { return _toggleDetailsCommand = _toggleDetailsCommand ?? new RelayCommand(_toggleDetails); }
        }
        public RelayCommand NavigateToUrlLinkCommand
        {
            get { return _navigateToUrlLinkCommand = _navigateToUrlLinkCommand ?? new RelayCommand(NavigateToUrlLink); }
        }
        public List<OfficeMatrixFleet> OfficeSummaryList
        {
            get { return _officeSummaryList; }
            set { Set(() => OfficeSummaryList, ref _officeSummaryList, value); }
        }
        public OfficeMatrixFleet SelectedItem
        {
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); }   
        }
        public bool ShowSumary
        {
            get { return _showSummary; }
            set { Set(() => ShowSumary, ref _showSummary, value); }
        }
        public string LastRefreshedDate
        {
            get { return _lastRefreshedDate; }
            set { Set(() => LastRefreshedDate, ref _lastRefreshedDate, value); }
        }
        public OfficeSummaryViewModel(Action toggleDetails)
        {
            _toggleDetails = toggleDetails;
        }
        /// <summary>
        /// Because this is async void, the caller does not wait for it, and base.Refresh runs only
        /// after GetData completes.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            await GetData();
            base.Refresh(parameter);
        }
        private async Task GetData()
        {
            AddIsBusy();
            try
            {
                #region API
                // If the request is cancelled, the assignment never happens and the previous list
                // stays in place.
                OfficeSummaryList = await VMService.DataService.TechnicalManagerDashboardService.GetOfficeSummaryData(GetCurrentCancellationToken());

                if (OfficeSummaryList != null)
                {
                    // Max over nullable values skips nulls and returns null when all values are
                    // null or the list is empty; that null becomes 0 here. For example, 3, null
                    // and 7 give 7.
                    MaxNumKpiGraphValue = OfficeSummaryList.Max(x => x.NumAffectedKpi).GetValueOrDefault();
                    // Rows whose Trend is not 1, 0 or -1 are counted in none of the three totals.
                    RedTrendCount = OfficeSummaryList.Count(x => x.Trend == 1);
                    YellowTrendCount = OfficeSummaryList.Count(x => x.Trend == 0);
                    GreenTrendCount = OfficeSummaryList.Count(x => x.Trend == -1);

                    for (int i = 0; i < OfficeSummaryList.Count; i++)
                    {
                        // Ids are reassigned on every load as 1-based positions, so three rows get
                        // 1, 2 and 3.
                        OfficeSummaryList[i].Id = i + 1;
                    }
                }
                #endregion
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        public async Task RefreshData(List<OfficeMatrixFleet> OfficeDataList)
        {
            // A null or empty list leaves the previous rows and counts in place, but the date is
            // still fetched.
            if (OfficeDataList != null && OfficeDataList.Any())
            {
                OfficeSummaryList = OfficeDataList;

                if (OfficeSummaryList != null)
                {
                    MaxNumKpiGraphValue = OfficeSummaryList.Max(x => x.NumAffectedKpi).GetValueOrDefault();
                    RedTrendCount = OfficeSummaryList.Count(x => x.Trend == 1);
                    YellowTrendCount = OfficeSummaryList.Count(x => x.Trend == 0);
                    GreenTrendCount = OfficeSummaryList.Count(x => x.Trend == -1);

                    for (int i = 0; i < OfficeSummaryList.Count; i++)
                    {
                        OfficeSummaryList[i].Id = i + 1;
                    }
                }
            }

            AddIsBusy();
            try
            {
                var lastRefreshedDate = await VMService.DataService.TechnicalManagerDashboardService.GetLastRefreshedDate(GetCurrentCancellationToken());

                if (lastRefreshedDate.HasValue)
                {
                    // Moving back one month and then taking that month's last day gives the end of
                    // the previous month. Any day in March gives the 28th or 29th of February, and
                    // a January date gives 31 December of the year before.
                    var date = lastRefreshedDate.Value.AddMonths(-1);
                    // The format gives a two-digit day, the full month name from the current
                    // culture, and a four-digit year.
                    LastRefreshedDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("dd MMMM yyyy");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void NavigateToUrlLink()
        {
            // Nothing happens if the settings are missing or the URL is blank.
            if (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.VNetFleetPerformanceInstructionUrl))
            {
                var yourUrlString = Convert.ToString(VMService.ModuleService.GlobalSettings.VNetFleetPerformanceInstructionUrl);
                WebBrowser webBrowser = new WebBrowser();
                // The second argument asks for a new window, so the page opens outside this
                // WebBrowser, which is never added to any form.
                webBrowser.Navigate(yourUrlString, true);
           }
        }

        public override void Cleanup()
        {
            if (_officeSummaryList != null)
            {
                // This empties the list object itself, which may be the same instance a caller
                // passed to RefreshData.
                _officeSummaryList.Clear();
                _officeSummaryList = null;
            }
            _toggleDetails = null;
            _toggleDetailsCommand = null;
            _selectedItem = null;
            _navigateToUrlLinkCommand = null;

            base.Cleanup();
        } 
    }
}

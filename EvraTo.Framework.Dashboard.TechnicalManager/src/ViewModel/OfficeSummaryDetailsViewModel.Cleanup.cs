/*
 * Part of the office summary view model covering trend tooltip text, the displayed last-refresh
 * date, opening a configured instruction link, and teardown. GetLastRefreshedDate wraps its
 * service call in AddIsBusy and RemoveIsBusy and passes the shared cancellation token, so the busy
 * indicator is released even when the call is cancelled or fails. Cleanup empties and drops the
 * child collections, selections and cached command fields, then hands over to the base class last.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public partial class OfficeSummaryDetailsViewModel : BaseTileViewModel
    {
        #region Trend Related Methods
        /// <summary>
        /// Builds text such as "Fleet Score Trend = 3.46" from "Score" and 3.456. A null value is
        /// treated as 0, and Math.Round uses banker's rounding, so 2.345 becomes 2.34. Passing
        /// isUsePrefix as false drops the "Fleet " prefix.
        /// </summary>
        private string GetCombinedTrendToolTip(string Text, decimal? value, bool isUsePrefix = true)
        {
            value = Math.Round(value.GetValueOrDefault(), 2);
            var fleetprefix = "Fleet ";
            return (isUsePrefix ? fleetprefix : "") + Text + " Trend = " + value;
        }
        #endregion Trend Related Methods

        #region Last Refresh Date Selection
        /// <summary>
        /// Only OperationCanceledException is swallowed; other failures propagate after the busy
        /// counter is released. On cancellation the value stays null and LastRefreshedDate keeps
        /// its previous text.
        /// </summary>
        private async Task GetLastRefreshedDate()
        {
            AddIsBusy();
            DateTime? lastRefreshedOn = null;
            try
            {
                lastRefreshedOn = await VMService.DataService.TechnicalManagerDashboardService.GetLastRefreshedDate(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (lastRefreshedOn.HasValue)
            {
                // The shown date is the last day of the month before the returned one. Any day in
                // March yields the last day of February of the same year (28 or 29), and January
                // rolls back to 31 December of the previous year. The result is formatted as day,
                // full month name in the current culture, and four-digit year.
                DateTime dt = lastRefreshedOn.Value.AddMonths(-1);
                LastRefreshedDate = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month)).ToString("dd MMMM yyyy");
            }
        }
        #endregion
        #region Navigation
        private void NavigateToUrlLink()
        {
            // Nothing happens when global settings are missing or the URL is blank. Otherwise
            // Navigate with true loads the URL in a new browser window rather than inside the
            // control.
            if (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.VNetFleetPerformanceInstructionUrl))
            {
                var Url = Convert.ToString(VMService.ModuleService.GlobalSettings.VNetFleetPerformanceInstructionUrl);
                WebBrowser webBrowser = new WebBrowser();
                webBrowser.Navigate(Url, true);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans the items but keeps the list instance, whereas Cleanup also clears the list and
        /// drops it.
        /// </summary>
        private void CleanOfficeDetailsList()
        {
            if (OfficeDetailsList != null)
            {
                OfficeDetailsList.CleanupItems();
            }
        }

        public override void Cleanup()
        {
            if (OfficeChildItems != null)
            {
                OfficeChildItems.Clear();
                OfficeChildItems = null;
            }
            if (FleetChildItems != null)
            {
                FleetChildItems.Clear();
                FleetChildItems = null;
            }

            // The list's own Cleanup runs while its items are still present, before Clear empties
            // it and the field is released.
            if (OfficeDetailsList != null)
            {
                OfficeDetailsList.Cleanup();
                OfficeDetailsList.Clear();
                OfficeDetailsList = null;
            }
            if (_OfficeSummaryFooterCellToolTip != null)
            {
                _OfficeSummaryFooterCellToolTip = null;
            }
            SelectedItem = null;
            SelectedFleet = null;
            SelectedVessel = null;

            _FetchChildrenCommand = null;
            _toggleDetailsCommand = null;

            _navigateCriticalPMSCommand = null;
            _navigateOffhireDaysCommand = null;
            _navigateRightShipCommand = null;
            _navigateSeriousIncidentCommand = null;
            _navigateOilMajorVettingCommand = null;
            _navigateOpexCommand = null;
            _navigateLostTimeInjuryCommand = null;
            _navigateOpexCommand = null;
            _navigateOverdueInspectionsCommand = null;

            _expandCollapseCommand = null;
            _expandCollapseFleetLevelCommand = null;
            _navigateToUrlLinkCommand = null;
            // Base cleanup runs last, after this class has released its own collections,
            // selections and commands.
            base.Cleanup();
        }
        #endregion Cleanup
    }
}

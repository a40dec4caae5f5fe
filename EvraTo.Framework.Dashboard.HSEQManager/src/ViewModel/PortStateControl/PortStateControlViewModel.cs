/*
 * Loads port state control rows for the selected fleet or vessel into a dashboard tile and works
 * out the chart's Y-axis range from them. Refresh decides whether a reload is needed, either
 * because the identifier changed or because the refresh is automatic. GetPSC then fetches the rows
 * through the data service, keeps the tile busy for the duration of the call, and sets YAxis1Max
 * and YAxisIntervalx from the largest values. The navigation command checks a security permission
 * each time it runs and either navigates or shows an alert. Cleanup empties the list and drops the
 * cached command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.PortStateControl
{
    public class PortStateControlViewModel : TileViewModel
    {
        /// <summary>
        /// Identifier of the last load, shared by Refresh and GetPSC: Refresh compares against it
        /// to skip repeat loads, and GetPSC passes it to the data service.
        /// </summary>
        private string _selectedVesselId;
        private List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.PortStateControl> _portStateControlDetail;
        private int _yAxis1Max;
        private int _yAxisInterval;
        /// <summary>
        /// Created lazily by the NavigateShipsureBI getter and reset to null in Cleanup, so a later
        /// access builds a new command.
        /// </summary>
        private RelayCommand _navigateShipsureBI;

        public List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.PortStateControl> PortStateControlDetail
        {
            get { return _portStateControlDetail; }
            set
            {
                Set(ref _portStateControlDetail, value);
            }
        }
        public int YAxis1Max
        {
            get
            {
                return _yAxis1Max;
            }
            set
            {
                Set(() => YAxis1Max, ref _yAxis1Max, value);
            }
        }
        /// <summary>
        /// Tick spacing for the Y axis, always set together with YAxis1Max in GetPSC: 5 when the
        /// axis maximum is above 15, otherwise 1.
        /// </summary>
        public int YAxisIntervalx
        {
            get
            {
                return _yAxisInterval;
            }
            set
            {
                Set(() => YAxisIntervalx, ref _yAxisInterval, value);
            }
        }
        public RelayCommand NavigateShipsureBI
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return _navigateShipsureBI ?? (_navigateShipsureBI = new RelayCommand(NavigateToShipsureBI));
            }
        }

        public PortStateControlViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "PortStateContolView", true)
        {

        }

        /// <summary>
        /// If the service call throws, the exception is swallowed and PortStateControlDetail keeps
        /// its previous list, which the axis calculation below then reads.
        /// </summary>
        private async Task GetPSC()
        {
            AddIsBusy();
            try
            {
                this.PortStateControlDetail = await VMService.DataService.HSEQManagerDashboardService.GetPortStateControl(_selectedVesselId, GetCurrentCancellationToken());

            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs in finally so the busy marker is removed whether the fetch succeeds, throws
                // or is cancelled.
                RemoveIsBusy();
            }
            // Axis bounds are only recalculated for a non-empty result; on a null or empty list
            // the previous YAxis1Max and interval stay.
            if (PortStateControlDetail != null && PortStateControlDetail.Any())
            {
                // If every row has a null ThreeMonthRollingAverage, Max over nullable values
                // returns null, which is read as 0. YearToDate behaves the same way.
                var HighestThreeMonthRollingAverage = Convert.ToDecimal((PortStateControlDetail.Select(x => x.ThreeMonthRollingAverage).Max()).GetValueOrDefault());

                var HighestYTD = Convert.ToDecimal((PortStateControlDetail.Select(x => x.YearToDate).Max()).GetValueOrDefault());

                var yAxis1Max = HighestThreeMonthRollingAverage > HighestYTD ? HighestThreeMonthRollingAverage : HighestYTD;

                // Example: highest rolling average 7.6 and year-to-date 5.2 give 7.6,
                // Convert.ToInt32 rounds it to 8, plus 3 is 11, so the interval is 1; a highest
                // value of 14.4 gives 14 + 3 = 17, so the interval is 5.
                YAxis1Max = (Convert.ToInt32(yAxis1Max)) + 3;
                YAxisIntervalx = YAxis1Max > 15 ? 5 : 1;
            }
        }

        private void NavigateToShipsureBI()
        {
            // The permission is read on every invocation, so a change in access takes effect on
            // the next click.
            bool access = VMService.ModuleService.GetSecurityKey("HSEQManagerDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791").Permission;
            if (access)
                VMService.ModuleNavigationService.DundasBINavigation.NavigaetShipsureBISelectedItem(NavigationContext, "Port State Control");
            else
            {
                VMService.DialogService.Alert("You do not have access to Shipsure BI. Please contact the administrator. ");
            }
        }

        public override async void Refresh(DashboardContentParameters parameter)
        {

            if (parameter != null)
            {
                // Other parameter types skip loading and go straight to base.Refresh.
                if (parameter.ParameterType == QueryParameterType.Fleet || parameter.ParameterType == QueryParameterType.Vessel || parameter.ParameterType == QueryParameterType.Dashboard)
                {

                    // Fleet parameters carry their id in FltId; vessel and dashboard parameters
                    // use SelectedIdenetifier.
                    string fleetId = parameter.ParameterType == QueryParameterType.Fleet ? parameter.FltId : parameter.SelectedIdenetifier;
                    // Loads when the id is non-blank and differs from the last one, or whenever
                    // IsAutoRefresh is set, even if the id is blank or unchanged; e.g. selecting
                    // the same vessel twice without auto refresh skips the second load.
                    if (!(string.IsNullOrWhiteSpace(fleetId) || fleetId.Equals(_selectedVesselId)) || parameter.IsAutoRefresh)
                    {
                        _selectedVesselId = fleetId;

                        // Awaited, so base.Refresh runs only after the load and axis calculation
                        // have finished.
                        await GetPSC();
                    }
                }
            }
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // The list is emptied before the reference is dropped, so anything still holding the
            // same list instance sees it cleared.
            if (PortStateControlDetail != null)
            {
                PortStateControlDetail.Clear();
                PortStateControlDetail = null;
            }
            _navigateShipsureBI = null;

            base.Cleanup();
        }
    }
}

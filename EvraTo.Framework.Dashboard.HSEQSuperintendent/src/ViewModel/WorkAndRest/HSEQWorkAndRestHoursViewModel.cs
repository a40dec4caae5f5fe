/*
 * Feeds a work-and-rest violations chart with data and with axis ranges sized to that data.
 * Refresh takes the fleet id or the selected vessel id, depending on the query type, and when that
 * id changed or the refresh is automatic, GetGraphInfo fetches the violations. From them it
 * derives two y-axis maximums and intervals, one for hours worked and one for violation
 * percentage. Clicking an axis item sends a details view model through the messenger, carrying the
 * clicked month.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.WorkAndRest
{
    public class HSEQWorkAndRestHoursViewModel : TileViewModel
    {
        #region Properties
        /// <summary>
        /// Id last used to load, holding either a fleet id or a vessel id as Refresh chose; it is
        /// compared so that an unchanged selection is not reloaded.
        /// </summary>
        private string _selectedVesselId;
        private List<WorkAndRestViolation> _result;
        public List<WorkAndRestViolation> Result
        {
            get => _result;
            set => Set(ref _result, value);
        }

        /// <summary>
        /// Axis limits bound to the chart; each interval is a tenth of its maximum, giving ten
        /// steps, and when there is no data they fall back to 1 and 0.1.
        /// </summary>
        private int _yAxis1Max;
        public int YAxis1Max
        {
            get => _yAxis1Max;
            set => Set(() => YAxis1Max, ref _yAxis1Max, value);
        }

        private double _yAxis1Interval;
        public double YAxis1Interval
        {
            get => _yAxis1Interval;
            set => Set(() => YAxis1Interval, ref _yAxis1Interval, value);
        }

        private int _yAxis2Max;
        public int YAxis2Max
        {
            get => _yAxis2Max;
            set => Set(() => YAxis2Max, ref _yAxis2Max, value);
        }

        private double _yAxis2Interval;
        public double YAxis2Interval
        {
            get => _yAxis2Interval;
            set => Set(() => YAxis2Interval, ref _yAxis2Interval, value);
        }

        private RelayCommand<object> _navigateToWorkAndRestDetails;
        /// <summary>
        /// Created on first use; CanExecute keeps the command disabled for axis items that carry no
        /// data item.
        /// </summary>
        public RelayCommand<object> NavigateToWorkAndRestDetails => _navigateToWorkAndRestDetails
            ?? (_navigateToWorkAndRestDetails = new RelayCommand<object>(ExecuteNavigateToWorkAndRestDetails, CanExecuteNavigateToWorkAndRestDetails));
        #endregion

        #region Constructors
        public HSEQWorkAndRestHoursViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, "HSEQDrillsAndCampaignActivitiesView", true)
        { }
        #endregion

        #region Events
        public override async void Refresh(DashboardContentParameters parameter)
        {
            // Only the Fleet and Single query types update the chart; other types go straight to
            // base.Refresh.
            if (parameter != null && parameter.IsAlwaysRefresh && (parameter.ParameterType == QueryParameterType.Fleet || parameter.ParameterType == QueryParameterType.Single))
            {
                string fleetId = parameter.ParameterType == QueryParameterType.Fleet ? parameter.FltId : parameter.SelectedFilterId;

                // Reloads when the id is non-blank and new, or on any auto refresh; an auto
                // refresh with a blank id lands in the reset branch below.
                if (!(string.IsNullOrWhiteSpace(fleetId) || fleetId.Equals(_selectedVesselId)) || parameter.IsAutoRefresh)
                {
                    _selectedVesselId = fleetId;
                    if (string.IsNullOrWhiteSpace(_selectedVesselId))
                    {
                        // No selection gives a placeholder range of 0 to 1 in steps of 0.1 on both
                        // axes.
                        YAxis1Max = YAxis2Max = 1;
                        YAxis1Interval = YAxis2Interval = Convert.ToDouble(1) / 10d;
                    }
                    else
                    {
                        await GetGraphInfo();
                    }
                }
            }
            // Runs after the awaited load, so the base refresh comes after the chart values are
            // set.
            base.Refresh(parameter);
        }
        #endregion

        #region Private/ProtectedMethods
        private async Task GetGraphInfo()
        {
            AddIsBusy();
            try
            {
                // Same placeholder reset as in Refresh, applied when the id is blank.
                if (string.IsNullOrWhiteSpace(_selectedVesselId))
                {
                    double interval = Convert.ToDouble(1) / 10;
                    YAxis2Max = YAxis1Max = 1;
                    YAxis2Interval = YAxis1Interval = interval;
                    return;
                }

                // Result is replaced with the service's list, which the chart binds to.
                Result = await VMService.DataService.HSEQManagerDashboardService.GetWorkAndRestVoilations(_selectedVesselId, GetCurrentCancellationToken());

                if (Result != null && Result.Any())
                {
                    decimal HighestWorkRestHour = Convert.ToDecimal(Result.Select(x => x.HoursWorked).Max());
                    decimal MaxVoilationPercentage = Convert.ToDecimal(Result.Select(x => x.BadHoursPercentage).Max());
                    // Adds 10% headroom and rounds up to a whole ten. For example, 57 hours gives
                    // 62.7, then 6.27, which rounds up to 7 and gives a max of 70, so the max never
                    // falls below the highest bar. A zero result is held at 1 to keep the range from
                    // being zero.
                    YAxis1Max = Convert.ToInt32((Math.Ceiling(Convert.ToDouble(HighestWorkRestHour) * 1.10 / 10) * 10));
                    if (YAxis1Max == 0)
                    {
                        YAxis1Max = 1;
                    }
                    YAxis1Interval = Convert.ToDouble(YAxis1Max) / 10;
                    // The percentage axis gets 50% headroom, rounded to nearest with halves away
                    // from zero: 12.3 gives 18.45, so 18 with interval 1.8, and 5 gives 7.5, so 8.
                    // Anything under one third rounds to 0 and is held at 1 with a 0.1 step.
                    YAxis2Max = Convert.ToInt32((Math.Round(Convert.ToDouble(MaxVoilationPercentage) * 1.5, MidpointRounding.AwayFromZero)));
                    if (YAxis2Max == 0)
                    {
                        YAxis2Max = 1;
                        YAxis2Interval = Convert.ToDouble(1) / 10;
                    }
                    else
                    {
                        YAxis2Interval = Convert.ToDouble(YAxis2Max) / 10;
                    }
                }
                else
                {
                    // A null or empty result resets both axes to the placeholder range.
                    double interval = Convert.ToDouble(1) / 10;
                    YAxis2Max = YAxis1Max = 1;
                    YAxis2Interval = YAxis1Interval = interval;
                }
            }
            catch (Exception ex) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Non-null input must be an AxisItemDataContext because of the direct cast; the command is
        /// enabled only when that context carries an Item.
        /// </summary>
        private bool CanExecuteNavigateToWorkAndRestDetails(object input)
        {
            if (input != null)
            {
                AxisItemDataContext contextData = (AxisItemDataContext)input;
                return contextData != null && contextData.Item != null;
            }
            return false;
        }
        private void ExecuteNavigateToWorkAndRestDetails(object input)
        {
            if (input != null)
            {
                AxisItemDataContext contextData = (AxisItemDataContext)input;
                if (contextData != null)
                {
                    // Item may be of any type; when it is not a WorkAndRestViolation, data is null
                    // and both selections below are sent as null.
                    WorkAndRestViolation data = contextData.Item as WorkAndRestViolation;

                    Messenger.Default.Send<OverviewWorkAndRestViewModel>(new OverviewWorkAndRestViewModel("TargetsContentKey", "HSEQWorkAndRestDetailsView", 0)
                    {
                        SelectedDateTime = data == null || data.DateMonth == null ? null : data.DateMonth.Value.DateTime,
                        SelectedMonth = data?.MonthLabel
                    });
                }
            }
        }
        #endregion

        #region Cleanup/Dispose
        /// <summary>
        /// Nulls the command so that it is rebuilt if accessed again, and empties the result list
        /// before dropping it.
        /// </summary>
        public override void Cleanup()
        {
            _navigateToWorkAndRestDetails = null;
            if (_result != null)
            {
                _result.Clear();
                _result = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Feeds a two-axis work-and-rest chart for one vessel, with hours worked on the first axis and the
 * bad-hours percentage on the second. Refresh reacts only to vessel-type parameters and reloads
 * when the vessel changes or on auto refresh. GetGraphInfo then refills Result from the dashboard
 * service and derives each axis maximum and interval from the largest values. Running the navigate
 * command with an axis item sends a messenger message carrying that month so the details view can
 * be opened.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.Linq;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using System.Threading.Tasks;
using Model = EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using Infragistics.Controls.Charts;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using Dash = EvraTo.Framework.Dashboard.HSEQManager.Model;
using Sdcontracts.Enums.Common;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.WorkAndRestHours
{
    class WorkAndRestHoursViewModel : TileViewModel
    {
        #region Private Fields
        /// <summary>
        /// Identifier used by the last load; compared on each Refresh to skip reloading the same
        /// vessel.
        /// </summary>
        string _selectedVesselId;
        SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.WorkAndRestViolation> _result;
        /// <summary>
        /// Axis bounds start at 0 until the first refresh sets them.
        /// </summary>
        int _yAxis1Max = 0;
        double _yAxis1Interval = 0;
        int _yAxis2Max = 0;
        double _yAxis2Interval = 0;
        private RelayCommand<object> _navigateToWorkAndRestDetails;
        #endregion

        #region Constructors
        public WorkAndRestHoursViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, "VesselStatusView", true)
        {
        }
        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.WorkAndRestViolation> Result
        {
            get => _result;
            set => Set(() => Result, ref _result, value);
        }

        public int YAxis1Max
        {
            get => _yAxis1Max;
            set => Set(() => YAxis1Max, ref _yAxis1Max, value);
        }

        public double YAxis1Interval
        {
            get => _yAxis1Interval;
            set => Set(() => YAxis1Interval, ref _yAxis1Interval, value);
        }


        public int YAxis2Max
        {
            get => _yAxis2Max;
            set => Set(() => YAxis2Max, ref _yAxis2Max, value);
        }

        public double YAxis2Interval
        {
            get => _yAxis2Interval;
            set => Set(() => YAxis2Interval, ref _yAxis2Interval, value);
        }

        /// <summary>
        /// Created on first access; the can-execute check keeps it disabled until it is given an
        /// axis item with data.
        /// </summary>
        public RelayCommand<object> NavigateToWorkAndRestDetails =>
            _navigateToWorkAndRestDetails ?? (_navigateToWorkAndRestDetails = new RelayCommand<object>(ExecuteNavigateToWorkAndRestDetails, CanExecuteNavigateToWorkAndRestDetails));

        #endregion

        #region Public Methods
        public override async void Refresh(Dash.DashboardContentParameters parameter)
        {
            if (parameter != null &&
                (parameter.ParameterType == QueryParameterType.CitadelUserVessel || parameter.ParameterType == QueryParameterType.Vessel))
            {
                // CitadelUserVessel takes its identifier from FltId, and Vessel takes it from
                // SelectedIdenetifier.
                var fleetId = parameter.ParameterType == QueryParameterType.CitadelUserVessel ? parameter.FltId : parameter.SelectedIdenetifier;
                // Reloads when the identifier is non-blank and differs from the last one, or
                // whenever the refresh is automatic; a blank identifier therefore reaches the
                // branch below only on auto refresh.
                if (!(string.IsNullOrWhiteSpace(fleetId) || fleetId.Equals(_selectedVesselId)) || parameter.IsAutoRefresh)
                {
                    _selectedVesselId = fleetId;
                    if (string.IsNullOrWhiteSpace(fleetId))
                    {
                        // No vessel: the axes fall back to a maximum of 1 with an interval of 0.1,
                        // and Result keeps whatever rows it held.
                        YAxis1Max = YAxis2Max = 1;
                        YAxis1Interval = YAxis2Interval = Convert.ToDouble(1) / 10;
                    }
                    else
                    {
                        await GetGraphInfo();
                    }
                }
            }
            // The base refresh runs for every parameter, including ones this tile ignores.
            base.Refresh(parameter);
        }

        async Task GetGraphInfo()
        {
            // Result is created once and reused, so the chart stays bound to the same collection
            // across loads.
            if (Result == null)
            {
                Result = new SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.WorkAndRestViolation>();
            }

            Result.Reset();
            var violations = new System.Collections.Generic.List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.WorkAndRestViolation>();
            AddIsBusy();
            try
            {
                // A failed or cancelled call is swallowed, leaving the empty list and the default
                // axes below.
                violations = await VMService.DataService.HSEQManagerDashboardService.GetWorkAndRestVoilations(_selectedVesselId, GetCurrentCancellationToken());
            }
            catch (Exception)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (violations != null && violations.Any())
            {
                Result.AddRange(violations);
                var HighestWorkRestHour = Convert.ToDecimal(Result.Select(x => x.HoursWorked).Max());
                var MaxVoilationPercentage = Convert.ToDecimal(Result.Select(x => x.BadHoursPercentage).Max());
                // Adds 10% headroom and rounds up to a multiple of ten. For example, 83 hours gives
                // 83 × 1.1 = 91.3, then 9.13 rounds up to 10, so the maximum is 100 and the interval is
                // 10. A zero result is held at 1 to keep the range from being zero.
                YAxis1Max = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(HighestWorkRestHour) * (1.1) / 10) * 10);
                if (YAxis1Max == 0)
                {
                    YAxis1Max = 1;
                }
                YAxis1Interval = Convert.ToDouble(YAxis1Max) / 10;
                // The second axis adds 50% headroom and rounds half away from zero: 7% gives 10.5,
                // rounded to 11 with interval 1.1, while 0.2% gives 0.3, rounded to 0 and held at
                // 1 with interval 0.1.
                YAxis2Max = Convert.ToInt32(Math.Round(Convert.ToDouble(MaxVoilationPercentage) * (1.5), MidpointRounding.AwayFromZero));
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
                YAxis1Max = YAxis2Max = 1;
                YAxis1Interval = YAxis2Interval = Convert.ToDouble(1) / 10;
            }
        }

        bool CanExecuteNavigateToWorkAndRestDetails(object input)
        {
            if (input != null)
            {
                // A direct cast, so an input of another type throws InvalidCastException instead
                // of returning false.
                var axisItem = (AxisItemDataContext)input;
                return axisItem != null && axisItem.Item != null;
            }
            return false;
        }

        void ExecuteNavigateToWorkAndRestDetails(object input)
        {
            if (input != null)
            {
                var axisItem = (AxisItemDataContext)input;
                var violation = axisItem.Item as EvraTo.Framework.Common.Model.Dashboards.HSEQManager.WorkAndRestViolation;
                // Sends a message naming the WorkAndRestDetailsView key that
                // WorkAndRestDetailsViewModel checks for, with the chosen month's date and label;
                // if the item is not a violation both stay null.
                Messenger.Default.Send(new OverviewWorkAndRestViewModel("TargetsContentKey", "WorkAndRestDetailsView", 0)
                {
                    SelectedDateTime = violation != null && violation.DateMonth.HasValue ? violation.DateMonth.Value.DateTime : null,
                    SelectedMonth = violation?.MonthLabel
                }
                );
            }
        }

        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            // Dropping the command means the next access builds a fresh one.
            _navigateToWorkAndRestDetails = null;
            if (Result != null)
            {
                Result.Clear();
                Result = null;
            }
            base.Cleanup();
        }


        #endregion
    }
}

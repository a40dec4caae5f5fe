using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    /// <summary>
    /// One colour bucket in a health summary: how many vessels have this colour, plus the KPI and
    /// sort position derived from it.
    /// </summary>
    public class SentinelDashboardSummaryDataViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// The _total vessels
        /// </summary>
        private int _totalVessels;

        /// <summary>
        /// The _health color
        /// </summary>
        private string _healthColor;

        /// <summary>
        /// The _health color kpi
        /// </summary>
        private KPI _healthColorKPI;

        /// <summary>
        /// The _color sort order
        /// </summary>
        private int _colorSortOrder;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the total vessels.
        /// </summary>
        /// <value>
        /// The total vessels.
        /// </value>
        public int TotalVessels
        {
            get { return _totalVessels; }
            set { Set(() => TotalVessels, ref _totalVessels, value); }
        }

        /// <summary>
        /// Gets or sets the color of the health.
        /// </summary>
        /// <value>
        /// The color of the health.
        /// </value>
        public string HealthColor
        {
            get { return _healthColor; }
            set { Set(() => HealthColor, ref _healthColor, value); }
        }

        /// <summary>
        /// Gets the health color kpi.
        /// </summary>
        /// <value>
        /// The health color kpi.
        /// </value>
        public KPI HealthColorKPI
        {
            // HealthColorKPI and ColorSortOrder have no setters. They stay at their defaults until
            // SetHealthColorKPI runs, so call it after HealthColor is set.
            get { return _healthColorKPI; }
        }

        /// <summary>
        /// Gets the color sort order.
        /// </summary>
        /// <value>
        /// The color sort order.
        /// </value>
        public int ColorSortOrder
        {
            get { return _colorSortOrder; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the health color kpi.
        /// </summary>
        public void SetHealthColorKPI()
        {
            // Red maps to 1, Amber to 2 and Green to 3. A blank or unknown colour maps to 4 with
            // KPI.NONE, so an ascending sort lists red first and unknown colours last.
            if (string.IsNullOrWhiteSpace(HealthColor))
            {
                _healthColorKPI = KPI.NONE;
                _colorSortOrder = 4;
            }
            else
            {
                if (HealthColor == SentinelDashboardColor.Red.GetKeyValue())
                {
                    _colorSortOrder = 1;
                    _healthColorKPI = KPI.Red;
                }
                else if (HealthColor == SentinelDashboardColor.Amber.GetKeyValue())
                {
                    _colorSortOrder = 2;
                    _healthColorKPI = KPI.Amber;
                }
                else if (HealthColor == SentinelDashboardColor.Green.GetKeyValue())
                {
                    _colorSortOrder = 3;
                    _healthColorKPI = KPI.Green;
                }
                else
                {
                    _healthColorKPI = KPI.NONE;
                    _colorSortOrder = 4;
                }
            }

            // Only the KPI raises a notification here. A binding to ColorSortOrder is not told
            // that it changed.
            RaisePropertyChanged(() => HealthColorKPI);
        }
        #endregion
    }
}

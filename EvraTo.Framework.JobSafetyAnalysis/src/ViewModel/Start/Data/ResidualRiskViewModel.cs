/*
 * Bindable holder for a residual risk: a numeric factor, the KPI value used to colour it, and a
 * text description.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class ResidualRiskViewModel: BaseViewModel
    {
        private int _riskFactor;
        public int RiskFactor
        {
            get => _riskFactor;
            set => Set(() => RiskFactor, ref _riskFactor, value);
        }

        /// <summary>
        /// Stored separately from RiskFactor; nothing in this class derives one from the other.
        /// </summary>
        private KPI _riskFactorColor;
        public KPI RiskFactorColor
        {
            get => _riskFactorColor;
            set => Set(() => RiskFactorColor, ref _riskFactorColor, value);
        }

        private string _riskDescription;

        public string RiskDescription
        {
            get => _riskDescription;
            set => Set(() => RiskDescription, ref _riskDescription, value);
        }

    }
}

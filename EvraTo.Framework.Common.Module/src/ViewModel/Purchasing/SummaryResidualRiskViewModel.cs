/*
 * Carries a residual risk score, its KPI colour and a description as bindable properties, each
 * assigned through the base Set.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Purchasing
{
    public class SummaryResidualRiskViewModel: BaseViewModel
    {
        private int _riskFactor;
        public int RiskFactor
        {
            get { return _riskFactor; }
            set { Set(() => RiskFactor, ref _riskFactor, value); }
        }
        /// <summary>
        /// Nothing here derives the colour from RiskFactor, so callers set both values.
        /// </summary>
        private KPI _riskFactorColor;
        public KPI RiskFactorColor
        {
            get { return _riskFactorColor; }
            set { Set(() => RiskFactorColor, ref _riskFactorColor, value); }
        }
        private string _riskDescription;
        public string RiskDescription
        {
            get { return _riskDescription; }
            set { Set(() => RiskDescription, ref _riskDescription, value); }
        }
    }
}

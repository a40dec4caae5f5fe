/*
 * Holds three bindable values with no logic of its own: an integer risk factor, a KPI used as its
 * color and a description text. Each setter passes its backing field and the new value to the base
 * class's Set helper. Nothing here links the three values, so callers set each one separately.
 */
using Telerik.Windows.Controls;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public class ResidualRiskViewModel : BaseViewModel
    {
        #region Fields
        private   int _riskFactor;
        private   KPI _riskFactorColor;
        private   string _riskDescription;
       
        #endregion

        #region Properties
        public  int RiskFactor
        {
            get
            {
                return _riskFactor;
            }
            set
            {
                Set(() => RiskFactor, ref _riskFactor, value);
            }
        }

        public KPI RiskFactorColor
        {
            get
            {
                return _riskFactorColor;
            }
            set
            {
                Set(() => RiskFactorColor, ref _riskFactorColor, value);
            }
        }

        public string RiskDescription
        {
            get
            {
                return _riskDescription;
            }
            set
            {
                Set(() => RiskDescription, ref _riskDescription, value);
            }
        }

      
        #endregion

        #region constructor
        /// <summary>
        /// The empty constructor leaves the risk factor at zero and the KPI and description null
        /// until a caller sets them.
        /// </summary>
        public ResidualRiskViewModel()
        {
        }

        #endregion
    }
}

/*
 * Holds one risk matrix entry: identifier, description and definition strings for severity,
 * likelihood and risk factor, plus a short code, a nullable risk factor number, a selection flag
 * and a KPI value used as its matrix colour. Every property goes through Set, which notifies
 * bindings only when the value changes. Setting ShortCode to a different, non-blank value derives
 * MatrixColor from that code through SetupKPIDetails. If an explicit colour must win, assign
 * MatrixColor after ShortCode, because a later code change overwrites it.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public class RiskTypeViewModel : BaseViewModel
    {
        private string _severityId;
        private string _severityDescription;
        private string _severityDefinition;
        private string _likelihoodId;
        private string _likelihoodDescription;
        private string _likelihoodDefinition;
        private string _riskFactorDescription;
        private string _riskFactorDefinition;
        private string _shortCode;
        private KPI _matrixColor;
        private int? _riskFactor;
        private bool _isSelected;

        public string SeverityId
        {
            get
            {
                return _severityId;
            }
            set
            {
                Set(() => this.SeverityId, ref _severityId, value);
            }
        }
        public string SeverityDescription
        {
            get
            {
                return _severityDescription;
            }
            set
            {
                Set(() => this.SeverityDescription, ref _severityDescription, value);
            }
        }
        public string SeverityDefinition
        {
            get
            {
                return _severityDefinition;
            }
            set
            {
                Set(() => this.SeverityDefinition, ref _severityDefinition, value);
            }
        }
        public string LikelihoodId
        {
            get
            {
                return _likelihoodId;
            }
            set
            {
                Set(() => this.LikelihoodId, ref _likelihoodId, value);
            }
        }
        public string LikelihoodDescription
        {
            get
            {
                return _likelihoodDescription;
            }
            set
            {
                Set(() => this.LikelihoodDescription, ref _likelihoodDescription, value);
            }
        }
        public string LikelihoodDefinition
        {
            get
            {
                return _likelihoodDefinition;
            }
            set
            {
                Set(() => this.LikelihoodDefinition, ref _likelihoodDefinition, value);
            }
        }
        public string RiskFactorDescription
        {
            get
            {
                return _riskFactorDescription;
            }
            set
            {
                Set(() => this.RiskFactorDescription, ref _riskFactorDescription, value);
            }
        }
        public string RiskFactorDefinition
        {
            get
            {
                return _riskFactorDefinition;
            }
            set
            {
                Set(() => this.RiskFactorDefinition, ref _riskFactorDefinition, value);
            }
        }
        /// <summary>
        /// The colour is recomputed only when Set reports a change, so assigning the same code
        /// again does nothing. A blank or null code keeps the previous MatrixColor instead of
        /// clearing it.
        /// </summary>
        public string ShortCode { get { return _shortCode; } set { if (Set(() => this.ShortCode, ref _shortCode, value)) { if (!string.IsNullOrWhiteSpace(value)) { SetupKPIDetails(); } } } }
        public KPI MatrixColor
        {
            get
            {
                return _matrixColor;
            }
            set
            {
                Set(() => this.MatrixColor, ref _matrixColor, value);
            }
        }
        /// <summary>
        /// Null until assigned, which keeps an unset factor distinct from zero.
        /// </summary>
        public int? RiskFactor
        {
            get
            {
                return _riskFactor;
            }
            set
            {
                Set(() => this.RiskFactor, ref _riskFactor, value);
            }
        }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => this.IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// Compares the code exactly and case-sensitively. "V.L" and "L" give the low label, "M"
        /// and "S" give the medium label, and "V.H" and "H" give the high label. Any other code,
        /// such as lowercase "v.l" or "X", leaves MatrixColor at its previous value.
        /// </summary>
        private void SetupKPIDetails()
        {
            //Mapping with likelihood code : Very Low, Low , Medium High and Very High
            if (this.ShortCode == "V.L" || this.ShortCode == "L")
            {
                this.MatrixColor = KPI.KpiXAxisLowLabel;
            } 
            else if (this.ShortCode == "M" || this.ShortCode == "S")
            {
                this.MatrixColor = KPI.KpiXAxisMediumLabel;
            }   
            else if(this.ShortCode == "V.H" || this.ShortCode == "H")
            {
                this.MatrixColor = KPI.KpiXAxisHighLabel;
            }            
        }
    }
}

/*
 * Wraps a VesselRiskAssessmentList entity, passing DueDate and AverageResidualRisk through to it,
 * and derives display values once its data is present. OnInitialised builds a readable number from
 * Originator and HazardNo, a decimal sort key that orders originators within one hazard number,
 * and a colour band from MaxResidualRisk.
 */
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselRiskAssessmentListViewModel
        : BaseEntityWrapper<VesselRiskAssessmentList>
    {
        #region Members
	private String _riskAssessmentNumber;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Decimal keeps each added tenth exact, so 12 plus 0.1 is 12.1 and not a binary
        /// approximation.
        /// </summary>
        private Decimal _raSortNumber;
        private KPI _riskColor;
        #endregion

        #region Wrappers
        /// <summary>
        ///     Gets or sets the VesselRiskAssessmentList's DueDate property
        /// </summary>
        public DateTime DueDate
        {
            // With no Entity this returns default(DateTime), the minimum DateTime value, rather
            // than null.
            get => Entity?.DueDate ?? default(DateTime);

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.DueDate.Equals(value))
                {
                    Entity.DueDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DueDate);
            }
        }
        /// <summary>
        ///     Gets or sets the VesselRiskAssessmentList's AverageResidualRisk property
        /// </summary>
        public Decimal AverageResidualRisk
        {
            get => Entity?.AverageResidualRisk ?? default(Decimal);

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.AverageResidualRisk.Equals(value))
                {
                    Entity.AverageResidualRisk = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AverageResidualRisk);
            }
        }
        #endregion

        #region Additional Properties

        private void OnInitialised()
        {
            // Joins the two parts with a space, backslash, space separator; Originator "O" and
            // HazardNo 12 give "O \ 12".
            RiskAssessmentNumber = this.Originator + " \\ " + Convert.ToString(HazardNo);
            RASortNumber = this.HazardNo;
            // Upper-casing lets "o" and "v" match too, and Originator must not be null because
            // ToUpper is called on it. The added tenth orders O, then V, then any other originator
            // for the same hazard: 12.1, 12.2, 12.3.
            if (Originator.ToUpper().Equals("O"))
            {
                RASortNumber += (decimal)0.1;
            }
            else if (Originator.ToUpper().Equals("V"))
            {
                RASortNumber += (decimal)0.2;
            }
            else
            {
                RASortNumber += (decimal)0.3;
            }

            // Levels 1–2 give Green, 3–4 Yellow and 5–6 Red; any other value, such as 0 or 7,
            // falls to Green.
            switch (MaxResidualRisk)
            {
                case 1:
                case 2:
                    RiskColor = KPI.Green;
                    break;

                case 3:
                case 4:
                    RiskColor = KPI.Yellow;
                    break;

                case 5:
                case 6:
                    RiskColor = KPI.Red;
                    break;

                default:
                    RiskColor = KPI.Green;
                    break;
            }
        }


        #endregion
    }
}

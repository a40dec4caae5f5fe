/*
 * Wraps a VesselRiskAssessmentResponse entity, passing its review dates through, and builds extra
 * values for display and navigation. OnInitialised derives a readable number, a decimal sort key
 * and a colour band from the originator, the reference and the residual risk. AddParameters fills
 * a string-keyed dictionary with vessel details and this assessment's identifier.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations.Vessel; 
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselRiskAssessmentResponseViewModel
        : BaseEntityWrapper<VesselRiskAssessmentResponse>
    {
        #region Members
        private KPI _riskFactorColor;
        string _raNumber;
        private Decimal _raSortNumber;
        private Dictionary<string, object> _paramters;
        #endregion

        #region Wrappers
        /// <summary>
        ///     Gets or sets the VesselRiskAssessmentResponse's LastReviewDate property
        /// </summary>
        public DateTime LastReviewDate
        {
            get => Entity?.LastReviewDate ?? default(DateTime);

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.LastReviewDate.Equals(value))
                {
                    Entity.LastReviewDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LastReviewDate);
            }
        }
        /// <summary>
        ///     Gets or sets the VesselRiskAssessmentResponse's NextReviewDate property
        /// </summary>
        public DateTime NextReviewDate
        {
            get => Entity?.NextReviewDate ?? default(DateTime);

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.NextReviewDate.Equals(value))
                {
                    Entity.NextReviewDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NextReviewDate);
            }
        }
        #endregion

        #region Additional Properties
        private void OnInitialised()
        {
            // With originator "V" and reference 7, this gives "V \ 7" and a sort number of 7.2.
            RANumber = this.RiskAssessmentVesselOriginator + " \\ " + Convert.ToString(RiskAssessmentVesseLReference);
            RASortNumber = this.RiskAssessmentVesseLReference;
            // Follows the same sort rule as the list view model: O adds 0.1, V adds 0.2 and
            // anything else adds 0.3, matched case-insensitively; RiskAssessmentVesselOriginator
            // must not be null.
            if (RiskAssessmentVesselOriginator.ToUpper().Equals("O"))
            {
                RASortNumber += (decimal)0.1;
            }
            else if (RiskAssessmentVesselOriginator.ToUpper().Equals("V"))
            {
                RASortNumber += (decimal)0.2;
            }
            else
            {
                RASortNumber += (decimal)0.3;
            }

            // The bands are None for 1–2 and for any value outside 1–6, Amber for 3–4 and Yellow
            // for 5–6.
            switch (ResidualRisk)
            {
                case 1:
                case 2:
                    RiskFactorColor = KPI.None;
                    break;

                case 3:
                case 4:
                    RiskFactorColor = KPI.Amber;
                    break;
                case 5:
                case 6:
                    RiskFactorColor = KPI.Yellow;
                    break;
                default:
                    RiskFactorColor = KPI.None;
                    break;
            }
        }

        /// <summary>
        /// Adds the risk assessment parameters for the given vessel.
        /// </summary>
        public void AddParameters(string vesselId,string vesselName, RiskAssessment riskAssessmentType)
        {
            // The dictionary is created only on first use and then reused, so entries under keys
            // other than the five below remain from earlier calls.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }

            // A later call overwrites the values stored under these keys.
            Paramters["VesselName"] = vesselName;
            // The RavId of this response goes under "RaNoKey", while the vessel identifiers come
            // from the arguments.
            Paramters["RaNoKey"] = RavId;
            
            Paramters["VesselId"] = vesselId;
            // Always set to false, replacing whatever an earlier call or holder stored there.
            Paramters["IsVesselClickedKey"] = false;
            Paramters["RAStatusKey"] = riskAssessmentType;
        }
        #endregion
    }
}

/*
 * Wraps a HazardDetail entity for binding and turns its risk, likelihood and severity descriptions
 * into KPI colours. Each description is read by its first character, which must be a digit, and
 * GetColorBrush maps that digit to NA, Amber or Red. The private hooks push those colours into the
 * colour properties. They also decide whether the initial risk is shown, by comparing its leading
 * digit with the current risk factor's. ReportedDate writes through to the entity, and Cleanup
 * releases the three hazard collections before the base cleanup.
 */
using System;
using System.Windows;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazardDetailViewModel : BaseEntityWrapper<HazardDetail>
    {
        private string _parentId;
        private string riskArea;
        private string _parentRiskFactorDescription;
        private KPI _parentRiskColor;
        private KPI _initialRiskColor;
        private KPI _likelihoodColor;
        private KPI _severityColor;
        private KPI _riskColor;
        private string _avgCount;
        private string _systemAreaDescription;
        private int _refNum;
        private string _systemAreaId;
        private string _workActivityId;
        private string _workActivityDescription;
        private SpecialisedObservableCollection<HazardDetailViewModel> activeHazards;
        private SpecialisedObservableCollection<HazardDetailViewModel> deactiveHazards;
        private SpecialisedObservableCollection<HazardDetailViewModel> hazards;

        public DateTime? ReportedDate
        {
            get { return this.Entity == null ? null : this.Entity.ReportedDate; }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook gets the value by reference and may replace it before the
                    // comparison, so the stored date can differ from what the caller passed.
                    this.OnReportedDateChanging(ref value);
                    if (!object.Equals(this.Entity.ReportedDate, value))
                    {
                        this.Entity.ReportedDate = value;
                        // The dirty flag and the Changed hook follow only a real change, but the
                        // notification below fires for an unchanged date too.
                        this.AddConditionalIsDirty();
                        this.OnReportedDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.ReportedDate);
                }
            }
        }

        public KPI LikelihoodColor
        {
            // The colour is worked out on every read from the first character of
            // LikelihoodDescription. For example, a description starting with "4" gives Amber. A
            // first character that is not a digit makes Convert.ToInt16 throw FormatException.
            get
            {
                if (!string.IsNullOrWhiteSpace(this.LikelihoodDescription))
                {
                    return this.GetColorBrush(Convert.ToInt16(this.LikelihoodDescription.Substring(0, 1)));
                }
                else
                {
                    return KPI.NA;
                }
            }

            set
            {
                this.Set(() => this.LikelihoodColor, ref _likelihoodColor, value);
            }
        }

        public KPI SeverityColor
        {
            // Same rule as LikelihoodColor, applied to SeverityDescription. A blank description
            // reads as NA.
            get
            {
                if (!string.IsNullOrWhiteSpace(this.SeverityDescription))
                {
                    return this.GetColorBrush(Convert.ToInt16(this.SeverityDescription.Substring(0, 1)));
                }
                else
                {
                    return KPI.NA;
                }
            }

            set
            {
                this.Set(() => this.SeverityColor, ref _severityColor, value);
            }
        }

        public KPI RiskColor
        {
            get
            {
                return _riskColor;
            }

            set
            {
                this.Set(() => this.RiskColor, ref _riskColor, value);
            }
        }

        private bool _isInitialRiskVisible;
        private bool _isRiskVisible;
        private bool _isDefaultRiskAssessment;

        private void OnRiskCountChanged()
        {
            // True only when the entity has at least one further control measure. A missing entity
            // or list gives false. OnRiskFactorDescriptionChanged writes the same flag, so
            // whichever runs last decides it.
            this.IsInitialRiskVisible = this.Entity != null && this.Entity.FurtherControlMeasure != null &&
                                        this.Entity.FurtherControlMeasure.Count > 0;
        }

        private void OnRiskFactorDescriptionChanged()
        {
            // A blank risk factor description resets the colour to NA. The initial, likelihood and
            // severity hooks instead leave their colour unchanged on a blank value.
            this.RiskColor = !string.IsNullOrWhiteSpace(this.RiskFactorDescription) ? this.GetColorBrush(Convert.ToInt16(this.RiskFactorDescription.Substring(0, 1))) : KPI.NA;
            if (!string.IsNullOrWhiteSpace(this.InitialRiskFactorDescription) &&
                !string.IsNullOrWhiteSpace(this.RiskFactorDescription))
            {
                // Only the leading digits are compared. An initial risk starting with "5" and a
                // current risk starting with "3" show the initial risk, and two descriptions both
                // starting with "3" hide it.
                this.IsInitialRiskVisible = Convert.ToInt32(this.InitialRiskFactorDescription.Substring(0, 1)) !=
                                           Convert.ToInt32(this.RiskFactorDescription.Substring(0, 1));
            }
            else
            {
                this.IsInitialRiskVisible = false;
            }
        }

        private void OnInitialRiskCountChanged()
        {
            var count = this.InitialRiskCount;
            // The count is passed as it is, so 0 or anything above 6 gives NA.
            this.InitialRiskColor = this.GetColorBrush(count);
        }

        private void OnInitialRiskFactorDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.InitialRiskFactorDescription))
            {
                this.InitialRiskColor = this.GetColorBrush(Convert.ToInt32(this.InitialRiskFactorDescription.Substring(0, 1)));
            }
        }

        private void OnLikelihoodDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.LikelihoodDescription))
            {
                this.LikelihoodColor = this.GetColorBrush(Convert.ToInt16(this.LikelihoodDescription.Substring(0, 1)));
            }
        }

        private void OnSeverityDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.SeverityDescription))
            {
                this.SeverityColor = this.GetColorBrush(Convert.ToInt16(this.SeverityDescription.Substring(0, 1)));
            }
        }

        /// <summary>
        /// Digits 1 and 2 give NA, 3 and 4 Amber, 5 and 6 Red. Any other value, including 0,
        /// negatives and 7 or more, falls through to NA.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.NA;
                case 3:
                case 4:
                    {
                        return KPI.Amber;
                    }
                case 5:
                case 6:
                    {
                        return KPI.Red;
                    }
            }

            return KPI.NA;
        }

        public override void Cleanup()
        {
            // Each collection is cleaned and released only if present, so Cleanup also passes over
            // lists that were never created or were released by an earlier call.
            if (this.Hazards != null)
            {
                this.Hazards.Cleanup();
                this.Hazards = null;
            }

            if (this.DeActiveHazards != null)
            {
                this.DeActiveHazards.Cleanup();
                this.DeActiveHazards = null;
            }

            if (this.ActiveHazards != null)
            {
                this.ActiveHazards.Cleanup();
                this.ActiveHazards = null;
            }
        
            base.Cleanup();
        }
    }
}

/*
 * Builds a menu toggle button that filters by one risk-assessment level. The button's icon is
 * picked from that level before the base constructor runs, and the level is kept for callers to
 * read back.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    public class RiskAssessmentFilter : MenuItemToggleButton
    {
        private readonly RiskAssessment _status;

        public RiskAssessment Status => _status;

        public RiskAssessmentFilter(string label, RiskAssessment status, Action<MenuItem, bool> isCheckedAction)
            : base(label, GetStageIcon(status), isCheckedAction)
        {
            _status = status;
            // This is set after the base constructor has run, so it overrides any default the base
            // class assigns.
            CanUnCheck = false;
        }

        /// <summary>
        /// This is static because it runs inside the base-constructor call, before the instance is
        /// initialized.
        /// </summary>
        private static string GetStageIcon(RiskAssessment stage)
        {
            switch (stage)
            {
                // None means no risk filter, and Total (the side list's "All"), so both show the
                // all-levels icon.
                case RiskAssessment.None:
                case RiskAssessment.Total:
                    return @"AllRiskAssesmentGeometry";
                case RiskAssessment.MediumHigh:
                case RiskAssessment.MediumOrHigher:
                    return @"MediumHighRiskAssesmentGeometry";
                case RiskAssessment.Average:
                    return @"AverageRiskAssesmentGeometry";
                // Any other level throws here, so constructing a filter with that level fails.
                default:
                    throw new ArgumentOutOfRangeException(nameof(stage), stage, null);
            }
        }
    }
}

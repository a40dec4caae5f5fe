using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel
{
    public class RiskAssessmentFilter : MenuItemToggleButton
    {
        private readonly RiskAssessment _status;

        public RiskAssessment Status { get { return _status; } }

        /// <summary>
        /// The icon is chosen from the status in the base call, so an unsupported status throws
        /// during construction.
        /// </summary>
        public RiskAssessmentFilter(string label, RiskAssessment status, Action<MenuItem, Boolean> isCheckedAction)
            : base(label, GetStageIcon(status), isCheckedAction)
        {
            _status = status;
            // Set after the base constructor so the filter cannot be cleared by clicking it again;
            // leaving it true would let the list end up with no risk filter selected.
            CanUnCheck = false;
        }

        private static String GetStageIcon(RiskAssessment stage)
        {
            switch (stage)
            {
                // Total is the side list's "All" and MediumOrHigher its "Medium & High".
                case RiskAssessment.Total:
                case RiskAssessment.N: return "AllRiskAssesmentGeometry";
                case RiskAssessment.MediumOrHigher:
                case RiskAssessment.Medium: return "MediumHighRiskAssesmentGeometry";
                case RiskAssessment.Average: return "AverageRiskAssesmentGeometry";
                // Only the listed levels have an icon; any other level fails here, before the
                // base constructor runs.
                default: throw new ArgumentOutOfRangeException("stage", stage, null);
            }
        }
    }
}

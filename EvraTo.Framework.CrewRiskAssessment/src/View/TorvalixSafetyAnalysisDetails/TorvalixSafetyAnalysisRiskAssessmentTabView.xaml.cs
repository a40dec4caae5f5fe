/*
 * Code-behind for a user control whose content is defined in the paired XAML rather than here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.TorvalixSafetyAnalysisDetails
{
    /// <summary>
    /// <d cref="TorvalixSafetyAnalysisRiskAssessmentTabView"/>
    /// </summary>
    public partial class TorvalixSafetyAnalysisRiskAssessmentTabView : UserControl
    {
        public TorvalixSafetyAnalysisRiskAssessmentTabView()
        {
            // Loads the paired XAML; named elements from the markup stay null until this returns.
            InitializeComponent();
        }
    }
}

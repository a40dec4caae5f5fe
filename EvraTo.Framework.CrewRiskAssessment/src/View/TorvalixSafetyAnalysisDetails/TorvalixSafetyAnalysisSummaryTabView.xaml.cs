/*
 * Code-behind for a summary tab view that only loads its XAML-defined layout when constructed.
 */
namespace EvraTo.Framework.CrewRiskAssessment.View.TorvalixSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for TorvalixSafetyAnalysisSummaryTabView.xaml
    /// </summary>
    public partial class TorvalixSafetyAnalysisSummaryTabView
    {
        #region Constructor
        public TorvalixSafetyAnalysisSummaryTabView()
        {
            // No base type is named here, so any base comes from the generated partial part built
            // from the XAML.
            InitializeComponent();
        }
        #endregion
    }
}

/*
 * Code-behind for a WPF user control whose content comes entirely from its paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.TorvalixSafetyAnalysisDetails
{
    /// <summary>
    /// <d cref="TorvalixSafetyAnalysisAttachmentsTabView"/>
    /// </summary>
    public partial class TorvalixSafetyAnalysisAttachmentsTabView : UserControl
    {
        public TorvalixSafetyAnalysisAttachmentsTabView()
        {
            // Builds the markup-declared elements; without this call the control has no content.
            InitializeComponent();
        }
    }
}

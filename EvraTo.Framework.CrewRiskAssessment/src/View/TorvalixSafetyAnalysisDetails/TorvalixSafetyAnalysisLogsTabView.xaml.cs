/*
 * Code-behind for another XAML-defined user control that adds no behavior beyond loading its
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.TorvalixSafetyAnalysisDetails
{
    /// <summary>
    /// <d cref="TorvalixSafetyAnalysisLogsTabView"/>
    /// </summary>
    public partial class TorvalixSafetyAnalysisLogsTabView : UserControl
    {
        public TorvalixSafetyAnalysisLogsTabView()
        {
            // Any code added to this constructor should follow this call, since markup elements do
            // not exist before it runs.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for another XAML-defined user control; its constructor only builds the visual tree
 * declared in that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for MapTorvalixRiskAssessmentDetailsView.xaml
    /// </summary>
    public partial class MapTorvalixRiskAssessmentDetailsView : UserControl
    {
        public MapTorvalixRiskAssessmentDetailsView()
        {
            InitializeComponent();
        }
    }
}

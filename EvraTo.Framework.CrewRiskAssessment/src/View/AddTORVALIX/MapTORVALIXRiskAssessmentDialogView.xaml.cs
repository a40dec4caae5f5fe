/*
 * WPF code-behind for a user control whose content and behaviour are all defined in its matching
 * XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for MapTORVALIXRiskAssessmentDialogView.xaml
    /// </summary>
    public partial class MapTORVALIXRiskAssessmentDialogView : UserControl
    {
        public MapTORVALIXRiskAssessmentDialogView()
        {
            InitializeComponent();
        }
    }
}

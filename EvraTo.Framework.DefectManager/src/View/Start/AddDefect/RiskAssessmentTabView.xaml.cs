/*
 * Code-behind for a WPF user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for RiskAssessmentTabView.xaml
    /// </summary>
    public partial class RiskAssessmentTabView : UserControl
    {
        public RiskAssessmentTabView()
        {
            InitializeComponent();
        }
    }
}

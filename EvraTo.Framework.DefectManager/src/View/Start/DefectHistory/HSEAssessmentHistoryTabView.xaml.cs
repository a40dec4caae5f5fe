/*
 * A WPF user control whose code-behind does nothing except load its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.DefectHistory
{
    /// <summary>
    /// Interaction logic for HSEAssessmentHistoryTabView.xaml
    /// </summary>
    public partial class HSEAssessmentHistoryTabView : UserControl
    {
        public HSEAssessmentHistoryTabView()
        {
            // Loads the XAML content; dropping this call would leave the control blank.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control that adds no behaviour to what its XAML declares.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisStartItemView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisStartItemView : UserControl
    {
        public JobSafetyAnalysisStartItemView()
        {
            // Builds the visual tree from the markup; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control whose constructor only builds the content its XAML defines.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisSideView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisSideView : UserControl
    {
        public JobSafetyAnalysisSideView()
        {
            InitializeComponent();
        }
    }
}

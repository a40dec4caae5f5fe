/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML markup when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisLogsTabView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisLogsTabView : System.Windows.Controls.UserControl
    {
        public JobSafetyAnalysisLogsTabView()
        {

            // Without this call the control would be created empty, since all of its elements are
            // declared in the XAML.
            InitializeComponent();

        }
    }
}

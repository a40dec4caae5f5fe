/*
 * Code-behind for a WPF user control with no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisListDetailView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisListDetailView : UserControl
    {
        public JobSafetyAnalysisListDetailView()
        {
            // Elements named in the XAML stay null until this call connects them.
            this.InitializeComponent();
        }
    }
}

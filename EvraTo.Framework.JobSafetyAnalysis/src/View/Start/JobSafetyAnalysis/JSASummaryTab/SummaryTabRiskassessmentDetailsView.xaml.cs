/*
 * A WPF user control with no code-behind logic, and its constructor does nothing beyond loading
 * its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for SummaryTabRiskAssessmentDetailsView.xaml
    /// </summary>
    public partial class SummaryTabRiskAssessmentDetailsView : UserControl
    {
        public SummaryTabRiskAssessmentDetailsView()
        {
            // This loads the XAML, and code that touches named elements belongs after this line,
            // because they are unset before it.
            InitializeComponent();
        }
    }
}

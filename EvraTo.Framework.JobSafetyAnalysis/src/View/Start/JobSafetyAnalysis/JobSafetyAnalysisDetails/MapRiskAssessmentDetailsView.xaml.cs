/*
 * Code-behind for a user control whose constructor only builds the elements declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for MapRiskAssessmentDetailsView.xaml
    /// </summary>
    public partial class MapRiskAssessmentDetailsView : UserControl
    {
        public MapRiskAssessmentDetailsView()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();          
        }
    }
}

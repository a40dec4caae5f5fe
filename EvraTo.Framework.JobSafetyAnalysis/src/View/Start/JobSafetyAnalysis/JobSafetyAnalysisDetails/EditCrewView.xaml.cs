/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// EditCrewView
    /// </summary>
    public partial class EditCrewView : UserControl
    {
        public EditCrewView()
        {
            InitializeComponent();
        }
    }
}

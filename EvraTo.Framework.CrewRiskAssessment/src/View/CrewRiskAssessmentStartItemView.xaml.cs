using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View
{
    /// <summary>
    /// CrewRiskAssessmentStartItemView Interaction logic
    /// </summary>
    public partial class CrewRiskAssessmentStartItemView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewRiskAssessmentStartItemView" /> class.
        /// </summary>
        public CrewRiskAssessmentStartItemView()
        {
            // Builds the job header, the summary callout, the status control and the detail tabs
            // defined in the markup.
            InitializeComponent();
        }
    }
}

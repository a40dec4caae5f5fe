using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View
{
    /// <summary>
    /// CrewRiskAssessmentStartItemsView Interaction logic
    /// </summary>
    public partial class CrewRiskAssessmentStartItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewRiskAssessmentStartItemsView" /> class.
        /// </summary>
        public CrewRiskAssessmentStartItemsView()
        {
            // Builds the side list that holds the header icon, the title and the job list defined
            // in the markup.
            InitializeComponent();
        }
    }
}

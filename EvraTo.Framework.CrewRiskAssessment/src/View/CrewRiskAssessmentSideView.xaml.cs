using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View
{
    /// <summary>
    /// CrewRiskAssessmentSideView Interaction logic
    /// </summary>
    public partial class CrewRiskAssessmentSideView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewRiskAssessmentSideView" /> class.
        /// </summary>
        public CrewRiskAssessmentSideView()
        {
            // Builds the vessel lookup, the vessel tree and the footer text defined in the markup.
            InitializeComponent();
        }
    }
}

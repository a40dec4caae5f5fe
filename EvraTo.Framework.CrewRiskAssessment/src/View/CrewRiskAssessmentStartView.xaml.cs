using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel;
using EvraTo.Framework.Resource.Helper;
using EvraTo.Framework.Resource.Services;
using EvraTo.Framework.Resource.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.View
{
    /// <summary>
    /// Crew Risk Assessment Start View
    /// </summary>
    public partial class CrewRiskAssessmentStartView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewRiskAssessmentStartView" /> class.
        /// </summary>
        public CrewRiskAssessmentStartView()
        {
            // Builds the ribbon, the vessel filter, the job list and the job detail panes; all of
            // them are nested views.
            InitializeComponent();
        }
    }
}

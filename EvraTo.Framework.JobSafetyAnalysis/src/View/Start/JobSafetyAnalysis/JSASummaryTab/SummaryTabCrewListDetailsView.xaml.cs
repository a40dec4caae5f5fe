using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for SummaryTabCrewListDetailsView.xaml
    /// </summary>
    public partial class SummaryTabCrewListDetailsView : UserControl
    {
        #region -- Constructor --

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SummaryTabCrewListDetailsView()
        {
            // Loads the XAML, which builds the crew, other attendee and meeting guideline grids;
            // all three share one content grid.
            this.InitializeComponent();
        }

        #endregion
    }
}

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VoyageWeeklyRobReportSummaryView.xaml
    /// </summary>
    public partial class VoyageWeeklyRobReportSummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VoyageWeeklyRobReportSummaryView"/> class.
        /// </summary>
        public VoyageWeeklyRobReportSummaryView()
        {
            // Loads the XAML tree and creates the named elements; none of the named controls exist
            // until this call returns, so any code that touches them must come after it.
            this.InitializeComponent();
        }
    }
}

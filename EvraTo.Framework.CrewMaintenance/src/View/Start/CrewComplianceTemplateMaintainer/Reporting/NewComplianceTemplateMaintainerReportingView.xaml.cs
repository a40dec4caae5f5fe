/*
 * Code-behind for a WPF reporting view; this file adds nothing beyond a constructor that loads the
 * matching XAML layout.
 */
namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.Reporting
{
    /// <summary>
    /// Interaction logic for NewComplianceTemplateMaintainerReportingView.xaml
    /// </summary>
    public partial class NewComplianceTemplateMaintainerReportingView
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NewComplianceTemplateMaintainerReportingView()
        {
            // InitializeComponent creates the elements declared in the markup; without it the view
            // would show no content.
            InitializeComponent();
        }

        #endregion constructors
    }
}

/*
 * Code-behind for a WPF reporting view: the only code in this file is the constructor, which
 * builds the visual tree from the markup.
 */
namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.Reporting
{
    /// <summary>
    /// Interaction logic for NewAddEditComplianceTemplateMaintainerReportingView.xaml
    /// </summary>
    public partial class NewAddEditComplianceTemplateMaintainerReportingView
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NewAddEditComplianceTemplateMaintainerReportingView()
        {
            // Building the XAML-defined content here means any constructor code added later must
            // come after this call to see the named controls.
            InitializeComponent();
        }

        #endregion constructors
    }
}

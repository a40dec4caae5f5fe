/*
 * Code-behind for a WPF dialog view whose constructor only loads its markup, so layout and
 * bindings live in the XAML.
 */
namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.RuleMaintainer
{
    /// <summary>
    /// Interaction logic for NewAddEditComplianceRuleDialogView.xaml
    /// </summary>
    public partial class NewAddEditComplianceRuleView
    {

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NewAddEditComplianceRuleView()
        {
            // This call builds the elements declared in XAML, so it has to stay first in the
            // constructor.
            InitializeComponent();
        }

        #endregion constructors
    }
}

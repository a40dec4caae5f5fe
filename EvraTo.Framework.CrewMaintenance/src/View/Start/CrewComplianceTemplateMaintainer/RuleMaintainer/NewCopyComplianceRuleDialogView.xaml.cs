/*
 * Code-behind for a WPF dialog view; this file holds only the constructor, which loads the view's
 * XAML layout.
 */
namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.RuleMaintainer
{
    /// <summary>
    /// Interaction logic for NewCopyComplianceRuleDialogView.xaml
    /// </summary>
    public partial class NewCopyComplianceRuleDialogView
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NewCopyComplianceRuleDialogView()
        {
            // InitializeComponent builds the dialog's elements from its markup; code placed before
            // this call cannot reach named controls.
            InitializeComponent();
        }

        #endregion constructors
    }
}

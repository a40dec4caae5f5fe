/*
 * A WPF user control with no code-behind logic, whose content lives entirely in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningIssueAuthorityApprovalView.xaml
    /// </summary>
    public partial class WorkPlanningIssueAuthorityApprovalView : UserControl
    {
        #region Constructor

        public WorkPlanningIssueAuthorityApprovalView()
        {
            // Loads the markup; any code added later that touches named elements belongs after
            // this call.
            InitializeComponent();
        }

        #endregion
    }
}

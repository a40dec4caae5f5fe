/*
 * A WPF user control that only loads its XAML, with nothing added in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningAreaAuthorityApprovalView.xaml
    /// </summary>
    public partial class WorkPlanningAreaAuthorityApprovalView : UserControl
    {
        #region Constructor

        public WorkPlanningAreaAuthorityApprovalView()
        {
            // Parses and applies the paired markup; removing it leaves a blank control.
            InitializeComponent();
        }

        #endregion
    }
}

/*
 * A WPF user control with no code logic, serving purely as the host for its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningPermitApprovalView.xaml
    /// </summary>
    public partial class WorkPlanningPermitApprovalView : UserControl
    {
        #region Constructor

        public WorkPlanningPermitApprovalView()
        {
            // Applies the paired markup so the control has its declared visual content.
            InitializeComponent();
        }

        #endregion
    }
}

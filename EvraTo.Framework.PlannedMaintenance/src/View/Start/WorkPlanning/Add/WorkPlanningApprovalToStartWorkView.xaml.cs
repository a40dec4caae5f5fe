/*
 * A WPF user control whose whole content and bindings are declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningApprovalToStartWorkView.xaml
    /// </summary>
    public partial class WorkPlanningApprovalToStartWorkView : UserControl
    {
        #region Constructor

        public WorkPlanningApprovalToStartWorkView()
        {
            // Must run first in the constructor, because named XAML elements stay null until it
            // does.
            InitializeComponent();
        }

        #endregion
    }
}

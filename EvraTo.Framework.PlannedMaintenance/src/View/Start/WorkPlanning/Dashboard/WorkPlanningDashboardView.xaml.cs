/*
 * WPF user control with no code-behind logic; constructing it loads the visual content declared in
 * markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Dashboard {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WorkPlanningDashboardView.xaml
    /// </summary>
    public partial class WorkPlanningDashboardView : UserControl {

        public WorkPlanningDashboardView() {
            // InitializeComponent loads the markup and creates its elements, so it must run before
            // any of them is touched.
            this.InitializeComponent();
        }
    }
}

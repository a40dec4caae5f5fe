/*
 * WPF user control with no code-behind logic of its own; constructing it loads its markup-defined
 * content.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.ApprovalViews {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CancelWorkPlanningJobView.xaml
    /// </summary>
    public partial class CancelWorkPlanningJobView : UserControl {

        public CancelWorkPlanningJobView() {
            // InitializeComponent loads the markup and creates its elements, so it must run before
            // any of them is touched.
            this.InitializeComponent();
        }
    }
}

/*
 * WPF user control whose code-behind only loads its markup-defined visual content when an instance
 * is constructed.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.History {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WorkPlanningHistoryView.xaml
    /// </summary>
    public partial class WorkPlanningHistoryView : UserControl {

        public WorkPlanningHistoryView() {
            // Until InitializeComponent loads the markup, the control has no child elements to
            // show or reference.
            this.InitializeComponent();
        }
    }
}

/*
 * WPF user control whose code-behind only builds its markup-defined visual content when an
 * instance is constructed.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.ApprovalViews {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CompleteAdhocJobView.xaml
    /// </summary>
    public partial class CompleteAdhocJobView : UserControl {

        public CompleteAdhocJobView() {
            // Until InitializeComponent loads the markup, the control has no child elements to
            // show or reference.
            this.InitializeComponent();
        }
    }
}

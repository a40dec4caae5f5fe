/*
 * Code-behind for a WPF user control that adds nothing beyond loading its markup.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview {

    /// <summary>
    /// MobilisationOverviewAssignContractTabView
    /// </summary>
    public partial class MobilisationOverviewAssignContractTabView : System.Windows.Controls.UserControl {

        public MobilisationOverviewAssignContractTabView() {
            // Must run before any named XAML element is used.
            InitializeComponent();
        }
    }
}

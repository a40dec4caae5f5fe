/*
 * WPF user control code-behind whose only job is to load its XAML layout.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview {

    /// <summary>
    /// MobilisationOverviewTabView
    /// </summary>
    public partial class MobilisationOverviewTabView : System.Windows.Controls.UserControl {

        public MobilisationOverviewTabView() {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}

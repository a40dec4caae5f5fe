/*
 * Code-behind for a WPF user control; all of its visible content is declared in the paired XAML.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview {

    /// <summary>
    /// CrewScheduledActivityView
    /// </summary>
    public partial class CrewScheduledActivityView : System.Windows.Controls.UserControl {

        public CrewScheduledActivityView() {
            // Loads the paired XAML markup into this control.
            InitializeComponent();
        }
    }
}

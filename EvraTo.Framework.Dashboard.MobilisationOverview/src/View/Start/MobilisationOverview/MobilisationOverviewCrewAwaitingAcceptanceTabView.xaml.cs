/*
 * Minimal WPF code-behind; the control's structure is declared entirely in the matching XAML file.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview {

    /// <summary>
    /// MobilisationOverviewCrewAwaitingAcceptanceTabView
    /// </summary>
    public partial class MobilisationOverviewCrewAwaitingAcceptanceTabView : System.Windows.Controls.UserControl {

        public MobilisationOverviewCrewAwaitingAcceptanceTabView() {
            // Parses the XAML content and attaches it to this control.
            InitializeComponent();
        }
    }
}

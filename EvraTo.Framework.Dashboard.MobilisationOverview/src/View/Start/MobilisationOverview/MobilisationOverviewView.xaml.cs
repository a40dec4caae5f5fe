/*
 * Code-behind for a WPF user control; its visual content comes from the paired XAML.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview {

    /// <summary>
    /// MobilisationOverviewView
    /// </summary>
    public partial class MobilisationOverviewView : System.Windows.Controls.UserControl {

        public MobilisationOverviewView() {
            // Instantiates the elements declared in the markup.
            InitializeComponent();
        }
    }
}

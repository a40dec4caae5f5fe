/*
 * Code-behind that only loads its XAML-defined layout; no logic lives here.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview {

    /// <summary>
    /// CrewTrainingNeedsTabView
    /// </summary>
    public partial class CrewTrainingNeedsTabView : System.Windows.Controls.UserControl {

        public CrewTrainingNeedsTabView() {
            // Builds the control's element tree from the markup.
            InitializeComponent();
        }
    }
}

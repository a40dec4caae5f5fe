using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares {
    /// <summary>
    /// Interaction logic for SparesWorkOrderTabView.xaml
    /// </summary>
    public partial class SparesWorkOrderTabView : UserControl {
        /// <summary>
        /// Constructor SparesWorkOrderTabView
        /// </summary>
        public SparesWorkOrderTabView() {
            // Creates the toolbar, context menu and allocated-quantity header controls; none of
            // the named elements can be used before it.
            InitializeComponent();
        }
    }
}

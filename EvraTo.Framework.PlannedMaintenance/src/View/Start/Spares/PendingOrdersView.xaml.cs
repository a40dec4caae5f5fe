/*
 * WPF user control whose code only loads its XAML-defined visual content.
 */
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares {
    public partial class PendingOrdersView : UserControl {
        public PendingOrdersView() {
            // Builds the element tree declared in the markup.
            InitializeComponent();
        }
    }
}

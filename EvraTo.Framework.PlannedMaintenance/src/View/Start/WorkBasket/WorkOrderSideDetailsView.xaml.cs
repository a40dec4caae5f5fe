/*
 * Minimal WPF user control code-behind, so everything visible comes from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    /// Interaction logic for WorkOrderSideDetailsView.xaml
    /// </summary>
    public partial class WorkOrderSideDetailsView : UserControl
    {
        public WorkOrderSideDetailsView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}

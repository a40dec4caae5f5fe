/*
 * Code-behind for a WPF user control; its constructor only builds the visual tree defined in the
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for WorkOrderDetailsView.xaml
    /// </summary>
    public partial class WorkOrderDetailsView : UserControl
    {
        public WorkOrderDetailsView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control; constructing it builds the XAML-declared elements and does
 * nothing more.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for WorkOrderAuditTabView.xaml
    /// </summary>
    public partial class WorkOrderAuditTabView : UserControl
    {
        public WorkOrderAuditTabView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control with no added logic; the constructor loads the content
 * declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for WorkOrderDetailsTabView.xaml
    /// </summary>
    public partial class WorkOrderDetailsTabView : UserControl
    {
        public WorkOrderDetailsTabView()
        {
            InitializeComponent();
        }
    }
}

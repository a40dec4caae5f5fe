/*
 * WPF user control code-behind whose constructor does nothing but load its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    public partial class WorkOrderHistoryTabView : UserControl
    {
        public WorkOrderHistoryTabView()
        {
            InitializeComponent();
        }
    }
}

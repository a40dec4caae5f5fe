/*
 * WPF user control code-behind; its constructor just loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    public partial class WorkOrderRequiredPartTabView : UserControl
    {
        public WorkOrderRequiredPartTabView()
        {
            // Must run first, because named elements stay null until this call.
            InitializeComponent();
        }
    }
}

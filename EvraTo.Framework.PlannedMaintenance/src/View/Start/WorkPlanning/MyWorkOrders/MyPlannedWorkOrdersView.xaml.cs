/*
 * Code-behind for a WPF user control that only loads its XAML-declared layout.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MyWorkOrders
{

    public partial class MyPlannedWorkOrdersView : UserControl
    {
        public MyPlannedWorkOrdersView()
        {
            this.InitializeComponent();
        }
    }
}

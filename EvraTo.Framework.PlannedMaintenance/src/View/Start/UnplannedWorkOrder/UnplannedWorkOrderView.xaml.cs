/*
 * Code-behind for a WPF user control; its constructor just loads the content defined in its XAML.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.UnplannedWorkOrder
{
    /// <summary>
    /// UnplannedWorkOrderView
    /// </summary>
    public partial class UnplannedWorkOrderView : System.Windows.Controls.UserControl
    {
        public UnplannedWorkOrderView()
        {
            InitializeComponent();
        }
    }
}

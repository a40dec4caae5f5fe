/*
 * Code-behind for a WPF user control that only builds its XAML-defined content in the constructor.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.UnplannedWorkOrder
{
    /// <summary>
    /// SelectComponentView
    /// </summary>
    public partial class SelectComponentView : System.Windows.Controls.UserControl
    {
        public SelectComponentView()
        {
            InitializeComponent();
        }
    }
}

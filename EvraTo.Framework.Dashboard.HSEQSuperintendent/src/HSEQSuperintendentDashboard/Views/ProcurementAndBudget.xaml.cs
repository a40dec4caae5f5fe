/*
 * Code-behind for the ProcurementAndBudget user control; its only work is loading the XAML-defined
 * layout through InitializeComponent.
 */
namespace HSEQSuperintendentDashboard.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ProcurementAndBudget.xaml
    /// </summary>
    public partial class ProcurementAndBudget : UserControl
    {
        public ProcurementAndBudget()
        {
            this.InitializeComponent();
        }
    }
}

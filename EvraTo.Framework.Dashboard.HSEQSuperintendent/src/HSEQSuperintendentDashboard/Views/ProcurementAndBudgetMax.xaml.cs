/*
 * Code-behind for the ProcurementAndBudgetMax user control; its only work is loading the
 * XAML-defined layout through InitializeComponent.
 */
namespace HSEQSuperintendentDashboard.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ProcurementAndBudgetMax.xaml
    /// </summary>
    public partial class ProcurementAndBudgetMax : UserControl
    {
        public ProcurementAndBudgetMax()
        {
            this.InitializeComponent();
        }
    }
}

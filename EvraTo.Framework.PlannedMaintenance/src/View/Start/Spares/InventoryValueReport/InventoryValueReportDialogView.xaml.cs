/*
 * WPF user control code-behind; only the constructor is written here, and the rest is generated
 * from XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryValueReport;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryValueReport
{
    public partial class InventoryValueReportDialogView : UserControl
    {
        public InventoryValueReportDialogView()
        {
            // Builds the content declared in the markup.
            InitializeComponent();
        }
    }
}

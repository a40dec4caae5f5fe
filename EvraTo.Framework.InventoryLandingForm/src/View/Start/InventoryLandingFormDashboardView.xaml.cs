/*
 * Code-behind for the dashboard screen, registered in ModuleInit without a view model, which only
 * loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start
{
    /// <summary>
    /// Interaction logic for InventoryLandingFormDashboardView.xaml
    /// </summary>
    public partial class InventoryLandingFormDashboardView : UserControl
    {
        public InventoryLandingFormDashboardView()
        {
            InitializeComponent();
        }
    }
}

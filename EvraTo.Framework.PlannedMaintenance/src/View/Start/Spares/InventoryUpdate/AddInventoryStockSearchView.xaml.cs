/*
 * Code-behind for AddInventoryStockSearchView whose sole work is the constructor's
 * InitializeComponent call, which creates the controls declared in its markup file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryUpdate
{
    /// <summary>
    /// Interaction logic for AddInventoryStockSearchView.xaml
    /// </summary>
    public partial class AddInventoryStockSearchView : UserControl
    {
        public AddInventoryStockSearchView()
        {
            InitializeComponent();
        }
    }
}

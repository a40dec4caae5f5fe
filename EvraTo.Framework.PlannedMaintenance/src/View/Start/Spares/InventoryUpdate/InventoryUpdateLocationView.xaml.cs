/*
 * InventoryUpdateLocationView's constructor calls InitializeComponent to build the controls in its
 * markup; the class declares nothing else, so it holds no state.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryUpdate
{
    /// <summary>
    /// Interaction logic for InventoryUpdateLocationView.xaml
    /// </summary>
    public partial class InventoryUpdateLocationView : UserControl
    {
        public InventoryUpdateLocationView()
        {
            InitializeComponent();
        }
    }
}

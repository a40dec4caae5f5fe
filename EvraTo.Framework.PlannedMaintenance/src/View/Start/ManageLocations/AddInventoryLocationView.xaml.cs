/*
 * Code-behind for AddInventoryLocationView: the constructor calls InitializeComponent to create
 * the markup's element tree, and no other code runs here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ManageLocations
{
    /// <summary>
    /// Interaction logic for AddInventoryLocationView.xaml
    /// </summary>
    public partial class AddInventoryLocationView : UserControl
    {
        public AddInventoryLocationView()
        {
            InitializeComponent();
        }
    }
}

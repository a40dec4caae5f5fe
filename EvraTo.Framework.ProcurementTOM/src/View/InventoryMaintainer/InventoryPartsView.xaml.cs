using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.InventoryMaintainer
{
    /// <summary>
    /// Interaction logic for InventoryPartsView.xaml
    /// </summary>
    public partial class InventoryPartsView : UserControl
    {
        /// <summary>
        /// Public constructor of the class
        /// </summary>
        public InventoryPartsView()
        {
            // Creates the ribbon, search lookups, text boxes and parts grid from markup; code that
            // reads or fills them must follow this call.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the start items list view; its constructor only builds the layout from the
 * matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start
{
    /// <summary>
    ///     Interaction logic for PcInventoryStartItemsView.xaml
    /// </summary>
    public partial class PcInventoryStartItemsView : UserControl
    {
        public PcInventoryStartItemsView()
        {
            InitializeComponent();
        }
    }
}

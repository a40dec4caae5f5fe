/*
 * Code-behind for a single start item view; its constructor only builds the layout from the
 * matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start
{
    /// <summary>
    ///     Interaction logic for PcInventoryStartItemView.xaml
    /// </summary>
    public partial class PcInventoryStartItemView : UserControl
    {
        public PcInventoryStartItemView()
        {
            InitializeComponent();
        }
    }
}

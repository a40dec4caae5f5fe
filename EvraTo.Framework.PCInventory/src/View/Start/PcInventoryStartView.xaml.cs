/*
 * Code-behind for the module's start view; its constructor only builds the layout from the
 * matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start
{
    /// <summary>
    ///     Interaction logic for PcInventoryStartView.xaml
    /// </summary>
    public partial class PcInventoryStartView : UserControl
    {
        public PcInventoryStartView()
        {
            InitializeComponent();
        }
    }
}

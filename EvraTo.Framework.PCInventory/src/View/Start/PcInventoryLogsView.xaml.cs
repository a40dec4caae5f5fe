/*
 * Code-behind for the logs view; its constructor only builds the layout defined in the matching
 * XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start
{
    /// <summary>
    ///     Interaction logic for PcInventoryLogsView.xaml
    /// </summary>
    public partial class PcInventoryLogsView : UserControl
    {
        public PcInventoryLogsView()
        {
            InitializeComponent();
        }
    }
}

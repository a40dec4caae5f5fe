/*
 * Code-behind for the side list filter view; its constructor only builds the layout defined in the
 * matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start
{
    /// <summary>
    ///     Interaction logic for PcInventorySideListFilterView.xaml
    /// </summary>
    public partial class PcInventorySideListFilterView : UserControl
    {
        public PcInventorySideListFilterView()
        {
            InitializeComponent();
        }
    }
}

/*
 * WPF user control code-behind that adds no logic; its whole content is declared in the paired
 * XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.View.BlockSpares
{
    /// <summary>
    /// Interaction logic for BlockSpareView.xaml
    /// </summary>
    public partial class BlockSpareView : UserControl
    {
        public BlockSpareView()
        {
            // Loads the XAML-declared element tree, so named child controls exist only after this
            // call.
            this.InitializeComponent();
        }
    }
}

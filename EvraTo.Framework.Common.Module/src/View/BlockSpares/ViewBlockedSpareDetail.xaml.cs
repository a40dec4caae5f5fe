/*
 * Code-behind for a WPF user control that only loads its XAML-defined content and holds no state.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.View.BlockSpares
{
    /// <summary>
    /// Interaction logic for ViewBlockedSpareDetail.xaml
    /// </summary>
    public partial class ViewBlockedSpareDetail : UserControl
    {
        public ViewBlockedSpareDetail()
        {
            // Must run first in the constructor; any code that touches child elements belongs
            // after it.
            this.InitializeComponent();
        }

    }
}

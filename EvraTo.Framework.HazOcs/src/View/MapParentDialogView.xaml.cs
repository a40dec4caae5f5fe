/*
 * WPF user control code-behind; its layout comes from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    public partial class MapParentDialogView : UserControl
    {
        public MapParentDialogView()
        {
            InitializeComponent();
        }
    }
}

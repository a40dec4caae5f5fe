/*
 * WPF user control code-behind; layout comes from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    public partial class SideFilterView : UserControl
    {
        public SideFilterView()
        {
            InitializeComponent();
        }
    }
}

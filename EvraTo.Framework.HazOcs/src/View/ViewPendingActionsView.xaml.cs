/*
 * WPF user control code-behind whose sole work is building its XAML-declared element tree.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    public partial class ViewPendingActionsView : UserControl
    {
        public ViewPendingActionsView()
        {
            InitializeComponent();
        }
    }
}

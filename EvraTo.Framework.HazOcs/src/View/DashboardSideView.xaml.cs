/*
 * Code-behind for a WPF user control; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    public partial class DashboardSideView : UserControl
    {
        public DashboardSideView()
        {
            InitializeComponent();
        }
    }
}

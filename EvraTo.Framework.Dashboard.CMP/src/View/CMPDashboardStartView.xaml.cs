/*
 * Code-behind for the dashboard start view, which only loads its XAML layout and has no logic of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.CMP.View
{
    /// <summary>
    /// Interaction logic for CMPDashboardStartView.xaml
    /// </summary>
    public partial class CMPDashboardStartView : UserControl
    {
        public CMPDashboardStartView()
        {
            InitializeComponent();
        }
    }
}

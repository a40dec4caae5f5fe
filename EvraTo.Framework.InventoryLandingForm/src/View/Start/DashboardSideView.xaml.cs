/*
 * Code-behind for the dashboard side panel control, which only loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start
{
    /// <summary>
    /// Interaction logic for DashboardSideView.xaml
    /// </summary>
    public partial class DashboardSideView : UserControl
    {
        public DashboardSideView()
        {
            InitializeComponent();
        }
    }
}

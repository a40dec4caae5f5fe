/*
 * Code-behind for the dashboard's start view; its content comes from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.SystemAdmin.View
{
    public partial class SystemAdminDashboardStartView : UserControl
    {
        public SystemAdminDashboardStartView()
        {
            // Loads the XAML-defined content.
            InitializeComponent();
        }
    }
}

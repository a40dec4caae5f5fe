/*
 * WPF user control code-behind that does nothing beyond loading its XAML-defined content when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ManageSupportIssues
{
    public partial class AddEditSupportIssueNavigationView : UserControl
    {
        public AddEditSupportIssueNavigationView()
        {
            InitializeComponent();
        }
    }
}

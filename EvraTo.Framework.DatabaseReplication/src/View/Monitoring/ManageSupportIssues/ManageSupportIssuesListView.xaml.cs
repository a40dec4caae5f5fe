/*
 * WPF user control whose constructor only builds the visual tree declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ManageSupportIssues
{
    public partial class ManageSupportIssuesListView : UserControl
    {
        public ManageSupportIssuesListView()
        {
            InitializeComponent();
        }
    }
}

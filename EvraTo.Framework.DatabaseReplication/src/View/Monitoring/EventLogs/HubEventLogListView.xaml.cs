/*
 * A WPF user control with no logic in code beyond building its XAML-declared content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.EventLogs
{
    /// <summary>
    /// Interaction logic for HubEventLogListView.xaml
    /// </summary>
    public partial class HubEventLogListView : UserControl
    {
        public HubEventLogListView()
        {
            // Creates the declared elements and bindings, so this must run before any named
            // element is touched.
            InitializeComponent();
        }
    }
}

/*
 * A WPF user control whose code only constructs the visual tree declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.EventLogs.Rules
{
    /// <summary>
    /// Interaction logic for AddEditEventLogsRulesView.xaml
    /// </summary>
    public partial class AddEditEventLogsRulesView : UserControl
    {
        public AddEditEventLogsRulesView()
        {
            // Loads the XAML content; any setup that uses named elements belongs after this call.
            InitializeComponent();
        }
    }
}

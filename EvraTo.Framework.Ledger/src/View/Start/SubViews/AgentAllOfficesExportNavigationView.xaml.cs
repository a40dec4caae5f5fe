/*
 * WPF user-control code-behind with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for AgentAllOfficesExportNavigationView.xaml.
    /// </summary>
    public partial class AgentAllOfficesExportNavigationView : UserControl
    {
        public AgentAllOfficesExportNavigationView()
        {
            // Loads the markup; named elements are null before this call.
            this.InitializeComponent();
        }
    }
}

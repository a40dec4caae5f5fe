/*
 * WPF user control code-behind with no handlers or state, only construction from its companion
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.ApprovalViews
{
    /// <summary>
    /// Interaction logic for StopAdhocJobView.xaml
    /// </summary>
    public partial class StopAdhocJobView : UserControl
    {
        public StopAdhocJobView()
        {
            // Loads the markup; any constructor code added later must follow this to reach named
            // elements.
            InitializeComponent();
        }
    }
}

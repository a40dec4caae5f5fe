/*
 * WPF user control code-behind that adds no logic of its own beyond building its markup at
 * construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for AcknowledgeCrewDetailsView.xaml
    /// </summary>
    public partial class AcknowledgeCrewDetailsView : UserControl
    {
        public AcknowledgeCrewDetailsView()
        {
            // Named elements from the markup stay null until this call builds the tree.
            InitializeComponent();
        }
    }
}

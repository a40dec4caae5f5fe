/*
 * Code-behind for a WPF user control that adds no behavior beyond what its markup declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for NewComplianceTemplateMaintainerStartView.xaml
    /// </summary>
    public partial class NewComplianceTemplateMaintainerStartView : UserControl
    {
        public NewComplianceTemplateMaintainerStartView()
        {
            // Creates and connects the markup's elements, so any code added here that touches
            // named elements must come after it.
            InitializeComponent();
        }
    }

}

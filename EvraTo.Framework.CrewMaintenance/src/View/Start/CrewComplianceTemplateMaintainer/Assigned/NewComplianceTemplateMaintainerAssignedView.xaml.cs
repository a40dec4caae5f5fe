/*
 * Code-behind for a WPF user control in the assigned compliance template area, laid out in its
 * paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.Assigned
{
    /// <summary>
    /// Interaction logic for NewComplianceTemplateMaintainerAssignedView.xaml
    /// </summary>
    public partial class NewComplianceTemplateMaintainerAssignedView : UserControl
    {
        public NewComplianceTemplateMaintainerAssignedView()
        {
            // Creates the markup's elements, which later code needs before it can touch named
            // parts.
            InitializeComponent();
        }
    }
}

/*
 * Holds only the constructor of a WPF user control, and any behaviour comes from what its XAML
 * declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for ComplianceTemplateMaintainerStartView.xaml
    /// </summary>
    public partial class ComplianceTemplateMaintainerStartView : UserControl
    {
        public ComplianceTemplateMaintainerStartView()
        {
            // Loads the markup's element tree and wires up any event handlers named in the XAML.
            this.InitializeComponent();
        }
    }
}

/*
 * Holds only the constructor of a WPF user control, with its appearance and bindings all written
 * in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for ComplianceTemplateMaintainerStartItemView.xaml
    /// </summary>
    public partial class ComplianceTemplateMaintainerStartItemView : UserControl
    {
        public ComplianceTemplateMaintainerStartItemView()
        {
            // Loads the markup's element tree, so named parts exist once the constructor returns.
            this.InitializeComponent();
        }
    }
}

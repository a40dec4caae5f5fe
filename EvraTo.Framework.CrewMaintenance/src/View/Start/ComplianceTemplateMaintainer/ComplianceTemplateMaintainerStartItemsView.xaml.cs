/*
 * Holds only the constructor of a WPF user control, and adds no state or behaviour beyond its XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for ComplianceTemplateMaintainerStartItemsView.xaml
    /// </summary>
    public partial class ComplianceTemplateMaintainerStartItemsView : UserControl
    {
        public ComplianceTemplateMaintainerStartItemsView()
        {
            // Creates the controls described in the XAML, so it must run before the view is shown.
            this.InitializeComponent();
        }
    }
}

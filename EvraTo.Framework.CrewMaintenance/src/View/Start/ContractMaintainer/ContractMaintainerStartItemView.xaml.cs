/*
 * Holds only the constructor of a WPF user control, with layout and bindings in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractMaintainer
{
    /// <summary>
    /// Interaction logic for ContractMaintainerStartItemView.xaml
    /// </summary>
    public partial class ContractMaintainerStartItemView : UserControl
    {
        public ContractMaintainerStartItemView()
        {
            // Loads the markup, so named elements can be reached after construction.
            this.InitializeComponent();
        }
    }
}

/*
 * Holds only the constructor of a WPF user control, whose XAML declares all it shows.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractMaintainer
{
    /// <summary>
    /// Interaction logic for ContractMaintainerStartView.xaml
    /// </summary>
    public partial class ContractMaintainerStartView : UserControl
    {
        public ContractMaintainerStartView()
        {
            // Loads the markup's element tree, so this call must stay first in the constructor.
            this.InitializeComponent();
        }
    }
}

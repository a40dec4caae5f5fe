/*
 * Holds only the constructor of a WPF user control, and its markup decides what appears.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractMaintainer
{
    /// <summary>
    /// Interaction logic for ContractMaintainerStartItemsView.xaml
    /// </summary>
    public partial class ContractMaintainerStartItemsView : UserControl
    {
        public ContractMaintainerStartItemsView()
        {
            // Creates the child elements from the XAML before the control is displayed.
            this.InitializeComponent();
        }
    }
}

/*
 * Holds only the constructor of a WPF user control, defined entirely by its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractMaintainer
{
    /// <summary>
    /// Interaction logic for AddContractView.xaml
    /// </summary>
    public partial class AddContractView : UserControl
    {
        public AddContractView()
        {
            // Builds the declared elements; leaving it out would leave the control blank.
            this.InitializeComponent();
        }
    }
}

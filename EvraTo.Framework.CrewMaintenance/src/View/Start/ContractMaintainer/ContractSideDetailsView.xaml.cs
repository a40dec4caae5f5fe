/*
 * Holds only the constructor of a WPF user control described by its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractMaintainer
{
    /// <summary>
    /// Interaction logic for ContractSideDetailsView.xaml
    /// </summary>
    public partial class ContractSideDetailsView : UserControl
    {
        public ContractSideDetailsView()
        {
            // Builds the declared elements; without it the control would render empty.
            this.InitializeComponent();
        }
    }
}

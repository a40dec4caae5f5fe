/*
 * Code-behind for a WPF user control whose visual tree is declared in its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for ContractTemplateMaintainerStartItemsView.xaml
    /// </summary>
    public partial class ContractTemplateMaintainerStartItemsView : UserControl
    {
        public ContractTemplateMaintainerStartItemsView()
        {
            // Must run before anything touches named elements, since it creates them from the
            // markup.
            InitializeComponent();
        }
    }
}

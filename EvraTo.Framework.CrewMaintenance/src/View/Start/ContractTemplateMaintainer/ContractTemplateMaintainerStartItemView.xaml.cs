/*
 * Code-behind for a WPF user control; its content and bindings come from the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for ContractTemplateMaintainerStartItemView.xaml
    /// </summary>
    public partial class ContractTemplateMaintainerStartItemView : UserControl
    {
        public ContractTemplateMaintainerStartItemView()
        {
            // Loads that XAML and creates its elements inside this control.
            InitializeComponent();
        }
    }
}

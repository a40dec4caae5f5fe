/*
 * Code-behind for a WPF user control whose layout and bindings are declared in matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for ContractTemplateMaintainerStartView.xaml
    /// </summary>
    public partial class ContractTemplateMaintainerStartView : UserControl
    {
        public ContractTemplateMaintainerStartView()
        {
            // The constructor does nothing beyond loading that markup into the control.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control whose layout lives in its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for AddContractTemplateView.xaml
    /// </summary>
    public partial class AddContractTemplateView : UserControl
    {
        public AddContractTemplateView()
        {
            // Builds the markup's elements, so any later code can reach named parts.
            InitializeComponent();
        }
    }
}

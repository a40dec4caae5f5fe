/*
 * Code-behind for a WPF user control; everything it shows is defined in its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ContractTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for ContractTemplateSignatureMappingView.xaml
    /// </summary>
    public partial class ContractTemplateSignatureMappingView : UserControl
    {
        public ContractTemplateSignatureMappingView()
        {
            // Loads the markup and creates its elements inside this control.
            InitializeComponent();
        }
    }
}

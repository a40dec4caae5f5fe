/*
 * Code-behind for a WPF user control whose only behavior is loading its markup in the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer
{
	/// <summary>
	/// Interaction logic for NewComplianceTemplateMaintainerStartItemsView.xaml
	/// </summary>
	public partial class NewComplianceTemplateMaintainerStartItemsView : UserControl
	{
        public NewComplianceTemplateMaintainerStartItemsView()
        {
            // Builds the element tree declared in the markup.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control whose constructor only loads the control's markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer
{
	/// <summary>
	/// Interaction logic for NewComplianceTemplateMaintainerStartItem.xaml
	/// </summary>
	public partial class NewComplianceTemplateMaintainerStartItemView : UserControl
	{
		public NewComplianceTemplateMaintainerStartItemView()
		{
			// Without this call the control would show no content.
			InitializeComponent();
		}
	}
}

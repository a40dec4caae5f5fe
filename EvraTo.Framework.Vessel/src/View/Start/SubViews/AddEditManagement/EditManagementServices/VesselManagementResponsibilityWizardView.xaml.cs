/*
 * WPF user control with an empty code-behind; its whole visual tree comes from the matching XAML
 * markup.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.EditManagementServices
{
	/// <summary>
	/// Interaction logic for VesselManagementResponsibilityWizardView.xaml
	/// </summary>
	public partial class VesselManagementResponsibilityWizardView : UserControl, IComponentConnector
	{
		public VesselManagementResponsibilityWizardView()
		{
			// Creates that tree from the markup. Any setup added later belongs after this call.
			this.InitializeComponent();
		}
	}
}

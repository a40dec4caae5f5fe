/*
 * WPF user control that only hosts the layout declared in its XAML markup, with no behaviour added
 * in code.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.EditManagementServices
{
	/// <summary>
	/// Interaction logic for VesselManagementNewOfficeDetailsWizardView.xaml
	/// </summary>
	public partial class VesselManagementNewOfficeDetailsWizardView : UserControl, IComponentConnector
	{
		public VesselManagementNewOfficeDetailsWizardView()
		{
			// Loads the XAML content and connects its named elements, so it has to stay first in
			// the constructor.
			this.InitializeComponent();
		}
	}
}

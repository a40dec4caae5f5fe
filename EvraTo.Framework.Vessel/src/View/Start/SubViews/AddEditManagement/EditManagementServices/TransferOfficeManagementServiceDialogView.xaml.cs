/*
 * WPF user control with no logic of its own; everything it shows is declared in its XAML markup.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.EditManagementServices
{
	/// <summary>
	/// Interaction logic for TransferOfficeManagementServiceDialogView.xaml
	/// </summary>
	public partial class TransferOfficeManagementServiceDialogView : UserControl, IComponentConnector
	{
		public TransferOfficeManagementServiceDialogView()
		{
			// Builds the elements from the XAML. It must run before any code touches a named
			// element.
			this.InitializeComponent();
		}
	}
}

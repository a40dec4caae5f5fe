/*
 * Code-behind for a user control whose layout and behaviour come from its XAML markup; the
 * constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Contracts
{
	/// <summary>
	/// Interaction logic for ContractSupplierAddEditView.xaml
	/// </summary>
	public partial class ContractSupplierAddEditView : UserControl
	{
		public ContractSupplierAddEditView()
		{
			// InitializeComponent builds the control tree from the XAML, so it must run before any
			// named elements are used.
			this.InitializeComponent();
		}
	}
}

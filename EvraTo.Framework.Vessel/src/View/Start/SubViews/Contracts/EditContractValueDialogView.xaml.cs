/*
 * Code-behind for a user control whose content is defined in XAML; the constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Contracts
{
	/// <summary>
	/// Interaction logic for EditContractValueDialogView.xaml
	/// </summary>
	public partial class EditContractValueDialogView : UserControl
	{
		public EditContractValueDialogView()
		{
			// InitializeComponent builds the control tree from the XAML, so it must run first.
			this.InitializeComponent();
		}
	}
}

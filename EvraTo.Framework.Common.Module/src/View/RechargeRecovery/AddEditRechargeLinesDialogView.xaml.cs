/*
 * Backs a WPF dialog control whose constructor only loads the XAML-defined content, adding no
 * logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.RechargeRecovery
{
	/// <summary>
	/// Interaction logic for AddEditRechargeLinesDialogView.xaml
	/// </summary>
	public partial class AddEditRechargeLinesDialogView : UserControl
	{
		public AddEditRechargeLinesDialogView()
		{
			this.InitializeComponent();
		}
	}
}

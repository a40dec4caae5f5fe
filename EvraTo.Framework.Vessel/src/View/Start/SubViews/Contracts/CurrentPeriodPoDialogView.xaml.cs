/*
 * Code-behind for a user control whose layout comes from its XAML markup; the constructor only
 * loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Contracts
{
	/// <summary>
	/// Interaction logic for CurrentPeriodPoDialogView.xaml
	/// </summary>
	public partial class CurrentPeriodPoDialogView : UserControl
	{
		public CurrentPeriodPoDialogView()
		{
			// InitializeComponent builds the control tree from the XAML, so it must run first.
			this.InitializeComponent();
		}
	}
}

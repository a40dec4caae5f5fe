/*
 * Code-behind for the contracts tab, a user control that loads its XAML and sends hyperlink
 * navigation requests to a shared helper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Contracts
{
	/// <summary>
	/// Interaction logic for ContractsTabView.xaml
	/// </summary>
	public partial class ContractsTabView : UserControl
	{
		public ContractsTabView()
		{
			this.InitializeComponent();
		}

		private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// The sender is cast to Hyperlink, so this handler must only be attached to Hyperlink
			// elements, or the cast throws.
			HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
		}
	}
}

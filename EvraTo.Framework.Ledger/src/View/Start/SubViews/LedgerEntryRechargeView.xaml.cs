/*
 * WPF user control whose visual content is defined entirely in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
	public partial class LedgerEntryRechargeView : UserControl
	{
		public LedgerEntryRechargeView()
		{
			InitializeComponent();
		}
	}
}

/*
 * WPF user control whose code-behind only builds the tree from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary.CopyQuote
{
	public partial class SalesOrderCopyQuoteView : UserControl
	{
		public SalesOrderCopyQuoteView()
		{
			this.InitializeComponent();
		}
	}
}

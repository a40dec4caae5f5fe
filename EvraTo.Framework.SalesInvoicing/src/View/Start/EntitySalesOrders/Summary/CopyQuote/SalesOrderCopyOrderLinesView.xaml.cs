/*
 * WPF user control with no code-behind logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary.CopyQuote
{
	public partial class SalesOrderCopyOrderLinesView : UserControl
	{
		public SalesOrderCopyOrderLinesView()
		{
			this.InitializeComponent();
		}
	}
}

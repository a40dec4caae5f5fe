/*
 * WPF user control backed solely by its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary.CopyQuote
{
	public partial class SalesOrderCopyDetailsView : UserControl
	{
		public SalesOrderCopyDetailsView()
		{
			// Builds the visual tree declared in XAML.
			this.InitializeComponent();
		}
	}
}

/*
 * Plain WPF user control whose only code loads the layout from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.OrderLines
{
	public partial class EntitySalesOrdersOrderLinesTabView : UserControl
	{
		public EntitySalesOrdersOrderLinesTabView()
		{
			this.InitializeComponent();
		}
	}
}

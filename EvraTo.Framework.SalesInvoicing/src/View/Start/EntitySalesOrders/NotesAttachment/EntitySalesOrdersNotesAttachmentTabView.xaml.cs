/*
 * WPF user control with no code logic; its content is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.NotesAttachment
{
	public partial class EntitySalesOrdersNotesAttachmentTabView : UserControl
	{
		public EntitySalesOrdersNotesAttachmentTabView()
		{
			this.InitializeComponent();
		}
	}
}

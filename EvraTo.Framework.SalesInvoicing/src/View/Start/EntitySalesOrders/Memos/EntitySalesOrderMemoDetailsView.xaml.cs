/*
 * Adds no behaviour; calling InitializeComponent in the constructor loads the XAML markup that
 * supplies this control's content.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Memos
{
    using System.Windows.Controls;

    public partial class EntitySalesOrderMemoDetailsView : UserControl
    {
        public EntitySalesOrderMemoDetailsView()
        {
            this.InitializeComponent();
        }
    }
}

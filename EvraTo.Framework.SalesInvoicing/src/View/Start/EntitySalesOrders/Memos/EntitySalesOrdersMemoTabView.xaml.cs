/*
 * Empty code-behind for a WPF UserControl, whose constructor just calls InitializeComponent so its
 * XAML layout is loaded.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Memos
{
    using System.Windows.Controls;

    public partial class EntitySalesOrdersMemoTabView : UserControl
    {
        public EntitySalesOrdersMemoTabView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * WPF UserControl whose whole visual tree comes from its XAML; the constructor only calls
 * InitializeComponent to load it.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Memos
{
    using System.Windows.Controls;

    public partial class CreateEntitySalesOrderMemoView : UserControl
    {
        public CreateEntitySalesOrderMemoView()
        {
            this.InitializeComponent();
        }
    }
}

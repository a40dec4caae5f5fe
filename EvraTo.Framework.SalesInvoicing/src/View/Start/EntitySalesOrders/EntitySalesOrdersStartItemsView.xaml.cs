/*
 * Backs a WPF user control in code; its constructor only builds the control from the paired XAML
 * markup.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders
{
    /// <summary>
    /// Interaction logic for EntitySalesOrdersStartItemsView.xaml
    /// </summary>
    public partial class EntitySalesOrdersStartItemsView : UserControl
    {
        public EntitySalesOrdersStartItemsView()
        {
            // Named elements from the markup are null until this returns, so any added constructor
            // code belongs after it.
            InitializeComponent();
        }
    }
}

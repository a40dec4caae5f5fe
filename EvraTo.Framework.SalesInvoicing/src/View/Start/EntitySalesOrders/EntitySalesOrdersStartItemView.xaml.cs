/*
 * Code-behind for a WPF user control that has no logic beyond loading the layout declared in its
 * XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders
{
    /// <summary>
    /// Interaction logic for EntitySalesOrdersStartItemView.xaml
    /// </summary>
    public partial class EntitySalesOrdersStartItemView : UserControl
    {
        public EntitySalesOrdersStartItemView()
        {
            // InitializeComponent builds the markup's visual tree.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind with no logic for a WPF user control; InitializeComponent loads XAML that defines
 * its content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.AddOrderLines
{
    public partial class AddEntitySalesOrderLinesNavigationView : UserControl
    {
        public AddEntitySalesOrderLinesNavigationView()
        {
            InitializeComponent();
        }
    }
}

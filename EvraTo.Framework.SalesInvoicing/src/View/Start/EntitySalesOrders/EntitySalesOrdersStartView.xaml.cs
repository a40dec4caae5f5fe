/*
 * Code-behind of a WPF user control whose constructor only loads its XAML-declared content.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders
{
    public partial class EntitySalesOrdersStartView : UserControl
    {
        public EntitySalesOrdersStartView()
        {
            // Without this call the control would render empty.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    public partial class EntitySalesQuoteEditPoDialogView : UserControl
    {
        public EntitySalesQuoteEditPoDialogView()
        {
            InitializeComponent();
        }
    }
}

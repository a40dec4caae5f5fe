/*
 * A WPF user control that holds no state or handlers; its constructor simply loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntitySalesQuoteEmailView.xaml
    /// </summary>
    public partial class EntitySalesQuoteEmailView : UserControl
    {
        public EntitySalesQuoteEmailView()
        {
            // Without this call the control renders nothing.
            InitializeComponent();
        }
    }
}

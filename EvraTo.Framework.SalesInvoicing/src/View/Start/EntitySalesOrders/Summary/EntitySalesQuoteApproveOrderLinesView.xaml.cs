/*
 * A WPF user control with no logic of its own; its constructor only loads the layout declared in
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntitySalesQuoteApproveOrderLinesView.xaml
    /// </summary>
    public partial class EntitySalesQuoteApproveOrderLinesView : UserControl
    {
        public EntitySalesQuoteApproveOrderLinesView()
        {
            // Without this call the control shows nothing.
            InitializeComponent();
        }
    }
}

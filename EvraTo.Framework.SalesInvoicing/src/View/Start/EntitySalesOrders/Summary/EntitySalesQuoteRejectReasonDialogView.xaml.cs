/*
 * A WPF user control whose content lives entirely in its XAML file, with no logic in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntitySalesQuoteRejectReasonDialogView.xaml
    /// </summary>
    public partial class EntitySalesQuoteRejectReasonDialogView : UserControl
    {
        public EntitySalesQuoteRejectReasonDialogView()
        {
            // Loads the XAML-defined elements and connects them to this instance.
            InitializeComponent();
        }
    }
}

/*
 * A WPF user control with no code-side logic; all of its content comes from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntitySalesQuoteCloseReasonDialogView.xaml
    /// </summary>
    public partial class EntitySalesQuoteCloseReasonDialogView : UserControl
    {
        public EntitySalesQuoteCloseReasonDialogView()
        {
            // Creates the XAML-defined elements when the control is constructed.
            InitializeComponent();
        }
    }
}

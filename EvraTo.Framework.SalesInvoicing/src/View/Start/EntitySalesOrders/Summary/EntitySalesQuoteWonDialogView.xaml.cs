/*
 * A WPF user control whose code-behind does nothing except load its XAML in the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntitySalesQuoteWonDialogView.xaml
    /// </summary>
    public partial class EntitySalesQuoteWonDialogView : UserControl
    {
        public EntitySalesQuoteWonDialogView()
        {
            // Any code added to this constructor should come after this call, since named elements
            // exist only once it has run.
            InitializeComponent();
        }
    }
}

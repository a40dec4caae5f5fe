/*
 * Code-behind for a UserControl whose constructor only loads its XAML markup and adds no logic of
 * its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntitySalesQuoteApproveDetailsView.xaml
    /// </summary>
    public partial class EntitySalesQuoteApproveDetailsView : UserControl
    {
        public EntitySalesQuoteApproveDetailsView()
        {
            InitializeComponent();
        }
    }
}

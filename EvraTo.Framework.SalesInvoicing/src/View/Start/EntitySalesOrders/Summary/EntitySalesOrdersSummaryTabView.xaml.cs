/*
 * Code-behind for a XAML view that loads its markup and hands each hyperlink's navigation request
 * to a shared helper.
 */
using System.Windows;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntitySalesOrdersSummaryTabView.xaml
    /// </summary>
    public partial class EntitySalesOrdersSummaryTabView
    {
        public EntitySalesOrdersSummaryTabView()
        {
            InitializeComponent();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The event args, including their Uri, go unused; only the sender, cast with as, is
            // passed on.
            HyperlinkHelper.ProcessHyperlink(sender as System.Windows.Documents.Hyperlink);
        }
    }
}

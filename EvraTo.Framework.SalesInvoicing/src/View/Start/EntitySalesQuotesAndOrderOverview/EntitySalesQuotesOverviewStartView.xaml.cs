/*
 * Code-behind of a WPF user control that adds nothing beyond constructing the layout its XAML file
 * defines.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesQuotesAndOrderOverview
{
    /// <summary>
    /// Interaction logic for EntitySalesQuotesOverviewStartView.xaml
    /// </summary>
    public partial class EntitySalesQuotesOverviewStartView : UserControl
    {
        public EntitySalesQuotesOverviewStartView()
        {
            // Any handlers the markup names must exist in this class, or the markup fails to
            // build.
            InitializeComponent();
        }
    }
}

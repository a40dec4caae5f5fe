/*
 * WPF user control code-behind; its layout and behavior come entirely from the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySearchSalesQuotesAndOrder
{
    /// <summary>
    /// Interaction logic for EntitySalesOrderNavItemView.xaml
    /// </summary>
    public partial class EntitySalesOrderNavItemView : UserControl
    {
        public EntitySalesOrderNavItemView()
        {
            // Builds the element tree from the markup, so it runs first.
            InitializeComponent();
        }
    }
}

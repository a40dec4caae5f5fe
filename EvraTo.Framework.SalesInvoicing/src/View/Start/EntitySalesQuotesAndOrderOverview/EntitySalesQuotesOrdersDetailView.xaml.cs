namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesQuotesAndOrderOverview
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntitySalesQuotesOrdersDetailView.xaml
    /// </summary>
    public partial class EntitySalesQuotesOrdersDetailView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntitySalesQuotesOrdersDetailView" /> class.
        /// </summary>
        public EntitySalesQuotesOrdersDetailView()
        {
            // InitializeComponent must run first, because the named columns and header text blocks
            // are only created when the XAML markup is loaded.
            this.InitializeComponent();
        }
    }
}

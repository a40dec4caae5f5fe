namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesQuotesAndOrderOverview
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntitySalesInvoicesDetailView.xaml
    /// </summary>
    public partial class EntitySalesInvoicesDetailView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntitySalesInvoicesDetailView" /> class.
        /// </summary>
        public EntitySalesInvoicesDetailView()
        {
            // InitializeComponent must run first, since the named grid and header text blocks stay
            // null until it has loaded the XAML markup.
            this.InitializeComponent();
        }
    }
}

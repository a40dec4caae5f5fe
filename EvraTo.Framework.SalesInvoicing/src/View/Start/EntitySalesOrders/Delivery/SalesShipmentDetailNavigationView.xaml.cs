namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Delivery
{
    /// <summary>
    /// Interaction logic for SalesShipmentDetailNavigationView.xaml
    /// </summary>
    public partial class SalesShipmentDetailNavigationView
    {
        #region // Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesShipmentDetailNavigationView"/> class.
        /// </summary>
        public SalesShipmentDetailNavigationView()
        {
            // Loads the XAML. All fields, lines and the Cancel button bind to the DataContext, so
            // this view has no logic of its own.
            InitializeComponent();
        }
        #endregion
    }
}

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.CreateQuotation
{
    /// <summary>
    /// Interaction logic for CreateEntityQuotationView.xaml
    /// </summary>
    public partial class CreateEntityQuotationView
    {
        #region // Constructor

        /// <summary>
		/// Initializes a new instance of the <see cref="CreateEntityQuotationView"/> class.
        /// </summary>
        public CreateEntityQuotationView()
        {
            // Loads the XAML. Every field and the Save and Cancel buttons bind to the DataContext,
            // so this view holds no logic of its own.
            InitializeComponent();
        }
     
        #endregion // Constructor
    }
}
